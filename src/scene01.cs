/*
 * Runs the first intro scene. It fades the camera in from black while the mothership's looping
 * sound rises from silence, and spawns four fighters on the earth. When the fade ends, the menu
 * scales in, and when that ends, the continue button follows. A tap on that button hands control
 * to scene02: it writes introInput's static stage and delay, positions the camera for stage 2,
 * enables the next scene and disables this one.
 */
using UnityEngine;

[RequireComponent(typeof(ScreenRaycaster))]
[RequireComponent(typeof(TapRecognizer))]
public class scene01 : MonoBehaviour {
	public GameObject HUDcamera;
	public GameObject alienFighter;
	public GameObject earth;
	public GameObject scene02;
	public float delay;
	public introInput introInputScript;
	public GameObject mothershipObject;
	
	public GameObject menu;
	public GameObject continueButton;
	
	public GameObject click;
	
	public scene01()
	{
	}

	public void OnEnable()
	{
	}

	public void OnDisable()
	{
	}

	public void Start () {
		// AudioListener.volume is a global setting, so setting it here restores full volume for
		// whatever comes next.
		AudioListener.volume = 1;
		GameObject fighter;
		mothershipObject.audio.loop = true;
		menu.SetActiveRecursively(false);
		continueButton.SetActiveRecursively(false);
		iTween.CameraFadeAdd();
		// CameraFadeAdd has to run first so there is an overlay to fade. The one-second fade then
		// calls ShowMenu on completion, and that method's own scale tween calls ShowContinue, so
		// the menu and button appear strictly in turn.
		iTween.CameraFadeFrom(iTween.Hash(
			"amount", 1f, 
			"time", 1, 
			"onupdatetarget", this.gameObject,
			"onupdate", "MothershipAudio",
			"oncompletetarget", this.gameObject,
			"oncomplete", "ShowMenu"
		));
		iTween.AudioFrom(mothershipObject, iTween.Hash("volume", 0, "time", 1));
		
		// Each of the four fighters spawns at the earth's position and is parented to it, so it
		// follows the earth's transform from then on.
		fighter = (GameObject)Instantiate(alienFighter, earth.transform.position, transform.rotation);
		fighter.transform.parent = earth.transform;
		
		fighter = (GameObject)Instantiate(alienFighter, earth.transform.position, transform.rotation);
		fighter.transform.parent = earth.transform;
		
		fighter = (GameObject)Instantiate(alienFighter, earth.transform.position, transform.rotation);
		fighter.transform.parent = earth.transform;
		
		fighter = (GameObject)Instantiate(alienFighter, earth.transform.position, transform.rotation);
		fighter.transform.parent = earth.transform;
		
		delay = Time.time + 5;
	}
	
	public void FixedUpdate () {
	}
	
	/// <summary>
	/// introInput's static fields are written before scene02 is activated, so the next scene finds
	/// stage 2 and a delay half a second from now already in place.
	/// </summary>
	public void ButtonPressed () {
		click.audio.Play();
		introInput.sceneActive = 2;
		introInput.delay = Time.time + 0.5f;
		introInputScript.PositionCamera(2);
		scene02.SetActiveRecursively(true);
		this.gameObject.SetActiveRecursively(false);
	}
	
	public void ShowMenu() {
		menu.SetActiveRecursively(true);
		iTween.ScaleFrom(menu, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true, "easetype", "easeoutback", "oncompletetarget", this.gameObject, "oncomplete", "ShowContinue"));
	}
	
	public void ShowContinue() {
		continueButton.SetActiveRecursively(true);
		iTween.ScaleFrom(continueButton, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true, "easetype", "easeoutback"));
	}

	/// <summary>
	/// Only a tap whose selection is named continueButton counts; a null selection or any other
	/// object is ignored.
	/// </summary>
	public void OnTap (TapGesture gesture)
	{
		var obj = gesture.Selection;
		if(obj && obj.name == "continueButton") ButtonPressed();
	}
	
	/// <summary>
	/// Casts a ray from the HUD camera through the screen point and returns the object of the first
	/// collider hit, or null if the ray hits nothing.
	/// </summary>
	public GameObject PickObject(Vector2 screenPos) {
		var ray = HUDcamera.camera.ScreenPointToRay(screenPos);
		var hit = new RaycastHit();
		if (!Physics.Raycast(ray, out hit)) return null;
		return hit.collider.gameObject;
	}
}
