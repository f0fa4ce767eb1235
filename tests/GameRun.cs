// Test helper: plays the game as the host does, with its own saved game and, where asked, its own game server.
using System;
using System.Collections.Generic;
using Process = System.Diagnostics.Process;
using ProcessStartInfo = System.Diagnostics.ProcessStartInfo;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameRun : IDisposable
{
	public readonly Player Player;
	public readonly List<string> Log = new List<string>();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
	Process server;

	/// <summary>Starts the game at a scene with a new save; env sets more settings for this run.</summary>
	public GameRun(string scene = "Intro", bool withServer = false, params (string, string)[] env)
	{
		Environment.SetEnvironmentVariable("PREFS_FILE", prefs);
		foreach (var name in new[] { "GAME_SERVER", "OFFLINE", "ANDROID_ID", "PLAYER_ID", "INSTALLED_APPS", "LANGUAGE", "STUB_COUPONS", "STUB_BLACKLIST", "STUB_PVP_REWARD", "STUB_CPI_APPS" })
			Environment.SetEnvironmentVariable(name, null);
		foreach (var (name, value) in env) Environment.SetEnvironmentVariable(name, value);
		if (withServer) StartServer(env);
		Engine.Reset();
		UnityEngine.Random.InitState(1);
		Debug.Sink = Log.Add;
		Player = new Player();
		Player.Start(scene);
	}

	public string Run(string command) { return Player.Run(command); }

	/// <summary>Leaves this game and starts again with the same save, as a new launch does.</summary>
	public void Restart(string scene = "Intro")
	{
		Engine.Reset();
		Player.Start(scene);
	}

	/// <summary>Writes values into the save and starts the village again, as a player whose save holds them.</summary>
	public void Save(params (string key, int value)[] prefs)
	{
		foreach (var (key, value) in prefs) StatController.instance.SetPrefs(key, value);
		Restart("Village");
	}

	void StartServer((string, string)[] env)
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		var dir = new DirectoryInfo(AppContext.BaseDirectory);
		while (!Directory.Exists(Path.Combine(dir.FullName, "stubs"))) dir = dir.Parent;
		var dll = Path.Combine(dir.FullName, "stubs/GameServer/bin/Debug/net10.0/GameServer.dll");
		var info = new ProcessStartInfo("dotnet", "\"" + dll + "\" --port " + port) { RedirectStandardOutput = true, UseShellExecute = false };
		foreach (var (name, value) in env) info.Environment[name] = value;
		server = Process.Start(info);
		server.StandardOutput.ReadLine();
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
	}

	public void Dispose()
	{
		Debug.Sink = Console.WriteLine;
		if (server != null && !server.HasExited) server.Kill();
		File.Delete(prefs);
	}
}
