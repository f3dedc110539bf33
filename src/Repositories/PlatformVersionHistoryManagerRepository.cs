/*
 * Records platform version history entries: each row ties a platform id and a version string to a
 * user id, an int created value and a reason, under an int id. Create adds an entry built from all
 * of these, while CreateDefault adds one built with the parameterless constructor. Both
 * CreateOrUpdate methods find or create an entry by id through the base class and then pass every
 * optional argument to Update. QueryInternal and the obsolete Query filter on any mix of the six
 * columns, and GetAsNoTracking returns an unfiltered query.
 */
using Sellerix.DAL.Repositories.Core.BaseRepositories;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.DBHelpers;
using Sellerix.PlatformVersions.DAL.Models;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Sellerix.Configuration;

namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Repositories
{
    public class PlatformVersionHistoryManagerRepository
        : BaseRepository<PlatformVersionHistoryManager, int>, IPlatformVersionHistoryManagerRepository
    {
        public PlatformVersionHistoryManagerRepository(NpgsqlEFContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// The platform argument is an optional navigation object, passed straight to the
        /// constructor together with platformId.
        /// </summary>
        public PlatformVersionHistoryManager Create(
            byte platformId,
            string version,
            Guid userId,
            int created,
            string reason,
            Platform? platform = null)
        {
            return Add(new PlatformVersionHistoryManager(
                platformId,
                version,
                userId,
                created,
                reason,
                platform));
        }

        protected override PlatformVersionHistoryManager CreateDefault(
            int id)
        {
            return Add(new PlatformVersionHistoryManager());
        }

        [Obsolete("Please use 'CreateOrUpdateAsync'")]
        public PlatformVersionHistoryManager CreateOrUpdate(
            int id,
            byte? platformId = default,
            string? version = null,
            Guid? userId = default,
            int? created = default,
            string? reason = null,
            Platform? platform = null)
        {
            // The lookup is by id only; all other arguments, null ones included, go to Update, so
            // how a null field is treated depends on Update.
            var entry = FindOrCreate(
                id);
            entry.Update(
                platformId,
                version,
                userId,
                created,
                reason,
                platform);
            return entry;
        }

        public async Task<PlatformVersionHistoryManager> CreateOrUpdateAsync(
            int id,
            byte? platformId = default,
            string? version = null,
            Guid? userId = default,
            int? created = default,
            string? reason = null,
            Platform? platform = null,
            CancellationToken? cancellationToken = default)
        {
            // Same flow as CreateOrUpdate, awaiting the base class's FindOrCreateAsync and passing
            // the possibly null token on unchanged.
            var entry = await FindOrCreateAsync(
                id,
                cancellationToken);
            entry.Update(
                platformId,
                version,
                userId,
                created,
                reason,
                platform);
            return entry;
        }

        /// <summary>
        /// Every non-null argument narrows the query with an AND-ed Where; passing only platformId,
        /// for example, yields all history rows of that platform across all versions and users.
        /// </summary>
        private IQueryable<PlatformVersionHistoryManager> QueryInternal(
            int? id = default,
            byte? platformId = default,
            string? version = null,
            Guid? userId = default,
            int? created = default,
            string? reason = null)
        {
            var query = DbSet.AsQueryable();

            if (id != null)
            {
                query = query
                    .Where(entry => entry.Id == id.Value);
            }

            if (platformId != null)
            {
                query = query
                    .Where(entry => entry.PlatformId == platformId.Value);
            }

            if (version != null)
            {
                query = query
                    .Where(entry => entry.Version == version);
            }

            if (userId != null)
            {
                // userId is compared as a Guid? directly, unlike the other value filters, which
                // use .Value; the null check above limits this filter to a non-null Guid.
                query = query
                    .Where(entry => entry.UserId == userId);
            }

            if (created != null)
            {
                query = query
                    .Where(entry => entry.Created == created.Value);
            }

            if (reason != null)
            {
                query = query
                    .Where(entry => entry.Reason == reason);
            }

            return query;
        }

        [Obsolete("Please move all query logic to partial Repository file")]
        public IQueryable<PlatformVersionHistoryManager> Query(
            int? id = default,
            byte? platformId = default,
            string? version = null,
            Guid? userId = default,
            int? created = default,
            string? reason = null) =>
            QueryInternal(
                id,
                platformId,
                version,
                userId,
                created,
                reason);

        /// <summary>
        /// Matches on the int id, the single key type this repository's base class is parameterised
        /// with.
        /// </summary>
        protected override Expression<Func<PlatformVersionHistoryManager, bool>> ByPk(int id) =>
            x => x.Id == id;

        /// <summary>
        /// Starts from the repository's own AsNoTracking rather than from DbSet, and applies none
        /// of the QueryInternal filters.
        /// </summary>
        public IQueryable<PlatformVersionHistoryManager> GetAsNoTracking() => this.AsNoTracking();
    }
}
