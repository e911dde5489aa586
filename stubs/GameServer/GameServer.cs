// Stand-in for the game's online server, not a rebuild of it. It answers the paths the game posts
// to (matched by file name) in the format their callers in src/ parse: a bare integer, 1 for
// success. Accounts, levels and statistics are kept in memory only; the access check
// (stblogin.php, editorlogin.php) always refuses; the ad schedule comes from the setting
// ADS_SCHEDULE. One line per request is printed.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public class GameServer : IDisposable
{
	public const string DefaultAdsSchedule = "1|admob|10|10";

	/// <summary>An uploaded level: who sent it and its tile data as the editor posts it.</summary>
	public class Level
	{
		public string User { get; }
		public string Data { get; }
		public Level(string user, string data) { User = user; Data = data; }
	}

	/// <summary>One statistics post: the file it went to (levelUpdate.php or levelUpdate2.php) and its fields.</summary>
	public class Statistic
	{
		public string Page { get; }
		public IReadOnlyDictionary<string, string> Fields { get; }
		public Statistic(string page, IReadOnlyDictionary<string, string> fields) { Page = page; Fields = fields; }
	}

	readonly HttpListener listener = new HttpListener();
	readonly TextWriter output;
	readonly object gate = new object();
	readonly Dictionary<string, string> accounts = new Dictionary<string, string>();
	readonly Dictionary<string, Level> levels = new Dictionary<string, Level>();
	readonly List<Statistic> statistics = new List<Statistic>();

	public string Url { get; }

	GameServer(int port, TextWriter output)
	{
		this.output = output ?? Console.Out;
		Url = $"http://127.0.0.1:{port}";
		listener.Prefixes.Add(Url + "/");
		listener.Start();
		Task.Run(Serve);
	}

	/// <summary>Starts serving on 127.0.0.1:port; port 0 picks a free port.</summary>
	public static GameServer Start(int port, TextWriter output = null)
	{
		for (int attempt = 0; ; attempt++)
		{
			try { return new GameServer(port != 0 ? port : FreePort(), output); }
			catch (HttpListenerException) when (port == 0 && attempt < 10) { }
		}
	}

	static int FreePort()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	public void Dispose()
	{
		lock (gate) if (listener.IsListening) listener.Close();
	}

	/// <summary>Registered accounts: user name to e-mail.</summary>
	public IReadOnlyDictionary<string, string> Accounts { get { lock (gate) return new Dictionary<string, string>(accounts); } }
	/// <summary>Uploaded levels by level name.</summary>
	public IReadOnlyDictionary<string, Level> Levels { get { lock (gate) return new Dictionary<string, Level>(levels); } }
	/// <summary>Statistics posts in the order they arrived.</summary>
	public IReadOnlyList<Statistic> Statistics { get { lock (gate) return statistics.ToArray(); } }

	async Task Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; } // stopped
			_ = Task.Run(() => Handle(context));
		}
	}

	void Handle(HttpListenerContext context)
	{
		var request = context.Request;
		var response = context.Response;
		try
		{
			string path = request.Url.AbsolutePath;
			string body;
			using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
			NameValueCollection form = HttpUtility.ParseQueryString(body);
			string answer = Answer(path.Substring(path.LastIndexOf('/') + 1), form);
			output.WriteLine($"game server: {request.HttpMethod} {path} -> {answer ?? "404 not found"}");
			response.StatusCode = answer == null ? 404 : 200;
			response.ContentType = "text/plain; charset=utf-8";
			byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "");
			response.OutputStream.Write(bytes, 0, bytes.Length);
		}
		catch (Exception e) { output.WriteLine($"game server: {request.Url.AbsolutePath} failed: {e.Message}"); }
		finally { try { response.Close(); } catch (Exception) { } }
	}

	/// <summary>The reply for one request to the named file, or null for a file the game does not use.</summary>
	string Answer(string page, NameValueCollection form)
	{
		string Field(string name) => form[name] ?? "";
		lock (gate)
		{
			switch (page)
			{
			case "newUser.php":
				// newUser.cs: 1 registers; anything else is shown as a taken name.
				if (Field("user") == "" || accounts.ContainsKey(Field("user"))) return "0";
				accounts[Field("user")] = Field("email");
				return "1";
			case "userLogin.php":
				// userLogin.cs: the e-mail is posted as "passw"; 1 logs in.
				return accounts.TryGetValue(Field("username"), out string email) && email == Field("passw") ? "1" : "0";
			case "uploadLevel.php":
				// uploadLevel.cs: 1 accepts; anything else is shown as a taken level name.
				if (Field("levelName") == "" || levels.ContainsKey(Field("levelName"))) return "0";
				levels[Field("levelName")] = new Level(Field("user"), Field("levelData"));
				return "1";
			case "levelUpdate.php":
			case "levelUpdate2.php":
				// updateDatabase.cs: the level's results; 1 means recorded.
				statistics.Add(new Statistic(page, form.AllKeys.Where(k => k != null).ToDictionary(k => k, k => form[k])));
				return "1";
			case "stblogin.php":
			case "editorlogin.php":
				// password.cs: the access check. It stays in force here: every password is refused.
				return "0";
			case "updateStbAndroidAds.php":
				// ads.cs UpdateAds: "COUNT|network|banner|interstitial|...".
				string schedule = Environment.GetEnvironmentVariable("ADS_SCHEDULE");
				return string.IsNullOrEmpty(schedule) ? DefaultAdsSchedule : schedule;
			default:
				return null;
			}
		}
	}
}
