// Stands in for the game's server: the console program that starts it (dotnet run --project stubs/GameServer -- PORT).
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
			Server server = new Server(port);
			server.Start();
			Console.WriteLine("GameServer: listening on " + server.Url + " (api/ and patches/ from " + server.PatchesFolder + "); Ctrl+C stops it");
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();
			server.Stop();
		}
	}
}
