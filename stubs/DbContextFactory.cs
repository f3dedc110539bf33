// Stand-in for the maker's shared library Sellerix.DAL.NpgsqlEF, which no registry serves:
// only the members that this project calls.
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.Extensions.Configuration;

namespace Sellerix.DAL.NpgsqlEF.DbContextFactory;

/// <summary>
/// Design-time factory that reads the connection string from appsettings.json in the current folder
/// and, where the provider type is set, appsettings.{providerType}.json over it.
/// </summary>
public abstract class NpgsqlEFContextWithJsonConfigDesignFactory<TContext> : IDesignTimeDbContextFactory<TContext>
    where TContext : DbContext
{
    private readonly string _connectionStringName;
    private readonly string _migrationsHistoryTable;
    private readonly string _schema;
    private readonly string? _providerType;

    protected NpgsqlEFContextWithJsonConfigDesignFactory(
        string connectionStringName,
        string migrationsHistoryTable,
        string schema,
        string? providerType)
    {
        _connectionStringName = connectionStringName;
        _migrationsHistoryTable = migrationsHistoryTable;
        _schema = schema;
        _providerType = providerType;
    }

    public TContext CreateDbContext(string[] args)
    {
        var builder = new ConfigurationBuilder()
            .SetBasePath(Directory.GetCurrentDirectory())
            .AddJsonFile("appsettings.json");
        if (!string.IsNullOrEmpty(_providerType))
        {
            builder.AddJsonFile($"appsettings.{_providerType}.json");
        }

        var options = new DbContextOptionsBuilder<TContext>().UseNpgsql(
            builder.Build().GetConnectionString(_connectionStringName),
            npgsql => npgsql.MigrationsHistoryTable(_migrationsHistoryTable, _schema));
        return CreateInstance(options);
    }

    protected abstract TContext CreateInstance(DbContextOptionsBuilder<TContext> dbContextOptionsBuilder);
}
