/*
 * Checks the version history repository: ids are generated by the database, partial updates change
 * only the fields they are given, and rows read without tracking are not saved. Each history row
 * needs an existing platform, so every test first creates platform 30 or 31 in its own scope.
 * Entities returned from one scope are kept in locals and used by id in later scopes.
 */
using Sellerix.PlatformVersions.DAL.Models;
using Xunit;

namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Tests;

[Collection("Database")]
public class PlatformVersionHistoryManagerRepositoryTests
{
    private readonly DatabaseFixture _fixture;

    public PlatformVersionHistoryManagerRepositoryTests(DatabaseFixture fixture)
    {
        _fixture = fixture;
    }

    [Fact]
    public async Task Create_And_CreateOrUpdate_DatabaseGivesIds_AndOnlyTheGivenFieldsAreSet()
    {
        var userId = Guid.NewGuid();
        // These are declared outside the lambdas so that the later scopes and assertions can read
        // them.
        PlatformVersionHistoryManager? created = null, drafted = null;
        await _fixture.InScope<IPlatformRepository>(platforms => platforms.Create(30, "thirty"));
        await _fixture.InScope<IPlatformVersionHistoryManagerRepository>(async history =>
        {
            created = history.Create(30, "3.0", userId, 300, "release");
            // int.MaxValue names no existing row. The test expects a new row, with the id chosen
            // by the database and not the value passed in.
            drafted = await history.CreateOrUpdateAsync(int.MaxValue, platformId: 30, version: "3.1");
        });
        // The ids are read after the scope has ended, once its changes have been saved.
        Assert.True(created!.Id > 0);
        Assert.NotEqual(int.MaxValue, drafted!.Id);

        await _fixture.InScope<IPlatformVersionHistoryManagerRepository>(history =>
        {
            // Only the reason is passed. Platform, version, user and created time must stay as
            // they were, as the last scope checks.
            history.CreateOrUpdate(created.Id, reason: "hotfix");
            var entry = Assert.Single(history.Query(id: drafted.Id));
            // Fields not given when drafting keep their defaults: Guid.Empty, 0 and null.
            Assert.Equal(("3.1", Guid.Empty, 0, (string?)null), (entry.Version, entry.UserId, entry.Created, entry.Reason));
        });

        await _fixture.InScope<IPlatformVersionHistoryManagerRepository>(history =>
        {
            var entry = Assert.Single(history.Query(platformId: 30, version: "3.0", userId: userId, created: 300));
            Assert.Equal((created.Id, "hotfix"), (entry.Id, entry.Reason));
            // The old reason no longer matches once the update above has replaced it.
            Assert.Empty(history.Query(platformId: 30, reason: "release"));
        });
    }

    [Fact]
    public async Task GetAsNoTracking_ChangesToItsRows_AreNotSaved()
    {
        await _fixture.InScope<IPlatformRepository>(platforms => platforms.Create(31, "thirty-one"));
        await _fixture.InScope<IPlatformVersionHistoryManagerRepository>(history =>
            history.Create(31, "3.2", Guid.NewGuid(), 320, "untracked"));

        // The entity comes from an untracked query, so changing Reason is expected to leave the
        // stored row alone.
        await _fixture.InScope<IPlatformVersionHistoryManagerRepository>(history =>
            history.GetAsNoTracking().Single(e => e.PlatformId == 31).Reason = "changed");

        await _fixture.InScope<IPlatformVersionHistoryManagerRepository>(history =>
            Assert.Equal("untracked", Assert.Single(history.Query(platformId: 31)).Reason));
    }
}
