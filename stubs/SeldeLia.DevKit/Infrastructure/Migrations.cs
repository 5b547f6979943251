// Stand-in for the SeldeLia DevKit framework: database migrations, each applied once.
using MongoDB.Bson;
using MongoDB.Driver;

namespace SeldeLia.DevKit.Infrastructure.Database.Migrations;

public interface IDbMigration
{
    string UniqueName { get; }
    string Description { get; }
    void Up();
}

public interface IDbMigrationRunner
{
    void ApplyMigration(IDbMigration migration);
}

public class MongoDbMigrationRunner(MongoDbSettings settings) : IDbMigrationRunner
{
    private readonly IMongoCollection<BsonDocument> _appliedMigrations =
        new MongoClient(settings.ConnectionString).GetDatabase(settings.DatabaseName).GetCollection<BsonDocument>("DbMigrations");

    public void ApplyMigration(IDbMigration migration)
    {
        if (_appliedMigrations.Find(new BsonDocument(nameof(migration.UniqueName), migration.UniqueName)).Any())
        {
            return;
        }

        migration.Up();
        _appliedMigrations.InsertOne(new BsonDocument
        {
            { nameof(migration.UniqueName), migration.UniqueName },
            { nameof(migration.Description), migration.Description },
            { "AppliedAt", DateTime.UtcNow }
        });
    }
}
