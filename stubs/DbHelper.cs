// Stand-in for the maker's shared library Sellerix.DAL.Repositories.Core, which no registry serves:
// only the members that this project calls.
using Microsoft.EntityFrameworkCore;
using Sellerix.DAL.IRepositories;

namespace Sellerix.DAL.Repositories.Core.DbHelper;

/// <summary> Context on Entity Framework Core </summary>
public interface IEFDbContext : IBaseDbContext
{
}

/// <summary> DbContext that runs raw SQL with named parameters made by the concrete provider </summary>
public abstract class BaseEntityContext : DbContext, IEFDbContext
{
    protected BaseEntityContext(DbContextOptions options)
        : base(options)
    {
    }

    /// <summary> Turns the named values into the provider's parameter objects </summary>
    protected abstract object[] CreateParameters(Dictionary<string, object> dictionary);

    /// <summary> Runs a command whose parameters are named in the SQL; returns the rows affected </summary>
    public int ExecuteSqlCommand(string sql, Dictionary<string, object> parameters)
    {
        return Database.ExecuteSqlRaw(sql, CreateParameters(parameters));
    }
}
