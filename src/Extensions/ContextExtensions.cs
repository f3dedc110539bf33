/*
 * Registers the platform versions data layer. It adds the Npgsql EF context by connection string
 * name, exposes that context as the unit of work, and then registers the repositories.
 */
using Microsoft.Extensions.DependencyInjection;
using Sellerix.DAL.Extensions;
using Sellerix.DIExtensions;
using Sellerix.PlatformVersions.DAL.Repository.Base;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.DBHelpers;
using Microsoft.Extensions.Configuration;
using Sellerix.Configuration;

namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Extensions;

/// <summary>Класс-расширений для контекстов базы данных</summary>
public static class ContextExtensions
{
    /// <summary>
    /// Shared by `AddPlatformVersionsDal` and the design factory's parameterless constructor, so
    /// renaming it changes both.
    /// </summary>
    public const string PlatformVersionsConnectionStringName = "ClientVersionEntities";

    /// <summary>
    /// Добавляет зависимости для базы данных нового ДБО на Entity Framework
    /// </summary>
    /// <param name="services">Коллекция сервисов</param>
    /// <param name="configuration">Конфигурация</param>
    public static void AddPlatformVersionsDal(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddNpgSqlDbContext<NpgsqlEFContext>(configuration, PlatformVersionsConnectionStringName, ser =>
        {
            // The unit of work resolves through the container's `NpgsqlEFContext` registration and
            // takes that registration's lifetime instead of creating its own context.
            ser.AddScoped<IPlatformVersionUnitOfWork>(p => p.GetRequiredService<NpgsqlEFContext>());
        }, "__EFMigrationsHistory", "dbo");
        // Runs after the context registration, so repositories can depend on the context or the
        // unit of work.
        services.RegisterAllByInterface<IPlatformVersionsRepository>();
    }
}
