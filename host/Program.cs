// The host example: starts the game at the main menu (or the scene named on the command line) and
// runs the typed commands read from standard input, one per line.
using System;

var host = new GameHost();
host.Start(args.Length > 0 ? args[0] : "mainMenu");
string line;
while (!host.Stopped && (line = Console.ReadLine()) != null)
	host.Run(line);
