/*
 * Specializes the shared repository library for the Npgsql EF context and answers its type queries
 * with the types of the assembly that holds this class.
 */
using System;
using System.Reflection;


using Sellerix.DAL.Repositories;

using Sellerix.PlatformVersions.DAL.Repository;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Repositories
{
    public class RepositoryLibrary : Sellerix.DAL.Repositories.RepositoryLibrary<NpgsqlEFContext>
    {
        #region Constructors

        public RepositoryLibrary() : base() { }

        public RepositoryLibrary(NpgsqlEFContext context) : base(context) { }

        #endregion

        #region Protected methods

        protected override Type[] GetTypes<TRepository>()
        {
            // TRepository is not used, so every call returns the same array: all types declared in
            // this class's assembly.
            return Assembly.GetAssembly(typeof(RepositoryLibrary)).GetTypes();
        }

        #endregion
    }
}
