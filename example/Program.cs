// Creates or updates a platform and its hash keys as a caller of the library would, then prints every
// platform's hash keys. The connection string is ClientVersionEntities of src/appsettings.json.
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Sellerix.PlatformVersions.DAL.Repository;
using Sellerix.PlatformVersions.DAL.Repository.Base;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Extensions;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Migrations;

// Exits with code 1 unless there is a platform id that parses as a byte and a name. The id must be
// 0 to 255, so "256" and "-1" fail. Hash keys are optional.
if (args.Length < 2 || !byte.TryParse(args[0], out var platformId))
{
    Console.Error.WriteLine("usage: dotnet run --project example -- <platform id 0-255> <platform name> [hash key in hex ...]");
    return 1;
}

var configuration = new ConfigurationBuilder().AddJsonFile("appsettings.json").Build();
// The migrations run before the container is built, so the tables exist by the time the
// repositories are used.
Migrate.RunMigrations(configuration.GetConnectionString(ContextExtensions.PlatformVersionsConnectionStringName)!);

var services = new ServiceCollection();
services.AddPlatformVersionsDal(configuration);
using var provider = services.BuildServiceProvider();
using var scope = provider.CreateScope();
var hashKeys = scope.ServiceProvider.GetRequiredService<IPlatformHashKeyRepository>();
// The platform and its keys come from the same scope, so the unit of work of that scope writes all
// of them in the one SaveChangesAsync call below.
await scope.ServiceProvider.GetRequiredService<IPlatformRepository>().CreateOrUpdateAsync(platformId, args[1]);
foreach (var hashKey in args.Skip(2))
{
    // Convert.FromHexString throws FormatException on an odd length or a non-hex character. For
    // example, "0a1b" gives {10, 27}, but "0a1" fails.
    await hashKeys.CreateOrUpdateAsync(platformId, Convert.FromHexString(hashKey));
}

await scope.ServiceProvider.GetRequiredService<IPlatformVersionUnitOfWork>().SaveChangesAsync();

foreach (var (id, keys) in await hashKeys.GetDictionaryByPlatformIdAsync())
{
    // Each key prints as uppercase hex, so platform 20 with keys {20, 1} and {20, 2} prints "20:
    // 1401 1402".
    Console.WriteLine($"{id}: {string.Join(" ", keys.Select(Convert.ToHexString))}");
}

return 0;
