// Stand-in for the Unity engine's built-in components: Renderer/Material, Camera, AudioSource,
// Animation, ParticleSystem, Collider, Rigidbody, GUIText and GUI. They keep the values set on them
// and show nothing (the blank placeholder for missing art); an animation state plays until it is
// stopped or another clip replaces it, since no clip has curves here, and a clip's events fire as it
// plays; an Animation plays its default clip on becoming active; an AudioSource plays on becoming
// active unless playOnAwake is off; both stop when their object becomes inactive.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Vector2 mainTextureOffset { get => offsets.GetValueOrDefault("_MainTex"); set => offsets["_MainTex"] = value; }
		public Vector2 mainTextureScale { get => scales.TryGetValue("_MainTex", out var v) ? v : new Vector2(1, 1); set => scales["_MainTex"] = value; }
		public void SetColor(string property, Color value) { if (property == "_Color") color = value; else colors[property] = value; }
		public void SetTexture(string property, Texture value) => textures[property] = value;
		public void SetTextureOffset(string property, Vector2 offset) => offsets[property] = offset;
		public void SetTextureScale(string property, Vector2 scale) => scales[property] = scale;
		internal Material Copy()
		{
			var m = new Material { name = name, color = color, mainTexture = mainTexture };
			foreach (var o in offsets) m.offsets[o.Key] = o.Value;
			foreach (var s in scales) m.scales[s.Key] = s.Value;
			foreach (var c in colors) m.colors[c.Key] = c.Value;
			foreach (var t in textures) m.textures[t.Key] = t.Value;
			return m;
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		Material[] mats = { new Material() };
		public Material material { get => mats[0]; set => mats[0] = value; }
		public Material[] materials { get => mats; set => mats = value; }
		internal override Component Shell()
		{
			var r = (Renderer)base.Shell();
			r.mats = mats.Select(m => m?.Copy()).ToArray();
			return r;
		}
	}

	/// <summary>Screen and world conversions are plain arithmetic: an orthographic camera maps the
	/// screen's height to twice orthographicSize, a perspective one projects through fieldOfView.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; }
		public float fieldOfView { get; set; } = 60f;

		/// <summary>The enabled camera of an active object tagged MainCamera.</summary>
		public static Camera main =>
			Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		float UnitsPerPixel(float depth) => orthographic
			? 2f * orthographicSize / Screen.height
			: 2f * depth * (float)Math.Tan(fieldOfView * Math.PI / 360.0) / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float u = UnitsPerPixel(p.z);
			Vector3 local = new Vector3((p.x - Screen.width / 2f) * u, (p.y - Screen.height / 2f) * u, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float u = UnitsPerPixel(local.z);
			return u == 0 ? new Vector3(Screen.width / 2f, Screen.height / 2f, local.z)
				: new Vector3(local.x / u + Screen.width / 2f, local.y / u + Screen.height / 2f, local.z);
		}

		/// <summary>A ray finds nothing here (no physics), so it carries nothing.</summary>
		public Ray ScreenPointToRay(Vector3 p) => new Ray();
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		/// <summary>Plays the clip when the object becomes active (as in the engine, on unless switched off).</summary>
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = clip != null;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend, Additive }
	public enum QueueMode { CompleteOthers, PlayNow }

	public class AnimationState
	{
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float weight { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public int layer { get; set; }
		public void AddMixingTransform(Transform mix) { }
	}

	/// <summary>A call that a clip makes at a set time of its play: the named method of the animated object's scripts.</summary>
	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
	}

	/// <summary>A clip: no curves here, only its events; its length (given as data here) is the
	/// cycle after which a looping clip sends them again.</summary>
	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
		public void AddEvent(AnimationEvent evt) => events.Add(evt);
	}

	/// <summary>A clip state exists for any name. No clip has length here: one that is queued starts
	/// at once, and IsPlaying holds from Play or CrossFade until Stop or another clip replaces it.
	/// A clip added with events runs its time while it plays and sends each event as its time passes,
	/// to the animated object's scripts, as SendMessage does.</summary>
	public class Animation : Behaviour
	{
		static readonly HashSet<Animation> running = new HashSet<Animation>();
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		string playing;
		float firedUpTo;

		static Animation() => Engine.FrameTick += Tick;

		/// <summary>The default clip (prefab data), played when the object becomes active.</summary>
		public AnimationClip clip { get; set; }
		/// <summary>For the host: the clip that plays on an active object, or null.</summary>
		public string Playing => enabled && gameObject.activeInHierarchy ? playing : null;

		public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;

		static void Tick()
		{
			foreach (var a in running.ToArray())
			{
				if (!a || a.playing == null || !a.clips.TryGetValue(a.playing, out var clip)) { running.Remove(a); continue; }
				if (!a.enabled || !a.gameObject.activeInHierarchy) continue;
				string name = a.playing;
				AnimationState state = a[name];
				// The events follow the play's progress, backward or forward.
				float from = a.firedUpTo;
				state.time += Time.deltaTime * state.speed;
				a.firedUpTo += Time.deltaTime * Math.Abs(state.speed);
				bool loops = clip.wrapMode == WrapMode.Loop && clip.length > 0;
				for (float start = loops ? Math.Max(0, (float)Math.Floor(from / clip.length) * clip.length) : 0; start <= a.firedUpTo; start += loops ? clip.length : float.PositiveInfinity)
					foreach (var evt in clip.events.Where(e => start + e.time > from && start + e.time <= a.firedUpTo).OrderBy(e => e.time).ToArray())
						if (a.playing == name) Engine.Send(new[] { a.gameObject }, evt.functionName, false, null);
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public bool Play(string name)
		{
			playing = name;
			this[name].time = 0;
			firedUpTo = -1e-4f;
			if (clips.ContainsKey(name)) running.Add(this);
			return true;
		}
		public bool Play() => playing != null && Play(playing);
		public void CrossFade(string name, float fadeLength) => Play(name);
		public void PlayQueued(string name) => Play(name);
		public void PlayQueued(string name, QueueMode mode) => Play(name);
		public bool IsPlaying(string name) => playing == name && enabled;
		public void Stop() => playing = null;
		public void Rewind(string name) => this[name].time = 0;
		public void Rewind() { foreach (var state in states.Values) state.time = 0; }

		internal override Component Shell()
		{
			var a = (Animation)base.Shell();
			a.clips = new Dictionary<string, AnimationClip>(clips);
			a.states = states.ToDictionary(s => s.Key, s => new AnimationState { speed = s.Value.speed, time = s.Value.time, weight = s.Value.weight, wrapMode = s.Value.wrapMode, blendMode = s.Value.blendMode, layer = s.Value.layer });
			return a;
		}
	}

	public class ParticleSystem : Component
	{
		public void Play(bool withChildren) { }
		public void Stop(bool withChildren) { }
		public void Pause(bool withChildren) { }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider { }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112,
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints { get; set; }
	}

	/// <summary>A contact that the host reports: the other object of the pair.</summary>
	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; }
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
	}

	public class GUIStyle { }
	public class GUISkin : Object { }

	public class GUIContent
	{
		internal readonly string text;
		public GUIContent(string text) { this.text = text; }
	}

	/// <summary>Copies to the system clipboard, which here is printed.</summary>
	public class TextEditor
	{
		public GUIContent content { get; set; }
		public void SelectAll() { }
		public void Copy() => Engine.Print($"[clipboard] {content?.text}");
	}

	/// <summary>The immediate-mode GUI (drawn in OnGUI): a text field gives back its text with what the
	/// host typed since the last frame; the text field drawn on screen has the keyboard.</summary>
	public static class GUI
	{
		static string typed = "";
		static bool drawn;
		internal static void BeginFrame() => drawn = false;
		/// <summary>For the host: typing into the text field on screen; false when none is drawn.</summary>
		public static bool Type(string text)
		{
			if (drawn) typed += text;
			return drawn;
		}
		public static string TextField(Rect position, string text)
		{
			drawn = true;
			text += typed;
			typed = "";
			return text;
		}
	}
}
