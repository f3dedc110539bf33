using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Sellerix.PlatformVersions.DAL.Repository.Base;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.DBHelpers;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Extensions;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Migrations;
using Xunit;

namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Tests;

/// <summary>
/// A new database, made by Migrate.RunMigrations from the connection string of appsettings.Tests.json,
/// and the library registered over it as a caller registers it.
/// </summary>
public class DatabaseFixture
{
    public DatabaseFixture()
    {
        // The design factory reads appsettings.Tests.json over appsettings.json too.
        Environment.SetEnvironmentVariable("ConfigurationProviderType", "Tests");
        var configuration = new ConfigurationBuilder()
            .AddJsonFile("appsettings.json")
            .AddJsonFile("appsettings.Tests.json")
            .Build();
        ConnectionString = configuration.GetConnectionString(ContextExtensions.PlatformVersionsConnectionStringName)!;
        using (var context = NewContext())
        {
            context.Database.EnsureDeleted();
        }

        Migrate.RunMigrations(ConnectionString);
        var services = new ServiceCollection();
        services.AddPlatformVersionsDal(configuration);
        Services = services.BuildServiceProvider();
    }

    public string ConnectionString { get; }

    public IServiceProvider Services { get; }

    /// <summary> Runs the job on a repository of a new scope, then saves through the scope's unit of work </summary>
    public async Task InScope<TRepository>(Func<TRepository, Task> job)
        where TRepository : notnull
    {
        using var scope = Services.CreateScope();
        await job(scope.ServiceProvider.GetRequiredService<TRepository>());
        await scope.ServiceProvider.GetRequiredService<IPlatformVersionUnitOfWork>().SaveChangesAsync();
    }

    public Task InScope<TRepository>(Action<TRepository> job)
        where TRepository : notnull =>
        InScope<TRepository>(repository =>
        {
            job(repository);
            return Task.CompletedTask;
        });

    public NpgsqlEFContext NewContext() =>
        new(new DbContextOptionsBuilder<NpgsqlEFContext>().UseNpgsql(ConnectionString).Options);
}

[CollectionDefinition("Database")]
public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
{
}
