// Stand-in for the Unity engine's services: Time, Input, Screen, Application, PlayerPrefs (one plain
// text file), Resources (from the game's src/Resources), Debug, Physics (no simulation), and WWW
// (real HTTP, sent to the GAME_SERVER setting).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		internal static float fixedDeltaTime => Engine.FrameStep;
		internal static int frameCount { get; private set; }

		internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1f; frameCount = 0; }

		internal static void BeginFrame(float step)
		{
			if (frameCount > 0) time += step * timeScale;
			deltaTime = step * timeScale;
			frameCount++;
		}
	}

	public enum KeyCode
	{
		None, Escape, Return, Space, UpArrow, DownArrow, LeftArrow, RightArrow,
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
		JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15,
	}

	/// <summary>The keys the host presses; the arrow keys make the Horizontal and Vertical axes.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<(KeyCode key, bool pressed)> queued = new List<(KeyCode, bool)>();

		/// <summary>For the host: the key goes down (or up) at the start of the next frame.</summary>
		public static void Press(KeyCode key) => queued.Add((key, true));
		public static void Release(KeyCode key) => queued.Add((key, false));

		internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); queued.Clear(); }

		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			foreach (var (key, pressed) in queued)
				if (pressed && held.Add(key)) down.Add(key);
				else if (!pressed && held.Remove(key)) up.Add(key);
			queued.Clear();
		}

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		/// <summary>
		/// Unity smooths its axes over several frames and throws for an axis name it does not know;
		/// here an arrow key moves the axis straight to 1 or -1, both arrows held give 0, and any
		/// other name gives 0.
		/// </summary>
		public static float GetAxis(string axis) => axis switch
		{
			"Horizontal" => (GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) ? 1f : 0f),
			"Vertical" => (GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) ? 1f : 0f),
			_ => 0f,
		};
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size whatever the window, unlike Unity, which reports the real screen or window
		/// size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static AsyncOperation LoadLevelAsync(string name) => Engine.RequestLoad(name);
		/// <summary>
		/// Only prints and sets Engine.QuitRequested, whereas Unity closes the application.
		/// </summary>
		public static void Quit() { Engine.Print("[quit]"); Engine.QuitRequested = true; }
		/// <summary>
		/// Only prints the address, whereas Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Engine.Print($"[url] {url}");
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");
		public static void LogError(object message) => Engine.Print($"Error: {message}");
	}

	/// <summary>Kept in one plain text file named by the setting PLAYERPREFS (key, type and value a line).</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, (char type, string value)> values = new Dictionary<string, (char, string)>();
		static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS") is string p && p != "" ? p : "playerprefs.txt";

		static PlayerPrefs() => Load();

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length == 3 && parts[1].Length == 1) values[Unescape(parts[0])] = (parts[1][0], Unescape(parts[2]));
			}
		}

		static void Save() =>
			File.WriteAllLines(FilePath, values.Select(v => $"{Escape(v.Key)}\t{v.Value.type}\t{Escape(v.Value.value)}"));

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
				if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
				else b.Append(s[i]);
			return b.ToString();
		}

		static void Set(string key, char type, string value)
		{
			values[key] = (type, value);
			// Every set rewrites the whole file at once, whereas Unity holds changes in memory
			// until PlayerPrefs.Save or a normal quit.
			Save();
		}

		static string Get(string key, char type) => values.TryGetValue(key, out var v) && v.type == type ? v.value : null;

		public static void SetInt(string key, int value) => Set(key, 'i', value.ToString());
		public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, 's', value ?? "");
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Get(key, 'i') is string s ? int.Parse(s) : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) =>
			Get(key, 'f') is string s ? float.Parse(s, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Get(key, 's') ?? defaultValue;
		public static bool HasKey(string key) => values.ContainsKey(key);
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>Reads the game's src/Resources (copied beside the build): text as TextAsset, sound as a blank AudioClip.</summary>
	public static class Resources
	{
		static readonly string[] sounds = { ".wav", ".mp3", ".ogg" };
		internal static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

		internal static string FindFile(string path)
		{
			string full = Path.Combine(Folder, path);
			if (File.Exists(full)) return full;
			string dir = Path.GetDirectoryName(full);
			return Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
		}

		public static Object Load(string path)
		{
			string file = FindFile(path);
			if (file == null) return null;
			string name = Path.GetFileNameWithoutExtension(file);
			if (sounds.Contains(Path.GetExtension(file).ToLowerInvariant())) return new AudioClip { name = name };
			return new TextAsset { name = name, text = File.ReadAllText(file) };
		}
	}

	public struct Ray { }

	public struct RaycastHit
	{
		public Collider collider => null;
	}

	/// <summary>No physics is simulated: a ray finds nothing; contacts come from the host, which
	/// delivers none between a pair that the game told to ignore each other.</summary>
	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default; return false; }
		public static void IgnoreCollision(Collider a, Collider b) => IgnoreCollision(a, b, true);
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
			else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
		}
		/// <summary>For the host: whether the pair is ignored.</summary>
		public static bool Ignores(Collider a, Collider b) => ignored.Contains((a, b));
		internal static void Reset() => ignored.Clear();
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value ?? ""));
		public void AddField(string name, int value) => AddField(name, value.ToString());
	}

	/// <summary>A real HTTP request. The address keeps its path and query; its scheme and host are
	/// replaced by the setting GAME_SERVER, so that it reaches the game-server stand-in here.</summary>
	public class WWW : IDisposable
	{
		/// <summary>
		/// A five-second timeout, which Unity's WWW does not impose; a slower answer ends with the
		/// exception's message in error.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		static readonly List<Task> pending = new List<Task>();
		readonly Task request;
		volatile bool done;
		public string text { get; private set; } = "";
		public string error { get; private set; }
		public bool isDone => done;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			string target = Redirect(url);
			request = Task.Run(async () =>
			{
				try
				{
					using var response = form == null ? await client.GetAsync(target) : await client.PostAsync(target, new FormUrlEncodedContent(form.fields));
					text = await response.Content.ReadAsStringAsync();
					if (!response.IsSuccessStatusCode) error = $"{(int)response.StatusCode} {response.ReasonPhrase}";
				}
				catch (Exception e) { error = e.Message; }
				done = true;
			});
			lock (pending) pending.Add(request);
		}

		internal static string Redirect(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (string.IsNullOrEmpty(server)) server = "http://127.0.0.1:8080";
			var u = new Uri(url);
			return server.TrimEnd('/') + u.PathAndQuery;
		}

		/// <summary>The network here answers within a frame: the frame waits for requests in flight.</summary>
		internal static void AwaitPending()
		{
			Task[] waiting;
			lock (pending) { waiting = pending.ToArray(); pending.Clear(); }
			if (waiting.Length > 0) Task.WaitAll(waiting, TimeSpan.FromSeconds(10));
		}

		/// <summary>
		/// Does nothing, so the request keeps running, while Unity's WWW stops and frees its
		/// request on Dispose.
		/// </summary>
		public void Dispose() { }
	}
}
