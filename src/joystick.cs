using UnityEngine;

[System.Serializable]
public class joystick : MonoBehaviour {

/// <summary>
/// Holds the controller state that other scripts read; deadzone and triggerThreshold are limits for
/// the stick and trigger values.
/// </summary>
public float deadzone;
public Vector2 joystick1;
public Vector2 dPad;
public bool button1;
public bool button3;
public bool button4;
public float triggerL;
public float triggerR;
public float triggerThreshold;

	public virtual void Main () {
	}
}
