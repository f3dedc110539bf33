namespace Sellerix.PlatformVersions.DAL.Models;

/// <summary> Бинарное представление файла системы проверки подлинности поставляемого пакета </summary>
public class FileHashKey
{
    public byte PlatformId { get; set; }

    public string PlatformVersion { get; set; } = null!;

    public byte Number { get; set; }

    public string? FileName { get; set; }

    public byte[]? HashCode { get; set; }

    public Platform? Platform { get; set; }
}
