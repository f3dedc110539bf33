/*
 * Checks both repository libraries, each built over a given context and each built without one. It
 * also checks that ExecuteSqlCommand binds named parameters into raw SQL.
 */
using Microsoft.Extensions.DependencyInjection;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.DBHelpers;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Repositories;
using Xunit;

namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Tests;

[Collection("Database")]
public class RepositoryLibraryTests
{
    private readonly DatabaseFixture _fixture;

    public RepositoryLibraryTests(DatabaseFixture fixture)
    {
        _fixture = fixture;
    }

    [Fact]
    public async Task Libraries_OverAGivenContext_OrOneFromTheDesignFactory_HandOutWorkingRepositories()
    {
        // Both libraries wrap the same context, so one SaveChangesAsync writes both the platform
        // and its hash key.
        using (var context = _fixture.NewContext())
        {
            new RepositoryLibrary(context).GetRepository<IPlatformRepository>().Create(40, "forty");
            new PlatformVersionsRepositoryLibrary(context).GetRepository<IPlatformHashKeyRepository>().Create(40, new byte[] { 40 });
            await context.SaveChangesAsync();
        }

        // These libraries get no context. The test expects them to reach the same database.
        // GetRepository accepts the concrete PlatformRepository type as well as an interface.
        Assert.Equal("forty", (await new RepositoryLibrary().GetRepository<PlatformRepository>().GetPlatformByIdAsync(40))?.Name);
        Assert.Single(new PlatformVersionsRepositoryLibrary().GetRepository<IPlatformHashKeyRepository>().GetList(40));
    }

    [Fact]
    public async Task ExecuteSqlCommand_NamedParameters_ReachTheDatabase()
    {
        using var scope = _fixture.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<NpgsqlEFContext>();
        context.Platforms.Add(new Models.Platform(41, "forty-one"));
        await context.SaveChangesAsync();

        // Dictionary keys have no @ prefix and match @name and @id. The id is passed as a byte to
        // match the column type. Quoted identifiers keep the mixed-case table and column names.
        var rows = context.ExecuteSqlCommand(
            "UPDATE dbo.\"Platforms\" SET \"Name\" = @name WHERE \"Id\" = @id",
            new Dictionary<string, object> { ["name"] = "renamed by SQL", ["id"] = (byte)41 });

        // The command returns the number of affected rows, and only platform 41 matches.
        Assert.Equal(1, rows);
        // The first context still tracks platform 41 under its old name because the raw SQL
        // bypassed tracking. A new context is needed to see the stored value.
        using var check = _fixture.NewContext();
        Assert.Equal("renamed by SQL", check.Platforms.Single(p => p.Id == 41).Name);
    }
}
