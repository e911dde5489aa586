/*
 * Holds the pause menu's state and lays it out when opened. StartMenu turns off global input,
 * resets the selection to the first entry, shrinks three entries to a tenth of their size, clears
 * the joystick flags and moves the entries vertically depending on gc.gameStatus.
 */
using UnityEngine;

[System.Serializable]
public class inGameMenu : MonoBehaviour {

public GameObject HUDcamera;

public int selection;

public float newVal;

public GameObject restartLevelObject;
public GameObject showSolutionObject;
public GameObject levelMenuObject;
public GameObject showControlsObject;

public GameObject controlsMenu;
public bool joystickUp;
public bool joystickDown;

public touchInput touchInputScript;

public gc gc;
public GameObject quitMenu;
public AudioClip menuMove;
public AudioClip menuSelect;

public joystick joystick;
public bool button1Down;
public bool button4Down;
	// Use this for initialization
public virtual void Start () {
	// A selection left at 0 in the inspector becomes 1; any other preset value is kept.
	if (selection == 0) {
		selection = 1;
	}
	button1Down = false;
	button4Down = false;
	
	}
	public virtual void OnEnable () {
	}
	public virtual void OnDisable () {
	}
	
public virtual void Update () {
	}
	
public virtual void FixedUpdate () {
	}
	
public virtual void StartMenu () {
	
	// The global:: prefix reaches the gc type, because the field named gc hides it here;
	// inputActive is static on that type.
	global::gc.inputActive = false;
	selection = 1;
	restartLevelObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
	showSolutionObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
	levelMenuObject.transform.localScale  = new Vector3(0.1f, 0.1f, 0.1f);

	joystickUp = false;
	joystickDown = false;
	
	// Each position is copied, changed only in y and written back, because localPosition returns a
	// copy of the vector.
	Vector3 restartPos = restartLevelObject.transform.localPosition;
	Vector3 solutionPos = showSolutionObject.transform.localPosition;
	Vector3 levelMenuPos = levelMenuObject.transform.localPosition;
	// With gameStatus 0 the controls entry is shown and the entries spread out, restart moving up
	// and level menu down; any other status hides controls and uses the tighter layout.
	if (gc.gameStatus == 0) {
		restartPos.y = 0.07785034f;
		restartLevelObject.transform.localPosition = restartPos;
		solutionPos.y = 0.05224609f;
		showSolutionObject.transform.localPosition = solutionPos;
		showControlsObject.SetActive(true);
		levelMenuPos.y = -0.005187988f;
		levelMenuObject.transform.localPosition = levelMenuPos;
	} else {
		restartPos.y = 0.07287598f;
		restartLevelObject.transform.localPosition = restartPos;
		solutionPos.y = 0.04037476f;
		showSolutionObject.transform.localPosition = solutionPos;
		showControlsObject.SetActive(false);
		levelMenuPos.y = 0.0009155273f;
		levelMenuObject.transform.localPosition = levelMenuPos;
	}
}
	public virtual void Main () {

	}
}
