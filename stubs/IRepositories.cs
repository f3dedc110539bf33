// Stand-in for the maker's shared library Sellerix.DAL.IRepositories, which no registry serves.
namespace Sellerix.DAL.IRepositories;

/// <summary> Marks a database context that a repository library can be built over </summary>
public interface IBaseDbContext
{
}
