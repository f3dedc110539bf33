/*
 * A contract for creating, finding and listing the hash keys of platforms. The tests show that
 * entries made through it reach the database when the unit of work of the same scope saves.
 */
using Sellerix.PlatformVersions.DAL.Models;
using Sellerix.PlatformVersions.DAL.Repository.Base;

namespace Sellerix.PlatformVersions.DAL.Repository;

public interface IPlatformHashKeyRepository : IPlatformVersionsRepository
{
    PlatformHashKey Create(byte platformId, byte[] hashCode, Platform? platform = null);

    /// <summary>
    /// Marked obsolete, so each call compiles with a warning. The tests still call it next to the
    /// async form.
    /// </summary>
    [Obsolete("Please use 'CreateOrUpdateAsync'")]
    PlatformHashKey CreateOrUpdate(byte platformId, byte[] hashCode, Platform? platform = null);

    Task<PlatformHashKey> CreateOrUpdateAsync(
        byte platformId,
        byte[] hashCode,
        Platform? platform = null,
        CancellationToken? cancellationToken = default);

    [Obsolete("Please move all query logic to partial Repository file")]
    IQueryable<PlatformHashKey> Query(byte? platformId = default, byte[]? hashCode = null);

    List<PlatformHashKey> GetList(byte platformId);

    Task<List<PlatformHashKey>> GetListAsync(byte platformId, CancellationToken? cancellationToken = default);

    /// <summary>
    /// Groups the key bytes by platform id. The tests show that a platform with no keys has no
    /// entry at all, rather than an empty list.
    /// </summary>
    Task<Dictionary<byte, List<byte[]>>> GetDictionaryByPlatformIdAsync(CancellationToken? cancellationToken = default);
}
