/*
 * Runs the third intro scene as a staged sequence. Captions change with each tap on the continue
 * button, while physics steps walk two robots that each drop a crate into a cage at set positions.
 * currentStage ties the two together: taps move it from 1 to 2 to 3 and from 4 to 5, FixedUpdate
 * moves it from 3 to 4 when robot 2 reaches its spot, and a tap at stage 5 starts introInput's
 * loading coroutine. The player is driven only through SendMessage calls.
 */
using UnityEngine;

[RequireComponent(typeof(ScreenRaycaster))]
[RequireComponent(typeof(TapRecognizer))]
public class scene03: MonoBehaviour {
	public GameObject HUDcamera;
	public GameObject robot1;
	public GameObject crate1;
	public GameObject crate1Group;
	/// <summary>
	/// Set when robot 1's crate drops, which keeps Robot1DropCrate from running again on later
	/// steps.
	/// </summary>
	public bool crate1Locked;
	public GameObject crateCage1;
	
	public bool robot1Turned;
	/// <summary>
	/// Scales robot 1's x step of 0.07: 1 walks right, -1 walks left and turns, 0 stands still.
	/// </summary>
	public int robot1Direction;
	
	public GameObject robot2;
	public GameObject crate2;
	public GameObject crate2Group;
	public bool crate2Locked;
	public GameObject crateCage2;
	
	public introInput introInputScript;
	
	public int currentStage;
	public SpriteText theText;
	
	public GameObject player;
	public bool playerClimbing;
	
	public AudioClip crateLockedSound;
	public AudioClip robotCollapseSound;
	public Camera theCamera;
	
	public GameObject menu;
	public GameObject continueButton;
	
	public GameObject click;
	
	public scene03()
	{
	}
	
	public void OnEnable()
	{
	}

	public void OnDisable()
	{
	}
	
	/// <summary>
	/// Puts the player in its climbed-down state and resets the stage and lock flags, so the
	/// sequence begins at stage 1 with both crates held.
	/// </summary>
	public void Start () {
		player.SendMessage("ClimbDownNow");
		
		robot1Direction = 1;
		crate1Locked = false;
		currentStage = 1;
		crate2Locked = false;
		
		continueButton.SetActiveRecursively(false);
		iTween.ScaleFrom(menu, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true, "easetype", "easeoutback", "oncompletetarget", this.gameObject, "oncomplete", "ShowContinue"));
		
