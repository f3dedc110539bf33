// Stand-in for the maker's shared library Sellerix.DAL, which no registry serves:
// only the members that this project calls.
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Sellerix.DAL.Extensions;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Registers the context on Npgsql with the named connection string and migrations history table,
    /// then lets the caller add its own registrations.
    /// </summary>
    public static IServiceCollection AddNpgSqlDbContext<TContext>(
        this IServiceCollection services,
        IConfiguration configuration,
        string connectionStringName,
        Action<IServiceCollection> registrations,
        string migrationsHistoryTable,
        string schema)
        where TContext : DbContext
    {
        services.AddDbContext<TContext>(options => options.UseNpgsql(
            configuration.GetConnectionString(connectionStringName),
            npgsql => npgsql.MigrationsHistoryTable(migrationsHistoryTable, schema)));
        registrations(services);
        return services;
    }
}
