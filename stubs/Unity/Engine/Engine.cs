// Stand-in for the Unity engine's runtime: the object registry, the lifecycle callbacks (Awake,
// OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), messages, coroutines,
// Instantiate, deferred Destroy and scene loading. The host drives it frame by frame and
// builds each scene; everything the engine prints goes to Engine.Out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Where every printed line goes (logs, scene loads, Quit, OpenURL, text on screen).</summary>
		public static TextWriter Out = Console.Out;
		/// <summary>Builds the named scene's objects; false when the host has no such scene.</summary>
		public static Func<string, bool> SceneBuilder;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;
		/// <summary>Called once a frame after Update, for the tweens and the plug-ins that run by frame.</summary>
		internal static event Action FrameTick;

		/// <summary>
		/// Every Frame call advances time by this fixed step, unlike Unity, where a frame's
		/// deltaTime follows real elapsed time.
		/// </summary>
		public const float FrameStep = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroys = new List<Object>();
		static (string name, AsyncOperation op, int frame)? pendingLoad;
		static int building;
		static float fixedTime;

		public static void Print(string line) => Out.WriteLine(line);

		/// <summary>Forgets every object and all running state, as a new start of the game.</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToArray()) go.destroyed = true;
			objects.Clear(); coroutines.Clear(); destroys.Clear();
			pendingLoad = null; building = 0; fixedTime = 0; QuitRequested = false;
			Time.Reset(); Input.Reset(); Physics.Reset(); PlayerPrefs.Load();
			ResetRequested?.Invoke();
		}
		internal static event Action ResetRequested;

		// ---- objects ----

		internal static void Register(GameObject go) => objects.Add(go);

		internal static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				string[] parts = name.TrimStart('/').Split('/', 2);
				GameObject root = objects.FirstOrDefault(o => !o.destroyed && o.transform.parent == null && o.name == parts[0] && o.activeInHierarchy);
				Transform t = root ? root.transform.Find(parts[1]) : null;
				return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
			}
			return objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);
		}

		/// <summary>For the host: makes the object a prefab, an asset kept across scene loads whose copies are in the scene.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.asset = true;
			go.keptOnLoad = true;
			return go;
		}

		public static bool IsPrefab(GameObject go) => go.transform.root.gameObject.asset;

		/// <summary>The first object of that name (or path of names split by '/'), active or not (for the host).</summary>
		public static GameObject FindAny(string name)
		{
			string[] parts = name.Split('/', 2);
			GameObject go = objects.Where(o => !o.destroyed && !o.asset && o.name == parts[0]).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
			return parts.Length == 1 || !go ? go : go.transform.Find(parts[1])?.gameObject;
		}
		public static IEnumerable<GameObject> All => objects.Where(o => !o.destroyed).ToArray();
		public static IEnumerable<Component> ComponentsOf(GameObject go) => go.components.Where(c => !c.destroyed).ToArray();

		/// <summary>Scene building: callbacks wait until the whole scene stands, as when the engine loads one.</summary>
		public static void BeginBuild() => building++;
		public static void EndBuild()
		{
			if (--building > 0) return;
			foreach (var go in objects.ToArray())
				if (go.activeInHierarchy) Activate(go);
		}

		/// <summary>An object that becomes active: its scripts wake, its AudioSource plays if set to play on
		/// awake, and its Animation plays its default clip (the engine's Play Automatically).</summary>
		static void Activate(GameObject go)
		{
			Wake(go);
			foreach (var a in go.components.OfType<AudioSource>().ToArray())
				if (a.playOnAwake && a.enabled && go.activeInHierarchy) a.Play();
			foreach (var a in go.components.OfType<Animation>().ToArray())
				if (a.clip != null && a.enabled && go.activeInHierarchy) a.Play(a.clip.name);
		}

		static void Wake(GameObject go)
		{
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (!go.activeInHierarchy || mb.destroyed) return;
				if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
				if (mb.isEnabled && !mb.onEnableCalled) { mb.onEnableCalled = true; Call(mb, "OnEnable"); }
			}
		}

		/// <summary>An object that becomes inactive: its scripts are disabled, its coroutines end, and its sound and animation stop.</summary>
		static void Sleep(GameObject go)
		{
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
				if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
			coroutines.RemoveAll(c => c.owner.gameObject == go);
			foreach (var a in go.components.OfType<AudioSource>().ToArray()) a.Stop();
			foreach (var a in go.components.OfType<Animation>().ToArray()) a.Stop();
		}

		internal static void ComponentAdded(Component c)
		{
			if (building == 0 && c is MonoBehaviour && c.gameObject.activeInHierarchy) Wake(c.gameObject);
		}

		internal static List<(GameObject go, bool wasActive)> ActiveStates(GameObject go) =>
			go == null ? new List<(GameObject, bool)>() : go.transform.SelfAndDescendants().Select(t => (t.gameObject, t.gameObject.activeInHierarchy)).ToList();

		internal static void ActivationChanged(List<(GameObject go, bool wasActive)> before)
		{
			if (building > 0) return;
			foreach (var (go, wasActive) in before)
			{
				bool now = go.activeInHierarchy;
				if (now && !wasActive) Activate(go);
				else if (!now && wasActive) Sleep(go);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || building > 0 || !mb.gameObject.activeInHierarchy) return;
			if (mb.isEnabled) Wake(mb.gameObject);
			else if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
		}

		// ---- destroying ----

		internal static void Destroy(Object o)
		{
			if (!o) return;
			o.destroyPending = true;
			destroys.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform t in go.transform.SelfAndDescendants().Reverse())
				{
					GameObject g = t.gameObject;
					if (g.activeInHierarchy) Sleep(g);
					foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
						if (mb.awoken) Call(mb, "OnDestroy");
					foreach (var c in g.components) c.destroyed = true;
					g.destroyed = true;
					objects.Remove(g);
				}
				go.transform.parent?.children.Remove(go.transform);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.onEnableCalled) Call(mb, "OnDisable");
					if (mb.awoken) Call(mb, "OnDestroy");
					coroutines.RemoveAll(r => r.owner == mb);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (!source) throw new ArgumentException("The object to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			building++;
			GameObject CopyObject(GameObject from, Transform parent)
			{
				var to = new GameObject(from.name) { activeSelf = from.activeSelf, tag = from.tag };
				map[from] = to;
				map[from.transform] = to.transform;
				to.transform.CopyLocalFrom(from.transform);
				if (parent != null) { to.transform.parentTransform = parent; parent.children.Add(to.transform); }
				foreach (Transform child in from.transform.children.ToArray()) CopyObject(child.gameObject, to.transform);
				return to;
			}
			GameObject copy = CopyObject(source, null);
			copy.name = source.name + "(Clone)";
			var pairs = new List<(Component from, Component to)>();
			foreach (var pair in map.ToArray())
				if (pair.Key is GameObject from)
					foreach (var c in from.components.Where(c => !(c is Transform) && !c.destroyed))
					{
						Component shell = c.Shell();
						((GameObject)pair.Value).Attach(shell);
						map[c] = shell;
						pairs.Add((c, shell));
					}
			object Remap(object value)
			{
				if (value is Object o && map.TryGetValue(o, out object mapped)) return mapped;
				if (value is Array a && !(a.GetType().GetElementType().IsPrimitive))
				{
					var b = (Array)a.Clone();
					for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i)), i);
					return b;
				}
				return value is Array primitive ? primitive.Clone() : value;
			}
			foreach (var (from, to) in pairs) to.CopyFields(from, Remap);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			building--;
			// While a scene is being built, a clone's Awake and OnEnable wait until EndBuild,
			// unlike Unity, which calls Awake on an instantiated active object before Instantiate
			// returns.
			if (building == 0)
				foreach (Transform t in copy.transform.SelfAndDescendants())
					if (t.gameObject.activeInHierarchy) Activate(t.gameObject);
			return (Object)map[original];
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			// Private fields marked [SerializeField] are not listed here, though Unity serializes
			// them.
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && Serializable(f.FieldType))
						yield return f;
		}

		static bool Serializable(Type t) =>
			!(typeof(Delegate).IsAssignableFrom(t) || typeof(IDictionary).IsAssignableFrom(t) || t == typeof(Hashtable) || t == typeof(object));

		// ---- messages ----

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>Every method of that name, the most derived first, public or not.</summary>
		internal static MethodInfo[] Methods(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out var found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters
						&& !list.Any(l => l.GetBaseDefinition() == m.GetBaseDefinition() || SameSignature(l, m)))
						list.Add(m);
			return methodCache[(type, name)] = list.ToArray();
		}

		static bool SameSignature(MethodInfo a, MethodInfo b) =>
			a.GetParameters().Select(p => p.ParameterType).SequenceEqual(b.GetParameters().Select(p => p.ParameterType));

		static bool Accepts(MethodInfo m, bool hasValue, object value)
		{
			var ps = m.GetParameters();
			if (ps.Length == 0) return true;
			if (!hasValue) return false;
			return value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value);
		}

		/// <summary>SendMessage and its kin: every component of every active target that has the method.</summary>
		internal static void SendQuietly(GameObject target, string method, bool hasValue, object value) =>
			Send(new[] { target }, method, hasValue, value, false);

		internal static void Send(IEnumerable<GameObject> targets, string method, bool hasValue, object value, bool requireReceiver = true)
		{
			bool anyActive = false, received = false;
			foreach (var go in targets.ToArray())
			{
				if (!go || !go.activeInHierarchy) continue;
				anyActive = true;
				foreach (var c in go.components.OfType<MonoBehaviour>().ToArray())
				{
					if (c.destroyed) continue;
					var candidates = Methods(c.GetType(), method);
					if (candidates.Length == 0) continue;
					received = true;
					var m = candidates.OrderBy(x => x.GetParameters().Length == 1 ? 0 : 1).FirstOrDefault(x => Accepts(x, hasValue, value));
					if (m == null)
					{
						Print($"Failed to call function {method} of class {c.GetType().Name}: it does not take {(hasValue ? value?.GetType().Name ?? "null" : "no value")}");
						continue;
					}
					object result = Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
					if (result is IEnumerator routine) StartCoroutine(c, routine);
				}
			}
			if (anyActive && !received && requireReceiver) Print($"SendMessage {method} has no receiver!");
		}

		static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); return null; }
		}

		internal static void Report(Exception e)
		{
			var frame = new System.Diagnostics.StackTrace(e, true).GetFrames()?.FirstOrDefault(f => f.GetFileLineNumber() > 0);
			Print($"{e.GetType().Name}: {e.Message}" + (frame != null ? $" at {frame.GetMethod()?.DeclaringType?.Name}.{frame.GetMethod()?.Name} ({Path.GetFileName(frame.GetFileName())}:{frame.GetFileLineNumber()})" : ""));
		}

		/// <summary>A lifecycle callback with no parameter, if the script has one.</summary>
		static object Call(MonoBehaviour mb, string name)
		{
			var m = Methods(mb.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
			return m == null ? null : Invoke(mb, m, null);
		}

		/// <summary>Contact callbacks (OnTriggerEnter and the like) with their one argument.</summary>
		public static void Notify(GameObject go, string name, object argument)
		{
			if (!go || !go.activeInHierarchy) return;
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				var m = Methods(mb.GetType(), name).FirstOrDefault(x => Accepts(x, true, argument));
				// Disabled scripts get no contact callback here, unlike Unity, which sends trigger
				// and collision messages to disabled MonoBehaviours too.
				if (m == null || !mb.enabled) continue;
				if (Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { argument }) is IEnumerator routine) StartCoroutine(mb, routine);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Print($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (true)
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { Finish(c); return; }
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Report(e); Finish(c); return; }
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested) { c.stack.Push(nested); continue; }
				if (current is Coroutine other && (other == null || other.done)) continue;
				c.waitFor = current;
				c.yieldFrame = Time.frameCount;
				c.resumeAt = current is WaitForSeconds w ? Time.time + w.seconds : 0f;
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
		}

		enum Phase { Fixed, Update }

		static void ResumeCoroutines(Phase phase)
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.done) continue;
				object w = c.waitFor;
				bool ready = w switch
				{
					WaitForFixedUpdate _ => phase == Phase.Fixed && Time.frameCount > c.yieldFrame,
					WaitForSeconds _ => phase == Phase.Update && Time.time >= c.resumeAt,
					WWW www => phase == Phase.Update && www.isDone,
					AsyncOperation op => phase == Phase.Update && op.isDone,
					Coroutine other => phase == Phase.Update && other.done,
					_ => phase == Phase.Update && Time.frameCount > c.yieldFrame,
				};
				if (ready) Step(c);
			}
		}

		// ---- the frame ----

		static IEnumerable<MonoBehaviour> Running() =>
			objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());

		static void CallAll(string name)
		{
			foreach (var mb in Running())
				if (mb.started && mb.isEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, name);
		}

		static void RunStarts()
		{
			foreach (var mb in Running())
				if (!mb.started && mb.awoken && mb.isEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
				{
					mb.started = true;
					if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
				}
		}

		/// <summary>One frame of 0.02 s (scaled by Time.timeScale).</summary>
		public static void Frame()
		{
			WWW.AwaitPending();
			Time.BeginFrame(FrameStep);
			Input.BeginFrame();
			RunStarts();
			fixedTime += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				CallAll("FixedUpdate");
				ResumeCoroutines(Phase.Fixed);
			}
			Time.deltaTime = frameDelta;
			RunStarts();
			CallAll("Update");
			ResumeCoroutines(Phase.Update);
			FrameTick?.Invoke();
			CallAll("LateUpdate");
			GUI.BeginFrame();
			CallAll("OnGUI");
			foreach (var d in destroys.ToArray()) { destroys.Remove(d); DestroyNow(d); }
			if (pendingLoad is var (name, op, frame) && Time.frameCount > frame)
			{
				pendingLoad = null;
				LoadScene(name);
				op.Complete();
			}
		}

		// ---- scenes ----

		internal static AsyncOperation RequestLoad(string name)
		{
			var op = new AsyncOperation();
			pendingLoad = (name, op, Time.frameCount);
			return op;
		}

		/// <summary>Destroys the scene's objects, except those kept with DontDestroyOnLoad, and builds the named scene.</summary>
		public static void LoadScene(string name)
		{
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
			destroys.RemoveAll(d => d.destroyed);
			Print($"[scene] {name}");
			BeginBuild();
			bool built = SceneBuilder != null && SceneBuilder(name);
			EndBuild();
			if (!built) Print($"[scene] {name} is not there yet");
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal int yieldFrame;
		internal float resumeAt;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }
		public float progress { get; private set; }
		/// <summary>
		/// progress stays 0 until Complete sets it to 1, with none of the values in between that
		/// Unity reports while a scene loads.
		/// </summary>
		internal void Complete() { isDone = true; progress = 1f; }
	}
}
