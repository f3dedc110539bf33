/*
 * Repository library for the Npgsql EF context whose type scan is limited to the assembly that
 * declares this class.
 */
using System;

using Sellerix.DAL.IRepositories;
using Sellerix.DAL.Repositories;

using Sellerix.PlatformVersions.DAL.Repository.Base;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.DBHelpers;

using System.Reflection;


namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Repositories
{
    public class PlatformVersionsRepositoryLibrary : RepositoryLibrary<NpgsqlEFContext, IBaseDbContext, IPlatformVersionsRepository>,
                                      IPlatformVersionsRepositoryLibrary, IPlatformVersionsBaseRepositoryLibrary
    {
        public PlatformVersionsRepositoryLibrary() : base() { }
        /// <summary>
        /// Hands the given context straight to the base library.
        /// </summary>
        public PlatformVersionsRepositoryLibrary(NpgsqlEFContext context) : base(context) { }

        /// <summary>
        /// Returns every type in this class's assembly, the same array whatever TRepository is, so
        /// types from other assemblies are never offered.
        /// </summary>
        protected override Type[] GetTypes<TRepository>()
            => Assembly.GetAssembly(typeof(PlatformVersionsRepositoryLibrary)).GetTypes();
    }
}
