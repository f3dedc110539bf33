/*
 * Hash key bytes bound to one platform by id, with an optional navigation to that platform. Update
 * replaces the platform only with a non-null value, so passing null keeps the current one.
 */
namespace Sellerix.PlatformVersions.DAL.Models;

/// <summary> Бинарное представление приложения системы проверки подлинности поставляемого пакета </summary>
public class PlatformHashKey
{
    public PlatformHashKey(byte platformId, byte[] hashCode)
    {
        PlatformId = platformId;
        HashCode = hashCode;
    }

    public PlatformHashKey(byte platformId, byte[] hashCode, Platform? platform)
        : this(platformId, hashCode)
    {
        Platform = platform;
    }

    public byte PlatformId { get; set; }

    public byte[] HashCode { get; set; }

    public Platform? Platform { get; set; }

    public void Update(Platform? platform)
    {
        Platform = platform ?? Platform;
    }
}
