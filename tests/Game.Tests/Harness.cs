// Drives the host as a player would, with its own PlayerPrefs file and its printed lines kept.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.Combine(Path.GetTempPath(), $"prefs-{Guid.NewGuid():N}.txt");
	public GameHost Host { get; }

	/// <summary>A new game: empty PlayerPrefs, set from the given pairs before it starts.</summary>
	public Play(params (string key, object value)[] prefsBefore)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		Host = new GameHost(output);
		foreach (var (key, value) in prefsBefore)
			if (value is int i) PlayerPrefs.SetInt(key, i);
			else if (value is float f) PlayerPrefs.SetFloat(key, f);
			else PlayerPrefs.SetString(key, (string)value);
	}

	public Play Start(string scene) { Host.Start(scene); return this; }

	public Play Do(params string[] commands)
	{
		foreach (string c in commands) Host.Run(c);
		return this;
	}

	public string Output => output.ToString();
	public string[] Lines => Output.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
	public void Clear() => output.GetStringBuilder().Clear();

	/// <summary>The printed lines that tell of a fault in the game's code.</summary>
	public string[] Faults => Lines.Where(l => l.Contains("Exception") || l.StartsWith("Failed to call") || l.Contains("has no receiver")).ToArray();

	/// <summary>Starts a level from the level select as a player would: its layout is stored under
	/// its key (b01lNN) and the level unlocked; the level's first 1.5 s pass.</summary>
	public Play Level(string key, string layout)
	{
		PlayerPrefs.SetString(key, layout);
		int number = int.Parse(key.Substring(4));
		if (PlayerPrefs.GetInt("highestLevel", 1) < number) PlayerPrefs.SetInt("highestLevel", number);
		return Start("loader").Do("wait 0.2", $"tap level{number:00}", "wait 1.5");
	}

	public static GameObject Find(string name) => Engine.FindAny(name);
	public static bool Shown(string path) => Find(path).activeInHierarchy;
	public static T Script<T>(string name) where T : Component => Engine.FindAny(name).GetComponent<T>();

	public void Dispose()
	{
		Engine.Out = TextWriter.Null;
		File.Delete(prefs);
	}
}

/// <summary>A level layout in the game's format: 23 x 9 cells of five values, x outer, y inner.</summary>
public static class Layout
{
	public static string Of(params (int x, int y, int[] cell)[] cells)
	{
		var grid = new int[23, 9][];
		foreach (var (x, y, cell) in cells) grid[x, y] = cell;
		var text = new System.Text.StringBuilder();
		for (int x = 0; x < 23; x++)
			for (int y = 0; y < 9; y++)
				foreach (int v in grid[x, y] ?? new int[5]) text.Append(v).Append(',');
		return text.ToString();
	}

	/// <summary>A floor from column x0 to x1 on row y.</summary>
	public static (int, int, int[])[] Floor(int y, int x0, int x1) =>
		Enumerable.Range(x0, x1 - x0 + 1).Select(x => (x, y, new[] { 1, 0, 0, 0, 0 })).ToArray();

	public static (int, int, int[]) Cell(int x, int y, params int[] values) => (x, y, values.Concat(new int[5]).Take(5).ToArray());
}

/// <summary>The game-server stand-in in-process, serving an ad schedule; the settings are put back after.</summary>
sealed class Served : IDisposable
{
	readonly GameServer server = GameServer.Start(0, TextWriter.Null);
	readonly string gameServer = Environment.GetEnvironmentVariable("GAME_SERVER");
	readonly string schedule = Environment.GetEnvironmentVariable("ADS_SCHEDULE");
	public GameServer Server => server;

	public Served(string adsSchedule)
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
		Environment.SetEnvironmentVariable("ADS_SCHEDULE", adsSchedule);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", gameServer);
		Environment.SetEnvironmentVariable("ADS_SCHEDULE", schedule);
		server.Dispose();
	}
}
