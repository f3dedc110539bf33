/*
 * Applies pending Entity Framework Core migrations to the PostgreSQL database given by the
 * connection string, then seeds through the same context.
 */
using Microsoft.EntityFrameworkCore;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Migrations
{
    public class Migrate
    {
        public static void RunMigrations(string connectionString)
        {
            // Applied migrations are recorded in __EFMigrationsHistory under the dbo schema.
            using var context = new NpgsqlEFContext(new DbContextOptionsBuilder<NpgsqlEFContext>().UseNpgsql(connectionString, o => o.MigrationsHistoryTable("__EFMigrationsHistory", "dbo")).Options);
            context.Database.Migrate();

            // Runs after Migrate so the schema already exists.
            Seed(context);
        }

        static void Seed(NpgsqlEFContext context)
        {
        }
    }
}
