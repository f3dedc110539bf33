// Stand-in for the maker's shared library Sellerix.DIExtensions, which no registry serves:
// only the members that this project calls.
using Microsoft.Extensions.DependencyInjection;

namespace Sellerix.DIExtensions;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Registers, scoped, each concrete class of the loaded assemblies that implements TInterface,
    /// under each of its interfaces that extend TInterface.
    /// </summary>
    public static IServiceCollection RegisterAllByInterface<TInterface>(this IServiceCollection services)
    {
        var types = AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => !a.IsDynamic)
            .SelectMany(a => a.GetTypes())
            .Where(t => t.IsClass && !t.IsAbstract && typeof(TInterface).IsAssignableFrom(t));
        foreach (var type in types)
        {
            foreach (var service in type.GetInterfaces().Where(i => i != typeof(TInterface) && typeof(TInterface).IsAssignableFrom(i)))
            {
                services.AddScoped(service, type);
            }
        }

        return services;
    }
}
