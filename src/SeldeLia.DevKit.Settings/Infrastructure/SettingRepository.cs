/*
 * Mongo repository for the settings aggregate. It treats the collection as holding one document.
 */
using System.Threading.Tasks;
using SeldeLia.DevKit.Infrastructure.Database;
using MongoDB.Driver;
using SeldeLia.DevKit.Settings.Domain;

namespace SeldeLia.DevKit.Settings.Infrastructure;

internal class SettingRepository : MongoDbBaseAggregateRepository<Setting>, ISettingRepository
{
    private readonly IMongoCollection<Setting> _settings;

    public SettingRepository(SettingsDbContext dbContext)
        : base(dbContext.AppSettings) {
        _settings = dbContext.AppSettings;
    }

    /// <summary>
    /// Find with an always-true filter and no sort returns whichever document the server yields
    /// first, or null when the collection is empty.
    /// </summary>
    public async Task<Setting> GetAsync() {
        return await _settings.Find(x => true).FirstOrDefaultAsync();
    }

    public Setting Get() {
        return _settings.Find(x => true).FirstOrDefault();
    }
}
