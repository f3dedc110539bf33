// Stand-in for the maker's shared library Sellerix.DAL.Repositories.Core, which no registry serves:
// only the members that this project calls.
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;

namespace Sellerix.DAL.Repositories.Core.BaseRepositories;

/// <summary> What the one-key and two-key repositories share </summary>
public abstract class BaseRepository<TEntity>
    where TEntity : class
{
    protected BaseRepository(DbContext dbContext)
    {
        DbSet = dbContext.Set<TEntity>();
    }

    protected DbSet<TEntity> DbSet { get; }

    /// <summary> Adds the entity to the context; it is written on the next save </summary>
    protected TEntity Add(TEntity entity)
    {
        DbSet.Add(entity);
        return entity;
    }

    /// <summary> Untracked query of the whole set </summary>
    public IQueryable<TEntity> AsNoTracking() => DbSet.AsNoTracking();

    protected TEntity FindOrCreate(Expression<Func<TEntity, bool>> byPk, Func<TEntity> createDefault) =>
        DbSet.FirstOrDefault(byPk) ?? createDefault();

    protected async Task<TEntity> FindOrCreateAsync(
        Expression<Func<TEntity, bool>> byPk,
        Func<TEntity> createDefault,
        CancellationToken? cancellationToken) =>
        await DbSet.FirstOrDefaultAsync(byPk, cancellationToken ?? CancellationToken.None) ?? createDefault();
}

public abstract class BaseRepository<TEntity, TKey> : BaseRepository<TEntity>
    where TEntity : class
{
    protected BaseRepository(DbContext dbContext) : base(dbContext)
    {
    }

    protected abstract TEntity CreateDefault(TKey key);

    protected abstract Expression<Func<TEntity, bool>> ByPk(TKey key);

    protected TEntity FindOrCreate(TKey key) =>
        FindOrCreate(ByPk(key), () => CreateDefault(key));

    protected Task<TEntity> FindOrCreateAsync(TKey key, CancellationToken? cancellationToken = default) =>
        FindOrCreateAsync(ByPk(key), () => CreateDefault(key), cancellationToken);
}

public abstract class BaseRepository<TEntity, TKey1, TKey2> : BaseRepository<TEntity>
    where TEntity : class
{
    protected BaseRepository(DbContext dbContext) : base(dbContext)
    {
    }

    protected abstract TEntity CreateDefault(TKey1 key1, TKey2 key2);

    protected abstract Expression<Func<TEntity, bool>> ByPk(TKey1 key1, TKey2 key2);

    protected TEntity FindOrCreate(TKey1 key1, TKey2 key2) =>
        FindOrCreate(ByPk(key1, key2), () => CreateDefault(key1, key2));

    protected Task<TEntity> FindOrCreateAsync(TKey1 key1, TKey2 key2, CancellationToken? cancellationToken = default) =>
        FindOrCreateAsync(ByPk(key1, key2), () => CreateDefault(key1, key2), cancellationToken);
}
