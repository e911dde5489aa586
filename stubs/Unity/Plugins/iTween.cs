// Replacement for the iTween tweening plug-in, written from the game's calls: tweens run over
// `time` after `delay`, frame by frame with linear easing, send `onupdate` each frame and then
// `oncomplete` to their targets, and can be stopped, paused and resumed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween
{
	/// <summary>Arguments by name: names in lower case, numbers as floats.</summary>
	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		// An odd trailing argument is dropped silently here, whereas iTween's Hash logs an error
		// and returns null when the count is odd.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			object v = args[i + 1];
			if (v is int || v is double || v is long) v = Convert.ToSingle(v);
			h[args[i].ToString().ToLowerInvariant()] = v;
		}
		return h;
	}

	sealed class Tween
	{
		public GameObject target;
		public string type;
		public Hashtable args;
		public float delay, duration, elapsed;
		public bool started, paused;
		public Action begin;
		public Func<float, object> apply;
	}

	static readonly List<Tween> tweens = new List<Tween>();
	static GameObject fade;
	static float fadeAmount;

	static iTween()
	{
		Engine.FrameTick += Tick;
		Engine.ResetRequested += () => { tweens.Clear(); fade = null; fadeAmount = 0; };
	}

	static float Number(Hashtable a, string key, float fallback) => a.Contains(key) ? Convert.ToSingle(a[key]) : fallback;
	static bool Flag(Hashtable a, string key) => a.Contains(key) && (bool)a[key];

	/// <summary>The x, y and z named in the arguments (or the whole vector under one name) over a start value.</summary>
	static Vector3 Named(Hashtable a, string whole, Vector3 start)
	{
		if (a[whole] is Vector3 v) return v;
		return new Vector3(Number(a, "x", start.x), Number(a, "y", start.y), Number(a, "z", start.z));
	}

	static void Add(GameObject target, string type, Hashtable args, Action begin, Func<float, object> apply, bool replaces = true)
	{
		if (!target) return;
		if (replaces) tweens.RemoveAll(t => t.target == target && t.type == type);
		tweens.Add(new Tween
		{
			target = target, type = type, args = args, begin = begin, apply = apply,
			delay = Number(args, "delay", 0f), duration = Number(args, "time", 1f),
		});
	}

	static void Tick()
	{
		foreach (var t in tweens.ToArray())
		{
			if (!tweens.Contains(t)) continue;
			if (!t.target) { tweens.Remove(t); continue; }
			if (t.paused || !t.target.activeInHierarchy) continue;
			float dt = Time.deltaTime;
			if (t.delay > 0) { t.delay -= dt; if (t.delay > 0) continue; dt = -t.delay; }
			if (!t.started) { t.started = true; t.begin?.Invoke(); }
			t.elapsed += dt;
			// Progress is the plain fraction of time elapsed, and easetype, looptype and speed are
			// ignored, unlike iTween, which eases with easeOutExpo by default and honours all
			// three.
			float p = t.duration <= 0 ? 1f : Math.Min(1f, t.elapsed / t.duration);
			object value = t.apply(p);
			if (t.args["onupdate"] is string update)
				Callback(t.args["onupdatetarget"] as GameObject ?? t.target, update, t.type == "value" ? value : null);
			if (p < 1f) continue;
			tweens.Remove(t);
			if (t.args["oncomplete"] is string complete)
				Callback(t.args["oncompletetarget"] as GameObject ?? t.target, complete, null);
		}
	}

	static void Callback(GameObject target, string method, object value) =>
		Engine.SendQuietly(target, method, value != null, value);

	static Vector3 Lerp(Vector3 a, Vector3 b, float p) => a + (b - a) * p;
	static float Turn(float from, float to) => ((to - from) % 360f + 540f) % 360f - 180f;

	public static void ValueTo(GameObject target, Hashtable args)
	{
		// from and to must already be floats, which Hash makes of ints and doubles; iTween's
		// ValueTo also takes vectors, colours and rects, and here those fail this cast.
		float from = (float)args["from"], to = (float)args["to"];
		Add(target, "value", args, null, p => from + (to - from) * p, replaces: false);
	}

	static Color LerpColor(Color a, Color b, float p) =>
		new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);

	static Vector3 GetPosition(Transform t, bool local) => local ? t.localPosition : t.position;
	static void SetPosition(Transform t, bool local, Vector3 v) { if (local) t.localPosition = v; else t.position = v; }

	public static void MoveTo(GameObject target, Hashtable args)
	{
		bool local = Flag(args, "islocal");
		Transform tr = target.transform;
		Vector3[] path = null;
		Add(target, "move", args, () =>
		{
			Vector3 start = GetPosition(tr, local);
			path = args["path"] is Vector3[] nodes ? new[] { start }.Concat(nodes).ToArray() : new[] { start, Named(args, "position", start) };
		}, p =>
		{
			SetPosition(tr, local, AlongPath(path, p));
			return null;
		});
	}

	static Vector3 AlongPath(Vector3[] path, float p)
	{
		float total = 0;
		for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
		float left = p * total;
		for (int i = 1; i < path.Length; i++)
		{
			float length = Vector3.Distance(path[i - 1], path[i]);
			// Path nodes are joined by straight segments at even speed, where iTween follows a
			// smooth curve through them.
			if (left <= length && length > 0) return Lerp(path[i - 1], path[i], left / length);
			left -= length;
		}
		return path[path.Length - 1];
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		bool local = Flag(args, "islocal");
		Transform tr = target.transform;
		Vector3 end = GetPosition(tr, local), start = Named(args, "position", end);
		SetPosition(tr, local, start);
		Add(target, "move", args, null, p => { SetPosition(tr, local, Lerp(start, end, p)); return null; });
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		Vector3 start = default, end = default;
		Add(target, "scale", args, () => { start = tr.localScale; end = Named(args, "scale", start); },
			p => { tr.localScale = Lerp(start, end, p); return null; });
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		Vector3 end = tr.localScale, start = Named(args, "scale", end);
		tr.localScale = start;
		Add(target, "scale", args, null, p => { tr.localScale = Lerp(start, end, p); return null; });
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		bool local = Flag(args, "islocal");
		Transform tr = target.transform;
		Vector3 start = default, turn = default;
		Add(target, "rotate", args, () =>
		{
			start = local ? tr.localEulerAngles : tr.eulerAngles;
			Vector3 end = Named(args, "rotation", start);
			turn = new Vector3(Turn(start.x, end.x), Turn(start.y, end.y), Turn(start.z, end.z));
		}, p =>
		{
			if (local) tr.localEulerAngles = start + turn * p; else tr.eulerAngles = start + turn * p;
			return null;
		});
	}

	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		Vector3 start = default, amount = default;
		Add(target, "rotate", args, () => { start = tr.localEulerAngles; amount = Named(args, "amount", Vector3.zero); },
			p => { tr.localEulerAngles = start + amount * p; return null; });
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		Vector3 origin = default, amount = Named(args, "amount", Vector3.zero);
		Add(target, "shake", args, () => origin = tr.position, p =>
		{
			float left = 1f - p;
			tr.position = p >= 1f ? origin : origin + new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z)) * left;
			return null;
		});
	}

	/// <summary>The colours of the object's renderers (and its children's) start from the values named and come back.</summary>
	public static void ColorFrom(GameObject target, Hashtable args)
	{
		var renderers = target.transform.SelfAndDescendants().Select(t => t.gameObject.GetComponent<Renderer>()).Where(r => r != null).ToArray();
		var ends = renderers.Select(r => r.material.color).ToArray();
		// Only the "a" argument is read, while iTween's ColorFrom also takes color, r, g and b.
		var starts = ends.Select(c => new Color(c.r, c.g, c.b, Number(args, "a", c.a))).ToArray();
		for (int i = 0; i < renderers.Length; i++) renderers[i].material.color = starts[i];
		Add(target, "color", args, null, p =>
		{
			for (int i = 0; i < renderers.Length; i++) renderers[i].material.color = LerpColor(starts[i], ends[i], p);
			return null;
		});
	}

	static void Audio(GameObject target, Hashtable args, bool from)
	{
		AudioSource source = target.audio;
		float startVolume = 0, startPitch = 0, endVolume = 0, endPitch = 0;
		void Capture()
		{
			startVolume = source.volume; startPitch = source.pitch;
			endVolume = Number(args, "volume", startVolume); endPitch = Number(args, "pitch", startPitch);
			if (!from) return;
			(startVolume, endVolume, startPitch, endPitch) = (endVolume, startVolume, endPitch, startPitch);
			source.volume = startVolume; source.pitch = startPitch;
		}
		if (from) Capture();
		Add(target, "audio", args, from ? null : Capture, p =>
		{
			source.volume = startVolume + (endVolume - startVolume) * p;
			source.pitch = startPitch + (endPitch - startPitch) * p;
			return null;
		});
	}

	public static void AudioTo(GameObject target, Hashtable args) => Audio(target, args, false);
	public static void AudioFrom(GameObject target, Hashtable args) => Audio(target, args, true);

	/// <summary>The screen fade: an object of its own whose amount (0 clear, 1 black) is tweened.</summary>
	public static void CameraFadeAdd()
	{
		// iTween's CameraFadeAdd returns an object with a texture over the screen; this one makes
		// a bare object and returns nothing, and the amount lives only in fadeAmount.
		if (!fade) fade = new GameObject("iTween Camera Fade");
	}

	static void Fade(Hashtable args, float from, float to)
	{
		CameraFadeAdd();
		fadeAmount = from;
		Add(fade, "camera", args, null, p => { fadeAmount = from + (to - from) * p; return null; });
	}

	public static void CameraFadeFrom(Hashtable args) => Fade(args, Number(args, "amount", 1f), 0f);
	public static void CameraFadeTo(Hashtable args) => Fade(args, fadeAmount, Number(args, "amount", 1f));

	public static void Stop(GameObject target) => tweens.RemoveAll(t => t.target == target);
	public static void Stop(string type) => tweens.RemoveAll(t => t.type == type);
	public static void Destructor() => tweens.Clear();
	public static void Pause() => tweens.ForEach(t => t.paused = true);
	public static void Pause(GameObject target) => tweens.ForEach(t => t.paused |= t.target == target);
	public static void Resume() => tweens.ForEach(t => t.paused = false);
	public static void Resume(GameObject target) => tweens.ForEach(t => t.paused &= t.target != target);
}

/// <summary>A named path of nodes for MoveTo's "path", laid out by the scene.</summary>
public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public Vector3[] nodes = new Vector3[0];

	public static Vector3[] GetPath(string requestedName) =>
		Engine.All.Select(o => o.GetComponent<iTweenPath>()).FirstOrDefault(p => p != null && p.pathName == requestedName)?.nodes;
}
