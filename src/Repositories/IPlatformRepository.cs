/*
 * A contract for creating, updating, querying and finding platforms by byte id or by name.
 */
using Sellerix.PlatformVersions.DAL.Models;
using Sellerix.PlatformVersions.DAL.Repository.Base;

namespace Sellerix.PlatformVersions.DAL.Repository;

public interface IPlatformRepository : IPlatformVersionsRepository
{
    Platform Create(byte id, string name);

    [Obsolete("Please use 'CreateOrUpdateAsync'")]
    Platform CreateOrUpdate(byte id, string? name = null);

    Task<Platform> CreateOrUpdateAsync(byte id, string? name = null, CancellationToken? cancellationToken = default);

    [Obsolete("Please move all query logic to partial Repository file")]
    IQueryable<Platform> Query(byte? id = default, string? name = null);

    Task<List<Platform>> GetListAsync(CancellationToken? cancellationToken = default);

    /// <summary>
    /// The nullable result allows for no platform with that name. The unique index on Name means at
    /// most one platform can match.
    /// </summary>
    Task<Platform?> GetPlatformByNameAsync(string platformName, CancellationToken? cancellationToken = null);

    Task<Platform?> GetPlatformByIdAsync(byte platformId, CancellationToken? cancellationToken = null);
}
