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

	/// <summary>
	/// Fills the state from the engine's input each frame: the stick from the Horizontal and
	/// Vertical axes, button1 from the confirm button and button4 from the back button.
	/// </summary>
	public virtual void Update () {
		joystick1 = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
		button1 = Input.GetKey(KeyCode.JoystickButton14);
		button4 = Input.GetKey(KeyCode.JoystickButton13);
	}

	public virtual void Main () {
	}
}
