// Stand-in for the maker's shared library Sellerix.DAL.Repositories, which no registry serves:
// only the members that this project calls.
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;

namespace Sellerix.DAL.Repositories;

/// <summary> Hands out repositories over one context </summary>
public abstract class RepositoryLibrary<TContext, TIContext, TIRepository>
    where TContext : DbContext, TIContext
{
    /// <summary> The context comes from the design-time factory that TContext's assembly holds </summary>
    protected RepositoryLibrary() : this(CreateContext())
    {
    }

    protected RepositoryLibrary(TContext context)
    {
        Context = context;
    }

    protected TContext Context { get; }

    /// <summary> The types among which the repository classes are looked for </summary>
    protected abstract Type[] GetTypes<TRepository>();

    /// <summary> Creates the concrete class that implements TRepository, over the library's context </summary>
    public TRepository GetRepository<TRepository>()
        where TRepository : TIRepository
    {
        var type = GetTypes<TRepository>()
            .First(t => t.IsClass && !t.IsAbstract && typeof(TRepository).IsAssignableFrom(t));
        return (TRepository)Activator.CreateInstance(type, Context)!;
    }

    private static TContext CreateContext()
    {
        var factoryType = typeof(TContext).Assembly.GetTypes()
            .First(t => !t.IsAbstract && typeof(IDesignTimeDbContextFactory<TContext>).IsAssignableFrom(t));
        var factory = (IDesignTimeDbContextFactory<TContext>)Activator.CreateInstance(factoryType)!;
        return factory.CreateDbContext(Array.Empty<string>());
    }
}

/// <summary> Library over a context, handing out any repository type </summary>
public abstract class RepositoryLibrary<TContext> : RepositoryLibrary<TContext, TContext, object>
    where TContext : DbContext
{
    protected RepositoryLibrary()
    {
    }

    protected RepositoryLibrary(TContext context) : base(context)
    {
    }
}
