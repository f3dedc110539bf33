/*
 * Checks that the service registration gives the repositories in one DI scope a single unit of
 * work. Writes made through three different repositories are saved by one SaveChangesAsync call,
 * then read back in a second scope.
 */
using Microsoft.Extensions.DependencyInjection;
using Sellerix.PlatformVersions.DAL.Repository.Base;
using Xunit;

namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Tests;

[Collection("Database")]
public class RegistrationTests
{
    private readonly DatabaseFixture _fixture;

    public RegistrationTests(DatabaseFixture fixture)
    {
        _fixture = fixture;
    }

    [Fact]
    public async Task AddPlatformVersionsDal_RepositoriesOfOneScope_AreSavedByItsUnitOfWork()
    {
        var hash = new byte[] { 1, 2, 3 };
        // None of these Create calls is saved by itself. The test expects the single unit-of-work
        // save below to persist all three, so the repositories must share its context.
        using (var scope = _fixture.Services.CreateScope())
        {
            scope.ServiceProvider.GetRequiredService<IPlatformRepository>().Create(1, "registered");
            scope.ServiceProvider.GetRequiredService<IPlatformHashKeyRepository>().Create(1, hash);
            scope.ServiceProvider.GetRequiredService<IPlatformVersionHistoryManagerRepository>()
                .Create(1, "1.0", Guid.NewGuid(), 1, "first");
            await scope.ServiceProvider.GetRequiredService<IPlatformVersionUnitOfWork>().SaveChangesAsync();
        }

        // A new scope reads the rows without any entities from the first scope.
        using (var scope = _fixture.Services.CreateScope())
        {
            Assert.Equal("registered", (await scope.ServiceProvider.GetRequiredService<IPlatformRepository>().GetPlatformByIdAsync(1))?.Name);
            // Assert.Equal compares byte arrays element by element, so the stored hash must equal
            // {1, 2, 3}.
            Assert.Equal(hash, Assert.Single(scope.ServiceProvider.GetRequiredService<IPlatformHashKeyRepository>().GetList(1)).HashCode);
            Assert.Equal("first", Assert.Single(scope.ServiceProvider.GetRequiredService<IPlatformVersionHistoryManagerRepository>().Query(platformId: 1)).Reason);
        }
    }
}
