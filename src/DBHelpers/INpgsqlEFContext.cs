using Microsoft.EntityFrameworkCore;
using Sellerix.DAL.Repositories.Core.DbHelper;
using Sellerix.PlatformVersions.DAL.Models;

namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.DBHelpers;

/// <summary>
/// Context contract exposing the tables of the registry; its members repeat the DbSet properties of
/// NpgsqlEFContext, which implements it.
/// </summary>
public interface INpgsqlEFContext : IEFDbContext
{
    /// <summary> Таблица бинарного представления системы проверки подлинности поставляемого пакета JSProj </summary>
    public DbSet<FileHashKey> FileHashKeys { get; set; }

    /// <summary> Таблица платформ поставки клиента </summary>
    public DbSet<Platform> Platforms { get; set; }

    /// <summary> Таблица пользовательских настроек </summary>
    public DbSet<CustomSetting> CustomSettings { get; set; }

    /// <summary>История внесения изменений</summary>
    public DbSet<PlatformVersionHistoryManager> PlatformVersionHistoryManagers { get; set; }

    /// <summary> Таблица версий платформ поставок клиента </summary>
    public DbSet<PlatformVersion> PlatformVersions { get; set; }

    /// <summary> Таблица бинарного представления приложений системы проверки подлинности поставляемого пакета JSProj </summary>
    public DbSet<PlatformHashKey> PlatformHashKeys { get; set; }
}
