// Plain stand-in of the game server, with no game rules of its own: a console program that serves
// the client's requests on 127.0.0.1 (see StandInServer). The real server is not part of the project.
//
//   dotnet run --project stubs/GameServer [port]
//   GAME_SERVER_PORT  port to listen on (the argument wins; default SharedSettings.PhotonServerPort)
//   GAME_SERVER_DATA  file that keeps the registered users (default GameServerData.bin beside the program)
using System;
using System.IO;
using System.Threading;
using SharedLib;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			ProtobufSerializer.SetTypeModel(new ProtobufTypeModel());

			var port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			var dataPath = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
			if (string.IsNullOrEmpty(dataPath))
			{
				dataPath = Path.Combine(AppContext.BaseDirectory, "GameServerData.bin");
			}

			var server = new StandInServer(string.IsNullOrEmpty(port) ? SharedSettings.PhotonServerPort : int.Parse(port), dataPath);
			server.Start();
			Console.WriteLine("Game server stand-in listening on 127.0.0.1:{0}, data file {1}", server.Port, dataPath);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
