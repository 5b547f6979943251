// Stand-in for a MongoDB server: the wire protocol (OP_QUERY handshake, OP_MSG commands) over TCP on loopback.
using System.Net;
using System.Net.Sockets;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;

namespace MongoDb.StandIn;

/// <summary>
/// Speaks enough of the MongoDB wire protocol on the loopback address for a driver to connect,
/// complete its handshake and run find, insert and update against one shared DocumentStore. Each
/// connection gets its own task, which reads a 16-byte header and then the body, and writes back a
/// framed reply.
/// </summary>
public sealed class MongoStandInServer
{
    private const int OpReply = 1;
    private const int OpQuery = 2004;
    private const int OpMsg = 2013;

    private readonly TcpListener _listener;
    private readonly DocumentStore _store = new();
    private int _lastConnectionId;

    private MongoStandInServer(int port)
    {
        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        _ = AcceptAsync();
    }

    public int Port { get; }

    public static MongoStandInServer Start(int port) => new(port);

    private async Task AcceptAsync()
    {
        while (true)
        {
            var client = await _listener.AcceptTcpClientAsync();
            _ = ServeAsync(client, Interlocked.Increment(ref _lastConnectionId));
        }
    }

    private async Task ServeAsync(TcpClient client, int connectionId)
    {
        using var _ = client;
        var stream = client.GetStream();
        var header = new byte[16];
        try
        {
            while (true)
            {
                await stream.ReadExactlyAsync(header);
                var length = BitConverter.ToInt32(header, 0);
                var requestId = BitConverter.ToInt32(header, 4);
                var opCode = BitConverter.ToInt32(header, 12);
                var body = new byte[length - 16];
                await stream.ReadExactlyAsync(body);

                var reply = opCode switch
                {
                    OpQuery => ReplyToQuery(body, connectionId),
                    OpMsg => ReplyToMessage(body, connectionId),
                    _ => throw new InvalidDataException($"opcode {opCode} is not supported")
                };
                if (reply is not null)
                {
                    await stream.WriteAsync(Frame(requestId, reply.Value.OpCode, reply.Value.Payload));
                }
            }
        }
        catch (Exception exception) when (exception is EndOfStreamException or IOException or InvalidDataException)
        {
            // The driver closed the connection, or sent what this stand-in does not speak.
        }
    }

    // OP_QUERY carries only the legacy handshake: flags, "admin.$cmd", skip, limit, then the command.
    private (int OpCode, byte[] Payload)? ReplyToQuery(byte[] body, int connectionId)
    {
        var position = 4;
        var fullCollectionName = ReadCString(body, ref position);
        position += 8;
        var command = ReadDocument(body, ref position);
        var database = fullCollectionName[..fullCollectionName.IndexOf('.')];
        var reply = Execute(command, database, [], connectionId).ToBson();

        var payload = new byte[20 + reply.Length];
        BitConverter.TryWriteBytes(payload.AsSpan(16), 1);
        reply.CopyTo(payload, 20);
        return (OpReply, payload);
    }

    // OP_MSG: flag bits, a body section and document sequences such as the documents to insert.
    private (int OpCode, byte[] Payload)? ReplyToMessage(byte[] body, int connectionId)
    {
        var flags = BitConverter.ToUInt32(body, 0);
        // When the checksum flag is set, the trailing four bytes are skipped without being
        // checked, where a MongoDB server verifies them and rejects a mismatch.
        var end = (flags & 1) != 0 ? body.Length - 4 : body.Length;
        var position = 4;
        BsonDocument command = null;
        var sequences = new Dictionary<string, List<BsonDocument>>();
        while (position < end)
        {
            var kind = body[position++];
            if (kind == 0)
            {
                command = ReadDocument(body, ref position);
                continue;
            }

            var sectionEnd = position + BitConverter.ToInt32(body, position);
            position += 4;
            var documents = sequences[ReadCString(body, ref position)] = [];
            while (position < sectionEnd)
            {
                documents.Add(ReadDocument(body, ref position));
            }
        }

        var reply = Execute(command, command.GetValue("$db", "admin").AsString, sequences, connectionId).ToBson();
        if ((flags & 2) != 0)
        {
            return null;
        }

        var payload = new byte[5 + reply.Length];
        reply.CopyTo(payload, 5);
        return (OpMsg, payload);
    }

    private BsonDocument Execute(BsonDocument command, string database, Dictionary<string, List<BsonDocument>> sequences, int connectionId)
    {
        var name = command.GetElement(0).Name;
        try
        {
            return name switch
            {
                "hello" or "isMaster" or "ismaster" => Hello(connectionId),
                "ping" or "endSessions" => new BsonDocument("ok", 1),
                "find" => _store.Find(database, command),
                "insert" => _store.Insert(database, command, sequences.GetValueOrDefault("documents")),
                "update" => _store.Update(database, command, sequences.GetValueOrDefault("updates")),
                _ => Error(59, "CommandNotFound", $"no such command: '{name}'")
            };
        }
        catch (NotSupportedException exception)
        {
            return Error(2, "BadValue", exception.Message);
        }
    }

    /// <summary>
    /// The answer is fixed: always a writable primary with wire versions 0 to 21 and no
    /// logicalSessionTimeoutMinutes, where a MongoDB server reports its own version range and
    /// session timeout.
    /// </summary>
    private static BsonDocument Hello(int connectionId) => new()
    {
        { "helloOk", true },
        { "ismaster", true },
        { "isWritablePrimary", true },
        { "maxBsonObjectSize", 16 * 1024 * 1024 },
        { "maxMessageSizeBytes", 48_000_000 },
        { "maxWriteBatchSize", 100_000 },
        { "localTime", DateTime.UtcNow },
        { "connectionId", connectionId },
        { "minWireVersion", 0 },
        { "maxWireVersion", 21 },
        { "readOnly", false },
        { "ok", 1 }
    };

    private static BsonDocument Error(int code, string codeName, string message)
        => new() { { "ok", 0 }, { "errmsg", message }, { "code", code }, { "codeName", codeName } };

    private static byte[] Frame(int responseTo, int opCode, byte[] payload)
    {
        var message = new byte[16 + payload.Length];
        BitConverter.TryWriteBytes(message.AsSpan(0), message.Length);
        BitConverter.TryWriteBytes(message.AsSpan(8), responseTo);
        BitConverter.TryWriteBytes(message.AsSpan(12), opCode);
        payload.CopyTo(message, 16);
        return message;
    }

    private static string ReadCString(byte[] bytes, ref int position)
    {
        var end = Array.IndexOf(bytes, (byte)0, position);
        var text = System.Text.Encoding.UTF8.GetString(bytes, position, end - position);
        position = end + 1;
        return text;
    }

    private static BsonDocument ReadDocument(byte[] bytes, ref int position)
    {
        var length = BitConverter.ToInt32(bytes, position);
        var document = BsonSerializer.Deserialize<BsonDocument>(bytes.AsSpan(position, length).ToArray());
        position += length;
        return document;
    }
}
