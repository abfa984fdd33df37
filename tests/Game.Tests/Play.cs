// Test helper: the server stand-in and the host example in this process, joined as the README starts them.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	public readonly GameServer Server;
	public readonly GameHost Host = new GameHost { Speed = 15 };
	readonly string dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
	readonly bool ownServer;

	public Play(string device = "tester", GameServer server = null)
	{
		ownServer = server == null;
		Server = server ?? new GameServer(FreePort(), Path.Combine(dir, "server"));
		if (ownServer) Server.Start();
		Engine.Reset();
		Engine.DataPath = Path.Combine(dir, "prefs");
		Engine.DeviceId = device;
		GameManager.inited = false;
		SystemPopupManager.isShow = false;
		Host.Boot(Server.Url);
	}

	/// <summary>A server stand-in of its own, for plays that start again as the same player.</summary>
	public static GameServer NewServer()
	{
		GameServer server = new GameServer(FreePort(), Path.Combine(Path.GetTempPath(), "gameserver-" + Guid.NewGuid().ToString("N")));
		server.Start();
		return server;
	}

	static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	/// <summary>
	/// Start scene, the touch, Bridge, and the Game scene until its start-up has finished; then, as a
	/// player does, taps through the beginner guide that pauses the game.
	/// </summary>
	public void StartGame(bool closeGuide = true)
	{
		Host.Run(5);
		Do("tap StartManager.OnClick_Start");
		RunUntil(() => GameManager.inited, 60);
		Host.Run(1);
		if (closeGuide) CloseGuide();
	}

	public void CloseGuide()
	{
		for (int i = 0; i < 30 && GuideManager.Instance.IsShow(); i++) Do("tap GuideManager.OnClick_Guide");
	}

	public void RunUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += GameHost.Step) Host.Run(GameHost.Step);
		Assert.True(done(), "not reached within " + seconds + " s of game time");
	}

	public string Do(string command) => Host.Execute(command);

	public T Get<T>(int n = 0) where T : Component => (T)GameHost.Find(typeof(T).Name + "#" + n);

	public void Dispose()
	{
		Engine.Reset();
		if (ownServer) Server.Stop();
		try { Directory.Delete(dir, true); } catch (IOException) { }
	}
}
