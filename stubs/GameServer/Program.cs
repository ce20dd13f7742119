// Stand-in for the game's event server: the program. Usage: GameServer [port] [samplePlayers]; env GAME_SERVER_PORT (default 8007), GAME_SERVER_SAMPLE_PLAYERS (default 0).
using System;
using System.Threading;

static class Program
{
	public static void Main(string[] args)
	{
		int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8007");
		int samples = int.Parse(args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("GAME_SERVER_SAMPLE_PLAYERS") ?? "0");
		GameServer server = new GameServer(port);
		server.AddSamplePlayers(server.events[0].eventId, samples);
		server.Start();
		Console.WriteLine("GameServer: calls on 127.0.0.1:" + server.Port + ", pictures on http://127.0.0.1:" + (server.Port + 1) + "/");
		Thread.Sleep(Timeout.Infinite);
	}
}
