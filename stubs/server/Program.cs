// The game server stand-in's start: dotnet run --project stubs/server -- [--port N] [--http M].
// Each line on its standard input is an operator's command (see GameServer.Command); any other
// option "--word value" runs the command "word value" at the start (e.g. --code WELCOME:gold:1000).
using System;
using System.Collections.Generic;

namespace Server
{
	static class Program
	{
		static int Main(string[] args)
		{
			int port = 2222, http = 8888;
			List<string> commands = new List<string>();
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--port") port = int.Parse(args[i + 1]);
				else if (args[i] == "--http") http = int.Parse(args[i + 1]);
				else commands.Add(args[i].TrimStart('-') + " " + args[i + 1]);
			}
			GameServer server = new GameServer(port, http);
			server.Start();
			foreach (string command in commands) server.Command(command);
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
				if (line.Trim().Length > 0) server.Command(line);
			if (line == null) System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
			server.Stop();
			return 0;
		}
	}
}
