/*
 * Mongo context for the settings module. It passes "CB_" to the base context and defines no
 * indexes.
 */
using SeldeLia.DevKit.Infrastructure.Database;
using MongoDB.Driver;
using SeldeLia.DevKit.Settings.Domain;

namespace SeldeLia.DevKit.Settings.Infrastructure;

internal class SettingsDbContext : MongoDbContext
{
    public SettingsDbContext(MongoDbSettings mongoDbSettings)
        : base(mongoDbSettings, "CB_") {
    }

    public IMongoCollection<Setting> AppSettings { get; private set; }

    protected override void CreateIndexes() {
    }
}
