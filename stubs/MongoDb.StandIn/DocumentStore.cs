// Stand-in for a MongoDB server: documents kept in memory per database and collection, with find, insert and update.
using MongoDB.Bson;

namespace MongoDb.StandIn;

/// <summary>
/// Holds each collection as a list under a "database.collection" key, guarded by one lock. Find
/// returns every match in a single first batch with cursor id 0, where a MongoDB server sends at
/// most 101 documents in the first batch by default and keeps a cursor open for the rest. Options
/// and operators not handled here throw NotSupportedException instead of being run.
/// </summary>
internal class DocumentStore
{
    private readonly Dictionary<string, List<BsonDocument>> _collections = [];

    public BsonDocument Find(string database, BsonDocument command)
    {
        Reject(command, "sort", "skip", "hint", "collation", "min", "max", "let");
        var name = command["find"].AsString;
        var filter = command.GetValue("filter", new BsonDocument()).AsBsonDocument;
        var projection = command.GetValue("projection", new BsonDocument()).AsBsonDocument;
        var limit = Math.Abs(command.GetValue("limit", 0).ToInt32());
        BsonArray batch;
        lock (_collections)
        {
            var matches = Collection(database, name).Where(document => Matches(document, filter));
            batch = new BsonArray((limit > 0 ? matches.Take(limit) : matches).Select(document => Project(document, projection)));
        }

        var cursor = new BsonDocument { { "firstBatch", batch }, { "id", 0L }, { "ns", $"{database}.{name}" } };
        return new BsonDocument { { "cursor", cursor }, { "ok", 1 } };
    }

    public BsonDocument Insert(string database, BsonDocument command, List<BsonDocument> documents)
    {
        documents ??= [.. command["documents"].AsBsonArray.Select(document => document.AsBsonDocument)];
        lock (_collections)
        {
            var collection = Collection(database, command["insert"].AsString);
            foreach (var document in documents)
            {
                if (!document.Contains("_id"))
                {
                    document.InsertAt(0, new BsonElement("_id", ObjectId.GenerateNewId()));
                }

                // A document whose _id is already in the collection is still added here, where a
                // MongoDB server refuses it with a duplicate key error.
                collection.Add(document);
            }
        }

        return new BsonDocument { { "n", documents.Count }, { "ok", 1 } };
    }

    public BsonDocument Update(string database, BsonDocument command, List<BsonDocument> statements)
    {
        statements ??= [.. command["updates"].AsBsonArray.Select(statement => statement.AsBsonDocument)];
        int matched = 0, modified = 0;
        lock (_collections)
        {
            var collection = Collection(database, command["update"].AsString);
            foreach (var statement in statements)
            {
                Reject(statement, "arrayFilters", "collation", "hint", "sort");
                if (statement.GetValue("upsert", false).ToBoolean() || statement["u"] is not BsonDocument update)
                {
                    throw new NotSupportedException("upserts and update pipelines are not supported");
                }

                var multi = statement.GetValue("multi", false).ToBoolean();
                var isReplacement = update.ElementCount == 0 || !update.GetElement(0).Name.StartsWith('$');
                if (isReplacement && multi)
                {
                    throw new NotSupportedException("a replacement document cannot update many documents");
                }

                for (var index = 0; index < collection.Count; index++)
                {
                    if (!Matches(collection[index], statement["q"].AsBsonDocument))
                    {
                        continue;
                    }

                    matched++;
                    var updated = isReplacement
                        ? new BsonDocument("_id", collection[index]["_id"]).AddRange(update.Where(element => element.Name != "_id"))
                        : ApplyOperators(collection[index].DeepClone().AsBsonDocument, update);
                    if (!updated.Equals(collection[index]))
                    {
                        collection[index] = updated;
                        modified++;
                    }

                    if (!multi)
                    {
                        break;
                    }
                }
            }
        }

        return new BsonDocument { { "n", matched }, { "nModified", modified }, { "ok", 1 } };
    }

    private List<BsonDocument> Collection(string database, string name)
    {
        var key = $"{database}.{name}";
        return _collections.TryGetValue(key, out var collection) ? collection : _collections[key] = [];
    }

