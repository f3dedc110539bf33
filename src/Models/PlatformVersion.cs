/*
 * A version string of one platform, carrying an integer Created value and an IsAllowed flag.
 */
namespace Sellerix.PlatformVersions.DAL.Models;

/// <summary> Версия платформы поставки клиента </summary>
public class PlatformVersion
{
    public byte PlatformId { get; set; }

    public string Version { get; set; } = null!;

    public int Created { get; set; }

    public bool IsAllowed { get; set; }

    public Platform? Platform { get; set; }
}
