/*
 * Persists and reads platforms, each keyed by a single byte id and carrying a name. Create and
 * CreateDefault build new entities and pass them to Add. The two CreateOrUpdate methods call the
 * base class's FindOrCreate with the id and then pass the name to Update. QueryInternal applies
 * optional id and name filters and backs the list read and the lookups of one platform by name or
 * by id.
 */
using Sellerix.DAL.Repositories.Core.BaseRepositories;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.DBHelpers;
using Sellerix.PlatformVersions.DAL.Models;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;

namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Repositories
{
    public class PlatformRepository : BaseRepository<Platform, byte>, IPlatformRepository
    {
        public PlatformRepository(NpgsqlEFContext dbContext) : base(dbContext)
        {
        }

        public Platform Create(
            byte id,
            string name)
        {
            return Add(new Platform(
                id,
                name));
        }

        /// <summary>
        /// Id-only construction, for a platform created without a name; ByPk below is the matching
        /// id predicate.
        /// </summary>
        protected override Platform CreateDefault(
            byte id)
        {
            return Add(new Platform(
                id));
        }

        [Obsolete("Please use 'CreateOrUpdateAsync'")]
        public Platform CreateOrUpdate(
            byte id,
            string? name = null)
        {
            // Update receives the name even when it is null, so whether an existing name is kept
            // in that case depends on Update.
            var entry = FindOrCreate(
                id);
            entry.Update(
                name);
            return entry;
        }

        public async Task<Platform> CreateOrUpdateAsync(
            byte id,
            string? name = null,
            CancellationToken? cancellationToken = default)
        {
            var entry = await FindOrCreateAsync(
                id,
                cancellationToken);
            entry.Update(
                name);
            return entry;
        }

        /// <summary>
        /// A null argument adds no filter; the name filter is an exact equality comparison in the
        /// query.
        /// </summary>
        private IQueryable<Platform> QueryInternal(
            byte? id = default,
            string? name = null)
        {
            var query = DbSet.AsQueryable();

            if (id != null)
            {
                query = query
                    .Where(entry => entry.Id == id.Value);
            }

            if (name != null)
            {
                query = query
                    .Where(entry => entry.Name == name);
            }

            return query;
        }

        [Obsolete("Please move all query logic to partial Repository file")]
        public IQueryable<Platform> Query(
            byte? id = default,
            string? name = null) =>
            QueryInternal(
                id,
                name);

        protected override Expression<Func<Platform, bool>> ByPk(byte id) =>
            x => x.Id == id;

        /// <summary>
        /// No filters are applied, so every platform row is returned; a null token becomes
        /// CancellationToken.None.
        /// </summary>
        public async Task<List<Platform>> GetListAsync(CancellationToken? cancellationToken = default) => 
            await QueryInternal()
                .ToListAsync(cancellationToken ?? CancellationToken.None);

        /// <summary>
        /// Names are unique (index Platforms_IX_Name), so at most one row matches; null when none
        /// does.
        /// </summary>
        public async Task<Platform?> GetPlatformByNameAsync(
            string platformName,
            CancellationToken? cancellationToken = null)
        {
            return await QueryInternal(
                name: platformName)
                .FirstOrDefaultAsync(
                    cancellationToken ?? CancellationToken.None);
        }

        /// <summary>
        /// Returns null when no platform has this id; Id is the column ByPk matches on, so at most
        /// one row can match.
        /// </summary>
        public async Task<Platform?> GetPlatformByIdAsync(
            byte platformId,
            CancellationToken? cancellationToken = null)
        {
            return await QueryInternal(
                id: platformId)
                .FirstOrDefaultAsync(
                    cancellationToken ?? CancellationToken.None);
        }
    }
}
