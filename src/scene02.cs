/*
 * Runs the second intro scene. After a two-second delay, a dolly and a camera target ease to new
 * local positions while the shuttle's looping sound swells from 0.2 to 0.75. Every frame, while
 * tracking is set, the real camera dolly copies the dolly's position and looks at the target.
 * Physics steps meanwhile grow the mothership and sink the earth toward fixed limits. The menu
 * scales in, then the continue button; only once the button's animation has ended does a tap move
 * on to scene03.
 */
using UnityEngine;

[RequireComponent(typeof(TapRecognizer))]
[RequireComponent(typeof(ScreenRaycaster))]
public class scene02 : MonoBehaviour {
	public GameObject HUDcamera;
	public GameObject cameraDolly;
	public GameObject mothership;
	public GameObject earth;
	public GameObject shuttle;
	public GameObject cameraTarget;
	public GameObject scene03;
	public introInput introInputScript;
	public bool tracking;
	
	public GameObject dolly;
	public float delay;
	
	public GameObject menu;
	public GameObject continueButton;
	public bool buttonReady;
	
	public GameObject click;
	
	public scene02()
	{
	}

	public void OnEnable()
	{
	}

	public void OnDisable()
	{
	}

	public void Start () {
		tracking = true;
		continueButton.SetActiveRecursively(false);
		
		// Both tweens share the same delay, time and easing, so the camera position and its
		// look-at point arrive together.
		iTween.MoveTo(dolly, iTween.Hash("x",2.975f, "y", -0.7942f, "z", -79.52483f, "time", 0.75f, "delay", 2, "islocal", true, "easetype", "easeoutsine"));
		iTween.MoveTo(cameraTarget, iTween.Hash("x",3.184f, "y", -0.772f, "z", -79.306f, "time", 0.75f, "delay", 2, "islocal", true, "easetype", "easeoutsine"));
		
		shuttle.audio.loop = true;
		shuttle.audio.volume = 0.2f;
		iTween.AudioTo(shuttle, iTween.Hash("volume", 0.75f, "time", 0.75f, "delay", 2));
		
		iTween.ScaleFrom(menu, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true, "easetype", "easeoutback", "oncompletetarget", this.gameObject, "oncomplete", "ShowContinue"));
	}
	
	/// <summary>
	/// Copying the dolly each frame, instead of tweening cameraDolly itself, lets ButtonPressed
	/// freeze the camera just by clearing tracking.
	/// </summary>
	public void Update () {
		if(tracking == true) {
			cameraDolly.transform.position = dolly.transform.position;
			cameraDolly.transform.LookAt(cameraTarget.transform);
		}
	}
	
	/// <summary>
	/// Each step adds 0.01 to every scale axis until x reaches 12, and lowers the earth by 0.01
	/// until y reaches -41; for example, a scale of 11 reaches 12 after 100 steps.
	/// </summary>
	public void FixedUpdate () {
		if(mothership.transform.localScale.x < 12)
			mothership.transform.localScale = mothership.transform.localScale + new Vector3(0.01f, 0.01f, 0.01f);
		if(earth.transform.position.y > -41)
			earth.transform.position = new Vector3(earth.transform.position.x, earth.transform.position.y - 0.01f, earth.transform.position.z);
	}
	
	/// <summary>
	/// Clearing tracking first stops Update from overwriting the camera, and the camera tweens are
	/// stopped, before the camera is repositioned for stage 3.
	/// </summary>
	public void ButtonPressed () {
		click.audio.Play();
		tracking = false;
		iTween.Stop("camera");
		introInput.sceneActive = 3;
		introInput.delay = Time.time + 0.5f;
		introInputScript.PositionCamera(3);
		scene03.SetActiveRecursively(true);
		this.gameObject.SetActiveRecursively(false);
	}
	
	public void ShowContinue() {
		continueButton.SetActiveRecursively(true);
		iTween.ScaleFrom(continueButton, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true, "easetype", "easeoutback", "oncompletetarget", this.gameObject, "oncomplete", "ReadyButton"));
	}

	/// <summary>
	/// Set only when the continue button's scale-in completes; until then OnTap ignores taps.
	/// </summary>
	public void ReadyButton() {
		buttonReady = true;
	}

	/// <summary>
	/// Once ready, any tap advances, whatever object it selects.
	/// </summary>
	public void OnTap (TapGesture gesture) {
		if(buttonReady) ButtonPressed();
	}
	
	/// <summary>
	/// Returns the object of the first collider hit by a ray from the HUD camera through the screen
	/// point, or null.
	/// </summary>
	public GameObject PickObject(Vector2 screenPos) {
		var ray = HUDcamera.camera.ScreenPointToRay(screenPos);
		var hit = new RaycastHit();
		if (!Physics.Raycast(ray, out hit)) return null;
		return hit.collider.gameObject;
	}
}
