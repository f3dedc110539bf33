using Xunit;

namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Tests;

/// <summary>
/// Every class in the "Database" collection shares one DatabaseFixture, and xUnit does not run the
/// classes of a collection in parallel. Each test here uses its own platform ids, 20 and 21 to 23,
/// so rows left by other tests do not change its counts.
/// </summary>
[Collection("Database")]
public class PlatformHashKeyRepositoryTests
{
    private readonly DatabaseFixture _fixture;

    public PlatformHashKeyRepositoryTests(DatabaseFixture fixture)
    {
        _fixture = fixture;
    }

    [Fact]
    public async Task CreateOrUpdate_SamePlatformAndHashSavedBefore_GivesTheSameRow()
    {
        await _fixture.InScope<IPlatformRepository>(platforms => platforms.Create(20, "twenty"));
        // Both passes use new scopes, so the second pass has to find the rows saved by the first.
        // The test expects 2 rows at the end, not 4.
        for (var time = 0; time < 2; time++)
        {
            await _fixture.InScope<IPlatformHashKeyRepository>(async hashKeys =>
            {
                // The obsolete synchronous form and the async form are each checked on their own
                // key.
                hashKeys.CreateOrUpdate(20, new byte[] { 20, 1 });
                await hashKeys.CreateOrUpdateAsync(20, new byte[] { 20, 2 });
            });
        }

        await _fixture.InScope<IPlatformHashKeyRepository>(async hashKeys =>
            Assert.Equal(2, (await hashKeys.GetListAsync(20)).Count));
    }

    [Fact]
    public async Task Lists_HoldOnePlatformsKeys_AndTheDictionaryLeavesOutPlatformsWithNone()
    {
        await _fixture.InScope<IPlatformRepository>(platforms =>
        {
            platforms.Create(21, "twenty-one");
            platforms.Create(22, "twenty-two");
            platforms.Create(23, "twenty-three");
        });
        await _fixture.InScope<IPlatformHashKeyRepository>(hashKeys =>
        {
            hashKeys.Create(21, new byte[] { 21, 1 });
            hashKeys.Create(21, new byte[] { 21, 2 });
            hashKeys.Create(22, new byte[] { 22, 1 });
        });

        await _fixture.InScope<IPlatformHashKeyRepository>(async hashKeys =>
        {
            Assert.Equal(2, hashKeys.GetList(21).Count);
            Assert.Equal(new byte[] { 22, 1 }, Assert.Single(await hashKeys.GetListAsync(22)).HashCode);
            // Query with both filters names exactly one primary key, so it yields a single row.
            Assert.Single(hashKeys.Query(platformId: 21, hashCode: new byte[] { 21, 2 }));

            var dictionary = await hashKeys.GetDictionaryByPlatformIdAsync();
            // The assertion sorts by the second byte, so it does not depend on the order of the
            // list in the dictionary.
            Assert.Equal(
                new[] { new byte[] { 21, 1 }, new byte[] { 21, 2 } },
                dictionary[21].OrderBy(h => h[1]));
            Assert.Equal(new[] { new byte[] { 22, 1 } }, dictionary[22]);
            // Platform 23 exists but has no keys, so the dictionary leaves it out.
            Assert.False(dictionary.ContainsKey(23));
        });
    }
}
