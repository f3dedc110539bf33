/*
 * Supplies EF command-line tooling with an `NpgsqlEFContext` built from JSON configuration. The
 * base class receives the connection string name, the migrations history table and the "dbo"
 * schema. This override turns the configured options into the context.
 */
using Microsoft.EntityFrameworkCore;
using Sellerix.Configuration;
using Sellerix.DAL.NpgsqlEF.DbContextFactory;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Extensions;

namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.DBHelpers;

/// <summary>
/// Фабрика для получения контекста типового ДБО на Entity Framework для EF Cli Tools
/// </summary>
/// <remarks>
/// https://docs.microsoft.com/en-us/dotnet/api/Microsoft.EntityFrameworkCore.DbContextFactory-1?view=efcore-5.0
/// </remarks>
public class NpgsqlEFContextDesignFactory : NpgsqlEFContextWithJsonConfigDesignFactory<NpgsqlEFContext>
{
    /// <summary>
    /// With no argument, the factory uses the same connection string name as the runtime
    /// registration in `AddPlatformVersionsDal`.
    /// </summary>
    public NpgsqlEFContextDesignFactory()
        : this(ContextExtensions.PlatformVersionsConnectionStringName)
    {
    }

    /// <summary>
    /// The history table name and the "dbo" schema match the runtime registration, so design-time
    /// and runtime migrations use the same history.
    /// </summary>
    public NpgsqlEFContextDesignFactory(string connectionStringName)
        : base(connectionStringName, "__EFMigrationsHistory", "dbo", ConfigurationVariables.ConfigurationProviderTypeValue)
    {
    }

    protected override NpgsqlEFContext CreateInstance(DbContextOptionsBuilder<NpgsqlEFContext> dbContextOptionsBuilder)
    {
        return new NpgsqlEFContext(dbContextOptionsBuilder.Options);
    }
}
