/*
 * Checks the platform repository against the database shared by the "Database" collection. Each
 * test writes in one fixture scope and reads back in a later one, so every assertion depends on
 * what the earlier scopes persisted. The tests cover updating by id, lookups by id and name, and
 * rejection of a duplicate name. Each test uses its own platform ids, 10 to 14, because the data
 * is shared across the collection.
 */
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Tests;

/// <summary>
/// xUnit runs the tests of one collection one after another and gives them a single shared fixture
/// instance.
/// </summary>
[Collection("Database")]
public class PlatformRepositoryTests
{
    private readonly DatabaseFixture _fixture;

    public PlatformRepositoryTests(DatabaseFixture fixture)
    {
        _fixture = fixture;
    }

    [Fact]
    public async Task CreateOrUpdate_SameIdAgain_UpdatesTheNameAndKeepsItWhenNull()
    {
        await _fixture.InScope<IPlatformRepository>(async repository =>
        {
            repository.CreateOrUpdate(10, "ten");
            await repository.CreateOrUpdateAsync(11, "eleven");
        });
        // The same ids again update instead of adding rows. Calling the async overload without a
        // name leaves 11 as "eleven", which the assertion below checks.
        await _fixture.InScope<IPlatformRepository>(async repository =>
        {
            repository.CreateOrUpdate(10, "ten renamed");
            await repository.CreateOrUpdateAsync(11);
        });

        // A fresh scope reads the rows back from the database, not from entities already tracked.
        await _fixture.InScope<IPlatformRepository>(async repository =>
        {
            Assert.Equal("ten renamed", (await repository.GetPlatformByIdAsync(10))?.Name);
            Assert.Equal("eleven", (await repository.GetPlatformByIdAsync(11))?.Name);
        });
    }

    [Fact]
    public async Task Queries_FindByIdAndName_AndGiveNullWhereNothingMatches()
    {
        await _fixture.InScope<IPlatformRepository>(repository => repository.Create(12, "twelve"));

        await _fixture.InScope<IPlatformRepository>(async repository =>
        {
            Assert.Equal(12, Assert.Single(repository.Query(name: "twelve")).Id);
            // Id and name must both match, and name matching is case-sensitive: "Twelve" finds
            // nothing even though id 12 exists.
            Assert.Empty(repository.Query(id: 12, name: "Twelve"));
            Assert.Contains(await repository.GetListAsync(), p => p.Id == 12);
            // Platform ids are bytes, hence the cast to compare with Id.
            Assert.Equal((byte)12, (await repository.GetPlatformByNameAsync("twelve"))?.Id);
            Assert.Null(await repository.GetPlatformByNameAsync("no such platform"));
            // 255, the largest byte id, is never created by these tests, so the lookup should
            // return null.
            Assert.Null(await repository.GetPlatformByIdAsync(255));
        });
    }

    [Fact]
    public async Task Create_NameAlreadyUsed_IsRefusedByTheUniqueIndex()
    {
        await _fixture.InScope<IPlatformRepository>(repository => repository.Create(13, "thirteen"));

        // The duplicate name fails when the scope saves, and the DbUpdateException is expected to
        // come out of InScope.
        await Assert.ThrowsAsync<DbUpdateException>(() =>
            _fixture.InScope<IPlatformRepository>(repository => repository.Create(14, "thirteen")));
    }
}
