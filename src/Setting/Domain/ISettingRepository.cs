/*
 * Declares access to the Setting aggregate without a key, in async and blocking forms.
 */
using SeldeLia.DevKit.Domain.Services;

namespace SeldeLia.DevKit.Settings.Domain;

public interface ISettingRepository : IBaseAggregateRepository<Setting>
{
    Task<Setting> GetAsync();
    Setting Get();
}
