// Replacement for the FingerGestures touch plug-in, written from the game's calls: the host's
// finger commands reach every object carrying a TapRecognizer or a finger detector as OnTap,
// OnFingerDown, OnFingerUp and OnFingerMove, with Selection the touched object.
using System.Linq;
using UnityEngine;

public class FingerGestures
{
	public class Finger
	{
		public Vector2 Position { get; internal set; }
		public Vector2 StartPosition { get; internal set; }
		public float DistanceFromStart => Vector3.Distance(Position, StartPosition);
	}

	static readonly Finger finger = new Finger();

	/// <summary>The screen position of an object, through the first camera that sees it in front.</summary>
	public static Vector2 ScreenPosition(GameObject target)
	{
		foreach (var go in Engine.All.Where(o => o.activeInHierarchy))
		{
			Camera cam = go.GetComponent<Camera>();
			if (cam == null || !cam.enabled) continue;
			Vector3 p = cam.WorldToScreenPoint(target.transform.position);
			if (p.z > 0) return p;
		}
		return new Vector2(Screen.width / 2f, Screen.height / 2f);
	}

	static void Reach<TDetector>(string message, object gesture) where TDetector : Component
	{
		foreach (var go in Engine.All.Where(o => o.activeInHierarchy && o.GetComponent<TDetector>() != null).ToArray())
			Engine.Notify(go, message, gesture);
	}

	/// <summary>For the host: a finger goes down on the object (at a screen position, or the object's own).</summary>
	public static void Down(GameObject target, Vector2? at = null)
	{
		finger.StartPosition = finger.Position = at ?? ScreenPosition(target);
		Reach<FingerDownDetector>("OnFingerDown", new FingerDownEvent { Selection = target, Finger = finger, Position = finger.Position });
	}

	public static void Move(GameObject target, Vector2? at = null)
	{
		finger.Position = at ?? ScreenPosition(target);
		Reach<FingerMotionDetector>("OnFingerMove", new FingerMotionEvent { Selection = target, Finger = finger, Position = finger.Position });
	}

	public static void Up(GameObject target, Vector2? at = null)
	{
		finger.Position = at ?? ScreenPosition(target);
		Reach<FingerUpDetector>("OnFingerUp", new FingerUpEvent { Selection = target, Finger = finger, Position = finger.Position });
	}

	public static void Tap(GameObject target) => Reach<TapRecognizer>("OnTap", new TapGesture { Selection = target });
}

public abstract class FingerEvent
{
	public GameObject Selection { get; internal set; }
	public Vector2 Position { get; internal set; }
	public FingerGestures.Finger Finger { get; internal set; }
}

public class FingerDownEvent : FingerEvent { }
public class FingerUpEvent : FingerEvent { }
public class FingerMotionEvent : FingerEvent { }

public class TapGesture
{
	public GameObject Selection { get; internal set; }
}

public class TapRecognizer : MonoBehaviour { }
public class FingerDownDetector : MonoBehaviour { }
public class FingerUpDetector : MonoBehaviour { }
public class FingerMotionDetector : MonoBehaviour { }

/// <summary>The cameras through which touches are cast (scene data).</summary>
public class ScreenRaycaster : MonoBehaviour
{
	public Camera[] Cameras = new Camera[1];
}
