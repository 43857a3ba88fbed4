// Stand-in of the game's server: the command that starts it. The address comes from the first
// argument or the environment variable GAME_SERVER (default 127.0.0.1:18080); it listens on
// 127.0.0.1 at that port until stopped (Ctrl+C or a kill). `--assets DIR` serves DIR under /res/;
// `--past-tutorial` makes each new player one that has finished the tutorial.
using System;
using System.Threading;

namespace GameServer
{
	static class Program
	{
		static int Main(string[] args)
		{
			string address = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "127.0.0.1:18080";
			string assets = null;
			bool pastTutorial = false;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--assets" && i + 1 < args.Length) assets = args[++i];
				else if (args[i] == "--past-tutorial") pastTutorial = true;
				else address = args[i];
			}
			int port = int.Parse(address.Substring(address.LastIndexOf(':') + 1));
			var server = new Server();
			server.State.AssetDirectory = assets;
			server.State.PastTutorial = pastTutorial;
			server.Start(port);
			var quit = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
			quit.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
