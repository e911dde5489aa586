// Stand-in for the game's online server (not a rebuild of it): serves the game's requests on
// 127.0.0.1:PORT (default 8080) until it is stopped (Ctrl+C or kill).
using System;
using System.Threading;

int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
var server = GameServer.Start(port);
Console.WriteLine($"Game server stand-in at {server.Url} (Ctrl+C to stop)");
Thread.Sleep(Timeout.Infinite);