    private static void Reject(BsonDocument command, params string[] options)
    {
        foreach (var option in options.Where(command.Contains))
        {
            throw new NotSupportedException($"'{option}' is not supported");
        }
    }

    // Equality on fields and dotted paths, and $exists; any other operator is refused.
    private static bool Matches(BsonDocument document, BsonDocument filter)
    {
        foreach (var condition in filter)
        {
            if (condition.Name.StartsWith('$'))
            {
                throw new NotSupportedException($"query operator '{condition.Name}' is not supported");
            }

            // A field holding an array is compared as a whole here, so {tags: "a"} misses a
            // document whose tags are ["a", "b"], which a MongoDB server matches.
            var found = TryGetPath(document, condition.Name, out var value);
            if (condition.Value is BsonDocument operators && operators.ElementCount > 0 && operators.GetElement(0).Name.StartsWith('$'))
            {
                foreach (var @operator in operators)
                {
                    if (@operator.Name != "$exists")
                    {
                        throw new NotSupportedException($"query operator '{@operator.Name}' is not supported");
                    }

                    if (found != @operator.Value.ToBoolean())
                    {
                        return false;
                    }
                }
            }
            else if (!found || !(value.Equals(condition.Value) || (value.IsNumeric && condition.Value.IsNumeric && value.ToDecimal() == condition.Value.ToDecimal())))
            {
                return false;
            }
        }

        return true;
    }

    // Inclusion of top-level fields only, as the driver asks for with Any().
    private static BsonDocument Project(BsonDocument document, BsonDocument projection)
    {
        if (projection.ElementCount == 0)
        {
            return document.DeepClone().AsBsonDocument;
        }

        if (projection.Any(field => field.Name.Contains('.') || field.Value is not (BsonInt32 or BsonInt64 or BsonBoolean) || !field.Value.ToBoolean()))
        {
            throw new NotSupportedException("only projections that include top-level fields are supported");
        }

        var projected = new BsonDocument();
        foreach (var element in document.Where(element => element.Name == "_id" || projection.Contains(element.Name)))
        {
            projected.Add(element.Name, element.Value.DeepClone());
        }

        return projected;
    }

    private static BsonDocument ApplyOperators(BsonDocument document, BsonDocument update)
    {
        foreach (var @operator in update)
        {
            foreach (var field in @operator.Value.AsBsonDocument)
            {
                switch (@operator.Name)
                {
                    case "$set":
                        // A $set on _id replaces it here, where a MongoDB server refuses to change
                        // the immutable _id field.
                        Parent(document, field.Name, create: true, out var leaf)[leaf] = field.Value;
                        break;
                    case "$unset":
                        Parent(document, field.Name, create: false, out leaf)?.Remove(leaf);
                        break;
                    case "$rename":
                        if (TryGetPath(document, field.Name, out var value))
                        {
                            Parent(document, field.Name, create: false, out leaf).Remove(leaf);
                            Parent(document, field.Value.AsString, create: true, out leaf)[leaf] = value;
                        }

                        break;
                    default:
                        throw new NotSupportedException($"update operator '{@operator.Name}' is not supported");
                }
            }
        }

        return document;
    }

    private static bool TryGetPath(BsonDocument document, string path, out BsonValue value)
    {
        value = document;
        foreach (var part in path.Split('.'))
        {
            if (value is BsonArray)
            {
                throw new NotSupportedException($"paths through arrays are not supported: '{path}'");
            }

            if (value is not BsonDocument parent || !parent.TryGetValue(part, out value))
            {
                return false;
            }
        }

        return true;
    }

    private static BsonDocument Parent(BsonDocument document, string path, bool create, out string leaf)
    {
        var parts = path.Split('.');
        leaf = parts[^1];
        foreach (var part in parts[..^1])
        {
            if (!document.TryGetValue(part, out var child))
            {
                if (!create)
                {
                    return null;
                }

                document[part] = child = new BsonDocument();
            }

            document = child as BsonDocument ?? throw new NotSupportedException($"'{part}' in '{path}' is not a document");
        }

        return document;
    }
}
