/*
 * A contract for the records of changes to platform versions. Records are created from full
 * values, updated by id through nullable arguments, and queried with optional filters.
 */
using Sellerix.PlatformVersions.DAL.Models;
using Sellerix.PlatformVersions.DAL.Repository.Base;

namespace Sellerix.PlatformVersions.DAL.Repository;

public interface IPlatformVersionHistoryManagerRepository : IPlatformVersionsRepository
{
    PlatformVersionHistoryManager Create(
        byte platformId,
        string version,
        Guid userId,
        int created,
        string reason,
        Platform? platform = null);

    [Obsolete("Please use 'CreateOrUpdateAsync'")]
    PlatformVersionHistoryManager CreateOrUpdate(
        int id,
        byte? platformId = default,
        string? version = null,
        Guid? userId = default,
        int? created = default,
        string? reason = null,
        Platform? platform = null);

    /// <summary>
    /// The id selects the record. The nullable arguments match those of
    /// PlatformVersionHistoryManager.Update, where null keeps the current value.
    /// </summary>
    Task<PlatformVersionHistoryManager> CreateOrUpdateAsync(
        int id,
        byte? platformId = default,
        string? version = null,
        Guid? userId = default,
        int? created = default,
        string? reason = null,
        Platform? platform = null,
        CancellationToken? cancellationToken = default);

    /// <summary>
    /// Each filter is nullable, which lets a caller leave out any of the fields.
    /// </summary>
    [Obsolete("Please move all query logic to partial Repository file")]
    IQueryable<PlatformVersionHistoryManager> Query(
        int? id = default,
        byte? platformId = default,
        string? version = null,
        Guid? userId = default,
        int? created = default,
        string? reason = null);

    IQueryable<PlatformVersionHistoryManager> GetAsNoTracking();
}
