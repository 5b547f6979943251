/*
 * Migrates documents in the CB_AppSettings collection by renaming their 'Authorization' field to
 * 'Identity', reaching the collection through the injected settings context.
 */
using SeldeLia.DevKit.Infrastructure.Database.Migrations;
using MongoDB.Driver;
using MongoDB.Bson;

namespace SeldeLia.DevKit.Settings.Infrastructure.DbMigrations;

internal class RenameAuthorizationToIdentity : IDbMigration
{
    private readonly SettingsDbContext _dbContext;

    public RenameAuthorizationToIdentity(SettingsDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public string UniqueName => "1_Rename_Authorization_To_Identity";

    public string Description => "Renames the 'Authorization' property to 'Identity' in the CB_AppSettings collection.";

    public void Up()
    {
        var collection = _dbContext.GetCollection("CB_AppSettings");
        // Matching only documents that still have 'Authorization' leaves already-migrated
        // documents untouched.
        var filter = Builders<BsonDocument>.Filter.Exists("Authorization");
        // MongoDB's $rename replaces any existing 'Identity' value in the same document.
        var update = Builders<BsonDocument>.Update.Rename("Authorization", "Identity");
        collection.UpdateMany(filter, update);
    }
}
