/*
 * A record of one change to a platform version: the user, an integer Created value and a reason.
 * Neither constructor sets Id, so it stays 0 until the database generates one. The parameterless
 * constructor leaves every property at its default.
 */
namespace Sellerix.PlatformVersions.DAL.Models;

/// <summary> Запись истории внесения изменений в версии платформы </summary>
public class PlatformVersionHistoryManager
{
    public PlatformVersionHistoryManager()
    {
    }

    public PlatformVersionHistoryManager(
        byte platformId,
        string version,
        Guid userId,
        int created,
        string reason,
        Platform? platform = null)
    {
        PlatformId = platformId;
        Version = version;
        UserId = userId;
        Created = created;
        Reason = reason;
        Platform = platform;
    }

    public int Id { get; set; }

    public byte PlatformId { get; set; }

    public string? Version { get; set; }

    public Guid UserId { get; set; }

    public int Created { get; set; }

    public string? Reason { get; set; }

    public Platform? Platform { get; set; }

    public void Update(
        byte? platformId,
        string? version,
        Guid? userId,
        int? created,
        string? reason,
        Platform? platform)
    {
        // Each argument replaces its property only when it is not null. For example, Update(null,
        // "2.0", null, null, null, null) changes Version alone. No property can be cleared to null
        // through this method.
        PlatformId = platformId ?? PlatformId;
        Version = version ?? Version;
        UserId = userId ?? UserId;
        Created = created ?? Created;
        Reason = reason ?? Reason;
        Platform = platform ?? Platform;
    }
}
