/*
 * Builds a new T with its parameterless constructor and fills its properties from configuration,
 * either from the section under a key or from the root.
 */
using Microsoft.Extensions.Configuration;

namespace GalmeTec.GoogleWorkspace.UI;

public static class ConfigurationExtensions
{
    public static T CreateConfig<T>(this IConfiguration configuration, string configKey)
        where T : new()
    {
        var result = new T();

        configuration.Bind(configKey, result);

        return result;
    }

    public static T CreateConfig<T>(this IConfiguration configuration)
        where T : new()
    {
        var result = new T();

        configuration.Bind(result);

        return result;
    }
}
