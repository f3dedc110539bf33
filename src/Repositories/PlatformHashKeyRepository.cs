/*
 * Stores and looks up hash codes per platform, keyed by the pair of platform id and hash code.
 * Create and CreateDefault build new entities and pass them to Add. The two CreateOrUpdate methods
 * call the base class's FindOrCreate and then apply Update to the entry it returns; CreateDefault
 * and ByPk are the overrides this class supplies to that base class for the composite key. The
 * list reads build on QueryInternal, while the dictionary read groups the whole table by platform.
 */
using Sellerix.DAL.Repositories.Core.BaseRepositories;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.DBHelpers;
using Sellerix.PlatformVersions.DAL.Models;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;

namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Repositories
{
    public class PlatformHashKeyRepository : BaseRepository<PlatformHashKey, byte, byte[]>, IPlatformHashKeyRepository
    {
        public PlatformHashKeyRepository(NpgsqlEFContext dbContext) : base(dbContext)
        {
        }

        public PlatformHashKey Create(
            byte platformId,
            byte[] hashCode,
            Platform? platform = null)
        {
            return Add(new PlatformHashKey(
                platformId,
                hashCode,
                platform));
        }

        /// <summary>
        /// Key-only variant of Create: the platform navigation is not set here.
        /// </summary>
        protected override PlatformHashKey CreateDefault(
            byte platformId,
            byte[] hashCode)
        {
            return Add(new PlatformHashKey(
                platformId,
                hashCode));
        }

        [Obsolete("Please use 'CreateOrUpdateAsync'")]
        public PlatformHashKey CreateOrUpdate(
            byte platformId,
            byte[] hashCode,
            Platform? platform = null)
        {
            // The lookup uses the pair (platformId, hashCode), and Update is then applied to the
            // returned entry, with a null platform passed on as it is.
            var entry = FindOrCreate(
                platformId,
                hashCode);
            entry.Update(
                platform);
            return entry;
        }

        public async Task<PlatformHashKey> CreateOrUpdateAsync(
            byte platformId,
            byte[] hashCode,
            Platform? platform = null,
            CancellationToken? cancellationToken = default)
        {
            // A null cancellationToken is forwarded unchanged to the base method.
            var entry = await FindOrCreateAsync(
                platformId,
                hashCode,
                cancellationToken);
            entry.Update(
                platform);
            return entry;
        }

        /// <summary>
        /// Each non-null argument adds one Where, so the filters combine with AND; with both
        /// arguments null the query covers the whole table.
        /// </summary>
        private IQueryable<PlatformHashKey> QueryInternal(
            byte? platformId = default,
            byte[]? hashCode = null)
        {
            var query = DbSet.AsQueryable();

            if (platformId != null)
            {
                query = query
                    .Where(entry => entry.PlatformId == platformId.Value);
            }

            if (hashCode != null)
            {
                // The lambda is an expression translated for the database rather than run in
                // memory, so this is not a .NET reference check on the array.
                query = query
                    .Where(entry => entry.HashCode == hashCode);
            }

            return query;
        }

        [Obsolete("Please move all query logic to partial Repository file")]
        public IQueryable<PlatformHashKey> Query(
            byte? platformId = default,
            byte[]? hashCode = null) =>
            QueryInternal(
                platformId,
                hashCode);

        protected override Expression<Func<PlatformHashKey, bool>> ByPk(byte platformId, byte[] hashCode) =>
            x => x.PlatformId == platformId && x.HashCode == hashCode;

        /// <summary>
        /// Synchronous counterpart of GetListAsync; returns every hash key row of one platform, or
        /// an empty list.
        /// </summary>
        public List<PlatformHashKey> GetList(byte platformId) =>
              QueryInternal(platformId: platformId)
                .ToList();




        public async Task<List<PlatformHashKey>> GetListAsync(
            byte platformId,
            CancellationToken? cancellationToken = default) =>
               await QueryInternal(platformId: platformId)
                .ToListAsync(cancellationToken ?? CancellationToken.None);


        /// <summary>
        /// Platforms without any hash key rows do not appear as keys; for rows (1,A), (1,B) and
        /// (2,C) the result is {1: [A, B], 2: [C]}.
        /// </summary>
        public async Task<Dictionary<byte, List<byte[]>>> GetDictionaryByPlatformIdAsync(
CancellationToken? cancellationToken = default)
        {
            var query = DbSet
                .GroupBy(p => p.PlatformId)
                .Select(g => new
                {
                    PlatformId = g.Key,
                    HashKeys = g.Select(x => x.HashCode).ToList()
                });

            // Grouping makes each PlatformId occur once, so building the dictionary meets no
            // duplicate key; a null token becomes CancellationToken.None.
            return await query.ToDictionaryAsync(x => x.PlatformId, x => x.HashKeys, cancellationToken ?? CancellationToken.None);
        }



    }
}
