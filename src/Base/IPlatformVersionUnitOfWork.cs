using Sellerix.DAL.Repositories.Core.Interfaces;

namespace Sellerix.PlatformVersions.DAL.Repository.Base;

/// <summary> Сохраняет то, что добавили или изменили репозитории контекста </summary>
public interface IPlatformVersionUnitOfWork : IUnitOfWork
{
}
