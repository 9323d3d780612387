// Stand-in of the game's server (Fantashooting): the program. Arguments: --port N (default 5080, 0 for any
// free port) and --patch <folder> (default: the folder "patch" beside the program). Prints its address, then
// serves until its standard input closes or Ctrl-C.
using System;
using System.IO;
using System.Threading;

public static class GameServerProgram
{
	public static int Main(string[] args)
	{
		int port = 5080;
		string patch = Path.Combine(AppContext.BaseDirectory, "patch");
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--port")
				port = int.Parse(args[i + 1]);
			else if (args[i] == "--patch")
				patch = args[i + 1];
			else
			{
				Console.Error.WriteLine("usage: GameServer [--port N] [--patch folder]");
				return 2;
			}
		}
		GameServer server = new GameServer(patch);
		port = server.Start(port);
		Console.WriteLine("Fantashooting stand-in server, patch folder " + Path.GetFullPath(patch) + ", at http://127.0.0.1:" + port + "/");
		ManualResetEventSlim done = new ManualResetEventSlim();
		Console.CancelKeyPress += (sender, e) => { e.Cancel = true; done.Set(); };
		new Thread(() => { while (Console.In.ReadLine() != null) { } done.Set(); }) { IsBackground = true }.Start();
		done.Wait();
		server.Stop();
		return 0;
	}
}
