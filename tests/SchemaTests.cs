/*
 * Checks the database schema after migrations. It reads the table list for schema dbo straight
 * through Npgsql, and it checks that a context from the design-time factory targets the test
 * database and has all migrations applied.
 */
using Microsoft.EntityFrameworkCore;
using Npgsql;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.DBHelpers;
using Xunit;

namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Tests;

[Collection("Database")]
public class SchemaTests
{
    private readonly DatabaseFixture _fixture;

    public SchemaTests(DatabaseFixture fixture)
    {
        _fixture = fixture;
    }

    [Fact]
    public void RunMigrations_OnNewDatabase_LeavesTheTablesInDbo()
    {
        // A plain Npgsql connection, without EF, so the check sees exactly what is in the catalog.
        using var connection = new NpgsqlConnection(_fixture.ConnectionString);
        connection.Open();
        using var command = new NpgsqlCommand(
            "SELECT table_name FROM information_schema.tables WHERE table_schema = @schema ORDER BY table_name",
            connection);
        command.Parameters.AddWithValue("schema", "dbo");
        var tables = new List<string>();
        using (var reader = command.ExecuteReader())
        {
            while (reader.Read())
            {
                tables.Add(reader.GetString(0));
            }
        }

        // The names are sorted ordinally in C# instead of relying on the SQL ORDER BY collation.
        // Uppercase letters sort before lowercase, so "PlatformVersions" ('V') comes before
        // "Platforms" ('s'), and "__EFMigrationsHistory" ('_' sorts after all uppercase letters)
        // comes last.
        Assert.Equal(
            new[] { "CustomSettings", "FileHashKeys", "PlatformHashKeys", "PlatformVersionHistoryManagers", "PlatformVersions", "Platforms", "__EFMigrationsHistory" },
            tables.OrderBy(t => t, StringComparer.Ordinal));
    }

    [Fact]
    public void DesignFactory_ContextFromJsonSettings_FindsTheMigrationsThatRunMigrationsApplied()
    {
        // The factory is given no arguments, so its settings must supply the connection.
        using var context = new NpgsqlEFContextDesignFactory().CreateDbContext(Array.Empty<string>());

        Assert.Equal("platform_versions_tests", context.Database.GetDbConnection().Database);
        // Known and applied migrations must match in full, so any migration missing from the
        // database fails the test.
        Assert.Equal(context.Database.GetMigrations(), context.Database.GetAppliedMigrations());
        // A query against Platforms shows that the connection works and the mapped table exists.
        Assert.Empty(context.Platforms.Where(p => p.Name == "no such platform").ToList());
    }
}
