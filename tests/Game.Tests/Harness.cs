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

	public static GameObject Find(string name) => Engine.FindAny(name);
	public static T Script<T>(string name) where T : Component => Engine.FindAny(name).GetComponent<T>();

	public void Dispose()
	{
		Engine.Out = TextWriter.Null;
		File.Delete(prefs);
	}
}
