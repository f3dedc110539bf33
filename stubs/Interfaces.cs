// Stand-in for the maker's shared library Sellerix.DAL.Repositories.Core, which no registry serves:
// only the members that this project calls.
namespace Sellerix.DAL.Repositories.Core.Interfaces;

/// <summary> Writes what the repositories of one context have added or changed </summary>
public interface IUnitOfWork
{
    Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
}
