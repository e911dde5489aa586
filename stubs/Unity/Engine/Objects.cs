// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): objects, components, activation, messages and coroutines, as the game's
// scripts use them. No rendering and no physics; the frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		internal bool destroyPending;
		static int nextId = 1;
		int id = nextId++;
		internal void NewId() => id = nextId++;

		public virtual string name { get => objectName; set => objectName = value; }
		public int GetInstanceID() => id;

		static bool Dead(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is Object other ? this == other : o is null && Dead(this);
		public override int GetHashCode() => id;
		public override string ToString() => $"{name} ({GetType().Name})";

		public static void Destroy(Object o) => Engine.Destroy(o);
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static Object Instantiate(Object original) => Engine.Instantiate(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool keptOnLoad;
		/// <summary>A prefab: an asset that is never in the scene itself; its copies are.</summary>
		internal bool asset;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Register(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy);
		/// <summary>The engine's older flag: reads as active in the hierarchy, writes like SetActive.</summary>
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public string tag { get; set; } = "Untagged";

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			var before = Engine.ActiveStates(this);
			activeSelf = value;
			Engine.ActivationChanged(before);
		}

		public void SetActiveRecursively(bool value)
		{
			var before = Engine.ActiveStates(this);
			foreach (Transform t in transform.SelfAndDescendants()) t.gameObject.activeSelf = value;
			Engine.ActivationChanged(before);
		}

		public static GameObject Find(string name) => Engine.Find(name);

		public T GetComponent<T>() where T : class => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.ComponentAdded(c);
			return c;
		}

		/// <summary>The object's component of that type, created blank on first use.</summary>
		internal T Shortcut<T>() where T : Component => GetComponent<T>() ?? AddComponent<T>();
		/// <summary>
		/// Unlike Unity, where these shortcut properties give null when the object lacks that
		/// component, reading one here never gives null and adds the component, so merely reading
		/// renderer or rigidbody changes the object's component list.
		/// </summary>
		public Renderer renderer => Shortcut<Renderer>();
		public AudioSource audio => Shortcut<AudioSource>();
		public Animation animation => Shortcut<Animation>();
		public Collider collider => Shortcut<Collider>();
		public Rigidbody rigidbody => Shortcut<Rigidbody>();
		public Camera camera => Shortcut<Camera>();
		public GUIText guiText => Shortcut<GUIText>();

		public void SendMessage(string method) => Engine.Send(new[] { this }, method, false, null);
		public void SendMessage(string method, object value) => Engine.Send(new[] { this }, method, true, value);
		public void SendMessageUpwards(string method) =>
			Engine.Send(transform.SelfAndAncestors().Select(t => t.gameObject), method, false, null);
		public void BroadcastMessage(string method) => Engine.Send(transform.SelfAndDescendants().Select(t => t.gameObject), method, false, null);
		public void BroadcastMessage(string method, object value) =>
			Engine.Send(transform.SelfAndDescendants().Select(t => t.gameObject), method, true, value);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.audio;
		public Animation animation => gameObject.animation;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Camera camera => gameObject.camera;
		public GUIText guiText => gameObject.guiText;

		public void SendMessage(string method) => gameObject.SendMessage(method);
		public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
		public void BroadcastMessage(string method) => gameObject.BroadcastMessage(method);

		/// <summary>Instantiate's copy: first a shell, then its fields, once every shell of the copy exists.</summary>
		internal virtual Component Shell()
		{
			var copy = (Component)MemberwiseClone();
			copy.NewId();
			return copy;
		}
		internal virtual void CopyFields(Component from, Func<object, object> remap) { }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnableCalled;

		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);

		/// <summary>Instantiate copies the fields that the engine would serialize: the public ones;
		/// references into the copied hierarchy point at the copies.</summary>
		internal override Component Shell() => (Component)Activator.CreateInstance(GetType(), true);
		internal override void CopyFields(Component from, Func<object, object> remap)
		{
			isEnabled = ((MonoBehaviour)from).isEnabled;
			foreach (var f in Engine.SerializedFields(GetType()))
				f.SetValue(this, remap(f.GetValue(from)));
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}
