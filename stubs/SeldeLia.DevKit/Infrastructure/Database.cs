// Stand-in for the SeldeLia DevKit framework: the MongoDB context and the aggregate repository.
using System.Data;
using System.Reflection;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Serializers;
using MongoDB.Driver;
using SeldeLia.DevKit.Domain.Entities;
using SeldeLia.DevKit.Domain.Services;

namespace SeldeLia.DevKit.Infrastructure.Database;

public class MongoDbSettings
{
    public string ConnectionString { get; set; }
    public string DatabaseName { get; set; }
}

public abstract class MongoDbContext
{
    private readonly IMongoDatabase _database;

    static MongoDbContext()
    {
        BsonSerializer.TryRegisterSerializer(new GuidSerializer(GuidRepresentation.Standard));
    }

    protected MongoDbContext(MongoDbSettings settings, string prefix)
    {
        _database = new MongoClient(settings.ConnectionString).GetDatabase(settings.DatabaseName);
        var getCollection = typeof(IMongoDatabase).GetMethod(nameof(IMongoDatabase.GetCollection));
        foreach (var property in GetType().GetProperties())
        {
            var type = property.PropertyType;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IMongoCollection<>))
            {
                property.SetValue(this, getCollection.MakeGenericMethod(type.GetGenericArguments()).Invoke(_database, [prefix + property.Name, null]));
            }
        }

        CreateIndexes();
    }

    public IMongoCollection<BsonDocument> GetCollection(string name) => _database.GetCollection<BsonDocument>(name);

    protected abstract void CreateIndexes();
}

public abstract class MongoDbBaseAggregateRepository<T>(IMongoCollection<T> collection) : IBaseAggregateRepository<T>
    where T : AggregateRoot
{
    public void Add(T entity) => collection.InsertOne(entity);

    public async Task ConcurrencySafeUpdateAsync(T entity, int versionBeforeChange)
    {
        entity.Version = versionBeforeChange + 1;
        var result = await collection.ReplaceOneAsync(e => e.Id == entity.Id && e.Version == versionBeforeChange, entity);
        if (result.MatchedCount == 0)
        {
            throw new DBConcurrencyException($"{typeof(T).Name} {entity.Id} was changed since version {versionBeforeChange}.");
        }
    }
}
