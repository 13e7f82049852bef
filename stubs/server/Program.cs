// The game server stand-in's start: dotnet run --project stubs/server -- [--port N] [--http M].
// Each line on its standard input is an operator's command (see GameServer.Command).
using System;

namespace Server
{
	static class Program
	{
		static int Main(string[] args)
		{
			int port = 2222, http = 8888;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--port") port = int.Parse(args[i + 1]);
				else if (args[i] == "--http") http = int.Parse(args[i + 1]);
			}
			GameServer server = new GameServer(port, http);
			server.Start();
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
				if (line.Trim().Length > 0) server.Command(line);
			if (line == null) System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
			server.Stop();
			return 0;
		}
	}
}
