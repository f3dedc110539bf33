namespace Sellerix.PlatformVersions.DAL.Repository.Base;

/// <summary> Marks the repositories of the platform versions registry </summary>
public interface IPlatformVersionsRepository
{
}
