namespace Sellerix.PlatformVersions.DAL.Repository.Base;

/// <summary> Hands out the repositories of the platform versions registry over one context </summary>
public interface IPlatformVersionsBaseRepositoryLibrary
{
    TRepository GetRepository<TRepository>()
        where TRepository : IPlatformVersionsRepository;
}

public interface IPlatformVersionsRepositoryLibrary : IPlatformVersionsBaseRepositoryLibrary
{
}
