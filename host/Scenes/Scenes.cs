// The scenes that the game loads, built in code: each builder makes the named objects that the
// scripts find or are handed, with their components and the values the code needs from scene and
// prefab data. Fields that a builder leaves unset get blank placeholders (FillBlanks).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
	{
		["mainMenu"] = MainMenu,
		["intro"] = Intro,
		["outro"] = Outro,
		["loader"] = Loader,
		["testLevel"] = TestLevel,
		["editor"] = Editor,
		["password"] = () => Password(true),
		["editorPassword"] = () => Password(false),
	};

	/// <summary>Builds the named scene; false when there is no such scene.</summary>
	public static bool Build(string scene)
	{
		if (!builders.TryGetValue(scene, out Action build)) return false;
		var before = new HashSet<GameObject>(Engine.All);
		build();
		FillBlanks(Engine.All.Where(o => !before.Contains(o)).ToArray());
		return true;
	}

	// ---- helpers for the builders ----

	/// <summary>A new object, under a parent if one is given, at a local position.</summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(GameObject go, Action<T> setup = null) where T : Component
	{
		T c = go.AddComponent<T>();
		setup?.Invoke(c);
		return c;
	}

	/// <summary>An object carrying a SpriteText with its starting text.</summary>
	public static SpriteText Text(string name, GameObject parent = null, string text = "", bool active = true)
	{
		var s = Add<SpriteText>(Obj(name, parent, active: active));
		s.Text = text;
		return s;
	}

	public static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>A clip of the object's animation with its events (the time in the clip, the method
	/// called), as prefab data; a looping clip of the given length sends them again every cycle.</summary>
	public static AnimationClip Events(GameObject go, string clipName, float loopLength, params (float time, string function)[] events)
	{
		var clip = new AnimationClip { name = clipName, length = loopLength, wrapMode = loopLength > 0 ? WrapMode.Loop : WrapMode.Once };
		foreach (var (time, function) in events) clip.AddEvent(new AnimationEvent { time = time, functionName = function });
		go.animation.AddClip(clip, clipName);
		return clip;
	}

	/// <summary>The steps of a walk, run or climb cycle of a second: a sound event at each.</summary>
	static void Steps(GameObject go, string function, params string[] clips)
	{
		foreach (string clip in clips) Events(go, clip, 1, (0.25f, function), (0.75f, function));
	}

	/// <summary>A prefab: an asset whose copies the game makes with Instantiate.</summary>
	public static GameObject Prefab(string name) => Engine.Prefab(new GameObject(name));

	/// <summary>Fields that hold runtime state, where null has a meaning: left null.</summary>
	static readonly HashSet<string> runtimeFields = new HashSet<string>
	{
		"mainMenu.uniBill", "mainMenu.ads", "mainMenu.uniBillScript", "mainMenu.adsScript",
		"levelSelectionMenuGS.uniBill", "levelSelectionMenuGS.ads", "levelSelectionMenuGS.uniBillScript", "levelSelectionMenuGS.adsScript",
		"gc.ads", "gc.adsScript", "touchInput.playerObject", "touchInput.playerController", "microphone.player",
		"playerController.crateAvailable", "playerController.crateOwned", "playerController.computerContact1", "playerController.computerContact2",
		"crate.robotOwner", "crate.theColliderObject", "crate.touchingStuckCrate", "crateGroup.robotOwner",
		"inGameTutorialMenu.playerObject", "inGameTutorialMenu.playerScript", "powerUpIcon.decoyObject", "updateDatabase.levelSelect",
	};

	/// <summary>Every object, component or asset field that a builder left unset gets a blank placeholder
	/// named after the field: an inactive object (with the component the field needs), or a blank asset.
	/// A placeholder object of a prefab is its child, so that each copy has its own. Fields that hold
	/// one of the game's scripts stay unset, as in a prefab, which cannot point into a scene.</summary>
	public static void FillBlanks(IEnumerable<GameObject> built)
	{
		foreach (var script in built.SelectMany(Engine.ComponentsOf).OfType<MonoBehaviour>().ToArray())
		{
			for (Type t = script.GetType(); t != typeof(MonoBehaviour) && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (f.GetValue(script) != null || runtimeFields.Contains($"{t.Name}.{f.Name}")) continue;
					object blank = Blank(f.FieldType, f.Name, Engine.IsPrefab(script.gameObject) ? script.gameObject : null);
					if (blank != null) f.SetValue(script, blank);
				}
		}
	}

	static object Blank(Type type, string name, GameObject prefab)
	{
		if (type == typeof(GameObject)) return Obj(name, prefab, active: false);
		if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type.Assembly != typeof(gc).Assembly)
			return Obj(name, active: false).AddComponent(type);
		if (type == typeof(AudioClip)) return Clip(name);
		if (type == typeof(Texture)) return new Texture { name = name };
		if (type == typeof(Material)) return new Material { name = name };
		return null;
	}
}
