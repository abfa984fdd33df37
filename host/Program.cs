// The host example's entry: points the game at the server stand-in, loads the Start scene, runs frames
// in real time and carries out the commands typed on standard input, one a line.
using System;
using System.Collections.Concurrent;
using System.Threading;

public static class Program
{
	public static int Main(string[] args)
	{
		string url = args.Length > 0 ? args[0]
			: Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:5080/Server1.aspx";
		GameHost host = new GameHost();
		host.Boot(url);
		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
		while (!host.Quit && !lines.IsCompleted)
		{
			if (!lines.TryTake(out string line)) { host.Run(GameHost.Step); continue; }
			Console.WriteLine("> " + line);
			try { Console.Write(host.Execute(line)); }
			catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
		}
		Console.WriteLine("host: the game has quit");
		return 0;
	}
}