		theText.Text = "On the mothership, our Hero discovers that they're turning our resources into pods to power their ship!";
	}


	public void FixedUpdate () {
		// ROBOT 1
		robot1.transform.position = new Vector3(robot1.transform.position.x + (robot1Direction * 0.07f), robot1.transform.position.y, robot1.transform.position.z);
		// The move above comes first, so these tests see this step's new x. Robot 1 drops its
		// crate once it passes -8.25 walking right.
		if(robot1.transform.position.x > -8.25f && crate1Locked == false) Robot1DropCrate();
		// Past x -3 it turns back; reaching -24 on the way back stops it.
		if(robot1.transform.position.x > -3) robot1Direction = -1;
		if(robot1Direction == -1) {
			// The yaw drops 12 degrees a step until it floors to 90. For example, from 180 it
			// reads 168 and so on down to 96; the next step gives 84, which is clamped to 90 and
			// ends the turn after 8 steps.
			if(Mathf.Floor(robot1.transform.eulerAngles.y) != 90) {
				robot1.transform.eulerAngles = new Vector3(robot1.transform.eulerAngles.x, (robot1.transform.eulerAngles.y - 12), robot1.transform.eulerAngles.z);
				if(robot1.transform.eulerAngles.y < 90) {
					robot1.transform.eulerAngles = new Vector3(robot1.transform.eulerAngles.x, 90, robot1.transform.eulerAngles.z);
				}
			}	
		}
		if(robot1.transform.position.x < -24) robot1Direction = 0;
		
		// At stage 3, robot 1 also moves right and robot 2 left by 0.07 a step, on top of robot
		// 1's own direction.
		if(currentStage == 3) {
			robot1.transform.position = new Vector3(robot1.transform.position.x + 0.07f, robot1.transform.position.y, robot1.transform.position.z);
			robot2.transform.position = new Vector3(robot2.transform.position.x - 0.07f, robot2.transform.position.y, robot2.transform.position.z);
			if(robot2.transform.position.x < 9 && crate2Locked == false) {
				// The stage changes to 4 before the drop, so this stage-3 branch cannot fire a
				// second time.
				currentStage = 4;
				Robot2DropCrate();
			}
		}
	}
	
	/// <summary>
	/// Parenting the crate group to this scene object detaches it from the robot, leaving it at a
	/// fixed spot with no rotation while the robot walks on.
	/// </summary>
	public void Robot1DropCrate() {
		audio.PlayOneShot(crateLockedSound);
		crate1Group.transform.parent = gameObject.transform;
		crate1Group.transform.position = new Vector3(-8, 1.5f, 0);
		crate1Group.transform.eulerAngles = new Vector3(0, 0, 0);
		
		// The three ScaleTo calls start at 0, 0.15 and 0.3 seconds, so they run back to back:
		// squash to half height, stretch to 1.2, then settle at full size with an overshoot. The
		// cage gets the same motion.
		iTween.ScaleTo(crate1Group, iTween.Hash("scale", new Vector3(1.2f, 0.5f, 1), "time", 0.15f, "islocal", true, "easetype", "easeinoutsine"));
		iTween.ScaleTo(crate1Group, iTween.Hash("scale", new Vector3(0.8f, 1.2f, 1), "delay", 0.15f, "time", 0.15f, "islocal", true, "easetype", "easeinoutsine"));
		iTween.ScaleTo(crate1Group, iTween.Hash("scale", new Vector3(1, 1, 1), "delay", 0.3f, "time", 0.2f, "islocal", true, "easetype", "easeoutback"));
		
		iTween.ScaleTo(crateCage1, iTween.Hash("scale", new Vector3(1.2f, 0.5f, 1), "time", 0.15f, "islocal", true, "easetype", "easeinoutsine"));
		iTween.ScaleTo(crateCage1, iTween.Hash("scale", new Vector3(0.8f, 1.2f, 1), "delay", 0.15f, "time", 0.15f, "islocal", true, "easetype", "easeinoutsine"));
		iTween.ScaleTo(crateCage1, iTween.Hash("scale", new Vector3(1, 1, 1), "delay", 0.3f, "time", 0.2f, "islocal", true, "easetype", "easeoutback"));
		// Over 0.3 seconds the group also slides from (-8, 1.5, 0) to (-8, 1, 2.5), overlapping
		// the squash and stretch.
		iTween.MoveTo(crate1Group, iTween.Hash("position", new Vector3(-8, 1, 2.5f), "time",  0.3f));
		
		crate1.animation.Play("crateLocked");
		crate1Locked = true;
		
		// Copying the crate-carrying walk's play time onto the plain walk keeps the stride in step
		// across the 0.3 second crossfade.
		robot1.animation["robotWalking"].time = robot1.animation["robotWalkingWithCrate"].time;
		robot1.animation.CrossFade("robotWalking", 0.3f);
	}
	
	/// <summary>
	/// Mirrors Robot1DropCrate at robot 2's spot and adds the collapse sound, then ends the march:
	/// both robots cross-fade to the collapse animation with their yaw set to 0.
	/// </summary>
	public void Robot2DropCrate() {
		audio.PlayOneShot(crateLockedSound);
		audio.PlayOneShot(robotCollapseSound);
		crate2Group.transform.parent = gameObject.transform;
		crate2Group.transform.position = new Vector3(8.5f, 9.5f, 0);
		crate2Group.transform.eulerAngles = new Vector3(0, 0, 0);
		
		iTween.ScaleTo(crate2Group, iTween.Hash("scale", new Vector3(1.2f, 0.5f, 1), "time", 0.15f, "islocal", true, "easetype", "easeinoutsine"));
		iTween.ScaleTo(crate2Group, iTween.Hash("scale", new Vector3(0.8f, 1.2f, 1), "delay", 0.15f, "time", 0.15f, "islocal", true, "easetype", "easeinoutsine"));
		iTween.ScaleTo(crate2Group, iTween.Hash("scale", new Vector3(1, 1, 1), "delay", 0.3f, "time", 0.2f, "islocal", true, "easetype", "easeoutback"));
		
		iTween.ScaleTo(crateCage2, iTween.Hash("scale", new Vector3(1.2f, 0.5f, 1), "time", 0.15f, "islocal", true, "easetype", "easeinoutsine"));
		iTween.ScaleTo(crateCage2, iTween.Hash("scale", new Vector3(0.8f, 1.2f, 1), "delay", 0.15f, "time", 0.15f, "islocal", true, "easetype", "easeinoutsine"));
		iTween.ScaleTo(crateCage2, iTween.Hash("scale", new Vector3(1, 1, 1), "delay", 0.3f, "time", 0.2f, "islocal", true, "easetype", "easeoutback"));
		iTween.MoveTo(crate2Group, iTween.Hash("position", new Vector3(8, 8, 2.5f), "time", 0.3f));
		
		crate2.animation.Play("crateLocked");
		crate2Locked = true;
		
		robot1.animation.CrossFade("robotCollapsing", 0.1f);
		
		robot1.transform.eulerAngles = new Vector3(robot1.transform.eulerAngles.x, 0, robot1.transform.eulerAngles.z);
		
		robot2.animation.CrossFade("robotCollapsing", 0.1f);
		
		robot2.transform.eulerAngles = new Vector3(robot2.transform.eulerAngles.x, 0, robot2.transform.eulerAngles.z);
	}
	
	public void TurnRobot1() {
		MonoBehaviour.print("Turn robot");
	}
	
	public void ButtonPressed () {
		click.audio.Play();
		// The button is hidden at once, so repeated taps can't skip stages; ShowContinue brings it
		// back when each ValueTo ends. A stage 3 tap starts no ValueTo, so it leaves the button.
		if(currentStage != 3) continueButton.SetActiveRecursively(false);
		
		if(currentStage == 1) {
			currentStage = 2;
			// If robot 1 still holds its crate, it is moved to x -8 walking left; the next step
			// puts it at -8.07, which passes the -8.25 test, so the crate drops there.
			if(crate1Locked == false) {
				robot1.transform.position = new Vector3(-8, robot1.transform.position.y, robot1.transform.position.z);
				robot1Direction = -1;
			}
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1, "onupdate", "", "onComplete","ShowContinue"));
			theText.Text = "Our Hero, having watched every \"aliens attacking Earth\" movie ever made, has a plan.";
			player.transform.position = new Vector3(player.transform.position.x, 7, player.transform.position.z);
			player.SendMessage("StartRunning", -1);
		}
		else if(currentStage == 2) {
			currentStage = 3;
			robot1Direction = -1;
			robot1.transform.eulerAngles = new Vector3(robot1.transform.eulerAngles.x, 270, robot1.transform.eulerAngles.z);
			
			// Robot 1 restarts at -28, left of the -24 stop line, so its first step sets its
			// direction to 0 and only the stage 3 walk moves it after that.
			robot1.transform.position = new Vector3(-28, robot1.transform.position.y, robot1.transform.position.z);
			
			// This tween runs 4.5 seconds instead of 1, giving the robots time to walk before the
			// button returns.
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 4.5f, "onupdate", "", "onComplete","ShowContinue"));
			theText.Text = "By hacking the computers, our Hero switches the energy flow and causes the pods to be a power drain!";
			player.SendMessage("StartRunning", 1);
		}
		else if(currentStage == 4) {
			player.SendMessage("ClimbUpNow");
			currentStage = 5;
			theText.Text = "Now, plug in all of the power pods on this ship and we'll STOP THE BOTS!!!";
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1, "onupdate", "", "onComplete","ShowContinue"));
		}
		else if(currentStage == 5) {
			// The coroutine runs on this component, so it keeps going only while this scene object
			// stays active.
			StartCoroutine(introInputScript.StartLoad());
		}
	}
	
	public void ShowContinue() {
		continueButton.SetActiveRecursively(true);
		iTween.ScaleFrom(continueButton, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true, "easetype", "easeoutback"));
	}

	public void OnTap (TapGesture gesture)
	{
		var obj = gesture.Selection;
		// A tap advances only when its selection is named continueButton; a null selection or any
		// other object is ignored.
		if(obj && obj.name == "continueButton") ButtonPressed();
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
