// Stand-in for the maker's shared library Sellerix.Configuration, which no registry serves:
// only the members that this project calls.
namespace Sellerix.Configuration;

public static class ConfigurationVariables
{
    /// <summary>
    /// The configuration in use, from the environment variable ConfigurationProviderType;
    /// appsettings.{value}.json is read over appsettings.json where it is set.
    /// </summary>
    public static string? ConfigurationProviderTypeValue =>
        Environment.GetEnvironmentVariable("ConfigurationProviderType");
}
