// The host: plays the engine's part. It builds the scenes (Scenes/), runs the frame loop, takes
// the typed commands of a player (taps, fingers, keys, typing, contacts, waiting) and prints what
// the game shows. Tests drive it through the same Run calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class GameHost
{
	bool stopped;
	/// <summary>The pairs that touch; entered once the physics has made their contact (not while ignored).</summary>
	readonly List<(GameObject a, GameObject b, bool trigger, bool entered)> contacts = new List<(GameObject, GameObject, bool, bool)>();

	public GameHost(TextWriter output = null)
	{
		Engine.Out = output ?? Console.Out;
		Engine.Reset();
		Engine.SceneBuilder = Scenes.Build;
	}

	public bool Stopped => stopped || Engine.QuitRequested;

	public void Start(string scene)
	{
		Engine.LoadScene(scene);
		Frame();
	}

	/// <summary>One frame, with the contacts that stay delivered as the engine's physics would.</summary>
	public void Frame()
	{
		Engine.Frame();
		for (int i = 0; i < contacts.Count; i++)
		{
			var (a, b, trigger, entered) = contacts[i];
			// A contact ends quietly when either side leaves the physics (inactive, or its collider off).
			if (!Touchable(a) || !Touchable(b)) { contacts.RemoveAt(i--); continue; }
			// An ignored pair has no contact; once the ignore is lifted, the physics makes a new one.
			bool ignored = Ignored(a, b);
			if (!ignored) Deliver(a, b, trigger, Message(trigger, entered ? "Stay" : "Enter"));
			contacts[i] = (a, b, trigger, !ignored);
		}
	}

	/// <summary>A contact message to both objects, each told of the other.</summary>
	static void Deliver(GameObject a, GameObject b, bool trigger, string message)
	{
		Engine.Notify(a, message, trigger ? (object)b.collider : new Collision(b));
		Engine.Notify(b, message, trigger ? (object)a.collider : new Collision(a));
	}

	static bool Touchable(GameObject go) => go && go.activeInHierarchy && (go.GetComponent<Collider>()?.enabled ?? true);

	/// <summary>A pair that the game told the physics to ignore (Physics.IgnoreCollision).</summary>
	static bool Ignored(GameObject a, GameObject b) => Physics.Ignores(a.GetComponent<Collider>(), b.GetComponent<Collider>());

	public void Frames(float seconds)
	{
		int n = Math.Max(1, (int)Math.Round(seconds / Engine.FrameStep));
		for (int i = 0; i < n && !Stopped; i++) Frame();
	}

	/// <summary>Runs one typed command.</summary>
	public void Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string rest = line.Trim().Substring(words[0].Length).Trim();
		try { Command(words[0].ToLowerInvariant(), words.Skip(1).ToArray(), rest); }
		catch (Exception e) { Engine.Print($"[host] {e.Message}"); }
	}

	void Command(string verb, string[] args, string rest)
	{
		switch (verb)
		{
			case "tap":
				{
					GameObject target = Active(args[0]);
					Vector2? at = Position(args);
					FingerGestures.Down(target, at);
					Frame();
					FingerGestures.Up(target, at);
					FingerGestures.Tap(target);
					Frame();
					break;
				}
			case "down": FingerGestures.Down(Active(args[0]), Position(args)); Frame(); break;
			case "move": FingerGestures.Move(Active(args[0]), Position(args)); Frame(); break;
			case "up": FingerGestures.Up(Active(args[0]), Position(args)); Frame(); break;
			case "key": Input.Press(Key(rest)); Frame(); Input.Release(Key(rest)); Frame(); break;
			case "hold": Input.Press(Key(rest)); Frame(); break;
			case "release": Input.Release(Key(rest)); Frame(); break;
			case "type":
				if (!GUI.Type(rest)) Focused().Text += rest;
				Frame();
				break;
			case "enter": Focused().Commit(); Frame(); break;
			case "contact": Contact(Active(args[0]), Active(args[1]), true); Frame(); break;
			case "apart": Contact(Active(args[0]), Active(args[1]), false); Frame(); break;
			case "wait": Frames(float.Parse(rest, CultureInfo.InvariantCulture)); break;
			case "show": Show(rest); break;
			case "quit": stopped = true; break;
			default: Engine.Print($"[host] unknown command: {verb}"); break;
		}
	}

	static GameObject Active(string name) =>
		Named(name, true) ?? throw new ArgumentException($"no active object named {name}");

	/// <summary>NAME, or NAME@X,Y (or X,Y,Z): of the objects of that name, the one nearest that world position.</summary>
	static GameObject Named(string name, bool activeOnly)
	{
		string[] parts = name.Split('@', 2);
		if (parts.Length == 1) return activeOnly ? GameObject.Find(name) : Engine.FindAny(name);
		float[] at = parts[1].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
		float Distance(Vector3 p) => (p.x - at[0]) * (p.x - at[0]) + (p.y - at[1]) * (p.y - at[1]) + (at.Length > 2 ? (p.z - at[2]) * (p.z - at[2]) : 0);
		return Engine.All.Where(o => o.name == parts[0] && !Engine.IsPrefab(o) && (o.activeInHierarchy || !activeOnly))
			.OrderBy(o => Distance(o.transform.position)).FirstOrDefault();
	}

	/// <summary>An optional screen position after the name: NAME X Y.</summary>
	static Vector2? Position(string[] args) =>
		args.Length >= 3 ? new Vector2(float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture)) : null;

	static KeyCode Key(string name) => Enum.Parse<KeyCode>(name, true);

	static UITextField Focused() =>
		UIManager.instance.FocusObject as UITextField ?? throw new ArgumentException("no text field has the focus");

	/// <summary>A contact of two objects, delivered to both: triggers if either collider is one. The
	/// physics makes none where either side is out of it (its collider off).</summary>
	void Contact(GameObject a, GameObject b, bool begins)
	{
		if (!begins) contacts.RemoveAll(c => (c.a == a && c.b == b) || (c.a == b && c.b == a));
		if (!Touchable(a) || !Touchable(b)) return;
		bool trigger = (a.GetComponent<Collider>()?.isTrigger ?? false) || (b.GetComponent<Collider>()?.isTrigger ?? false);
		bool ignored = Ignored(a, b);
		if (begins) contacts.Add((a, b, trigger, !ignored));
		if (!ignored) Deliver(a, b, trigger, Message(trigger, begins ? "Enter" : "Exit"));
	}

	/// <summary>The contact callback of a phase (Enter, Stay, Exit): OnTrigger... or OnCollision...</summary>
	static string Message(bool trigger, string phase) => (trigger ? "OnTrigger" : "OnCollision") + phase;

	/// <summary>What the screen shows of an object: where it is, how it is turned and scaled, whether it
	/// is active, and its text, colour, texture offset, collider, sound and animation where it has them.</summary>
	static void Show(string name)
	{
		GameObject go = Named(name, false);
		if (!go) { Engine.Print($"[show] {name}: none"); return; }
		string text = go.GetComponent<SpriteText>() is SpriteText s ? $", text \"{s.Text}\"" : "";
		if (go.GetComponent<GUIText>() is GUIText g) text += $", text \"{g.text}\"";
		if (go.GetComponent<Renderer>() is Renderer r)
		{
			Vector2 o = r.material.mainTextureOffset;
			text += $", colour {r.material.color}" + (o.x != 0 || o.y != 0 ? $", texture offset {V(o)}" : "");
		}
		if (go.GetComponent<Collider>() is Collider c) text += $", collider {(c.enabled ? "on" : "off")}";
		string audio = go.GetComponent<AudioSource>() is AudioSource a ? $", audio {(a.isPlaying ? "playing " + a.clip.name : "stopped")} at volume {a.volume}" : "";
		if (go.GetComponent<Animation>() is Animation m) audio += m.Playing is string clip ? $", animation playing {clip} at speed {m[clip].speed}" : ", animation stopped";
		Transform t = go.transform;
		Engine.Print($"[show] {name}: position {V(t.position)}, rotation {V(t.eulerAngles)}, scale {V(t.localScale)}, {(go.activeInHierarchy ? "active" : "inactive")}{text}{audio}");
	}

	static string V(Vector3 v) => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", v.x, v.y, v.z);
	static string V(Vector2 v) => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###})", v.x, v.y);
}
