/*
 * Migration that removes the Payment.Gateway field from every document in the CB_AppSettings
 * collection that has it, leaving all other fields as they are.
 */
using SeldeLia.DevKit.Infrastructure.Database.Migrations;
using MongoDB.Driver;

namespace SeldeLia.DevKit.Settings.Infrastructure.DbMigrations;

internal class RemoveGatewayFromPayment : IDbMigration
{
    private readonly SettingsDbContext _dbContext;

    public RemoveGatewayFromPayment(SettingsDbContext dbContext) {
        _dbContext = dbContext;
    }

    public string UniqueName => "1_Remove_Gateway_From_Payment";
    public string Description => "Remove the 'Gateway' From Paymen in the CB_AppSettings collection.";

    public void Up() {
        var collection = _dbContext.GetCollection("CB_AppSettings");
        // Because the filter requires the field to exist, documents without it are not touched,
        // and a second run of Up matches nothing.
        var filter = Builders<MongoDB.Bson.BsonDocument>.Filter.Exists("Payment.Gateway");
        var update = Builders<MongoDB.Bson.BsonDocument>.Update.Unset("Payment.Gateway");
        collection.UpdateMany(filter, update);
    }
}
