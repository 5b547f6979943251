// Stand-in for the SeldeLia DevKit framework: the culture and the aggregate repository that the domain asks for.
using SeldeLia.DevKit.Domain.Entities;

namespace SeldeLia.DevKit.Domain.Services;

public interface ICulture
{
    string GetCurrentCultureName();
    string GetDefaultCultureName();
}

public interface IBaseAggregateRepository<T> where T : AggregateRoot
{
    void Add(T entity);
    Task ConcurrencySafeUpdateAsync(T entity, int versionBeforeChange);
}
