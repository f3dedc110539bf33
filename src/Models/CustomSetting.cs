namespace Sellerix.PlatformVersions.DAL.Models;

/// <summary> Пользовательская настройка </summary>
public class CustomSetting
{
    public byte Key { get; set; }

    public string? Value { get; set; }
}
