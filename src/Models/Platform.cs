/*
 * A delivery platform with a caller-chosen byte id and an optional name. Update changes the name
 * only when given a non-null one.
 */
namespace Sellerix.PlatformVersions.DAL.Models;

/// <summary> Платформа поставки клиента </summary>
public class Platform
{
    public Platform(byte id, string? name = null)
    {
        Id = id;
        Name = name;
    }

    public byte Id { get; set; }

    public string? Name { get; set; }

    public void Update(string? name)
    {
        Name = name ?? Name;
    }
}
