// Stand-in for a MongoDB server: starts it on 127.0.0.1 at the port given (0 picks a free one).
using MongoDb.StandIn;

var server = MongoStandInServer.Start(args.Length > 0 ? int.Parse(args[0]) : 27017);
Console.WriteLine($"MongoDB stand-in listening on 127.0.0.1:{server.Port}");
await Task.Delay(Timeout.Infinite);
