/*
 * Runs a magnet prop that is shown, catches a robot, releases it and then removes itself.
 * ShowMagnet activates the parts and tweens the object into place, and only enables the collider
 * once the scale tween completes. RobotSnagged plays the snap-up animations and remembers the
 * robot. RobotFreed tells that robot to leave and runs DiscardMagnet, which ends in KillSelf.
 * FixedUpdate watches gc.gameplayPaused and freezes or restores animation speeds once per change.
 */
using UnityEngine;

public class magnet : MonoBehaviour {
	
	public GameObject magnetHead;
	public GameObject magnetBase;
	public bool magnetPaused;
	public bool magnetUsed;
	public gc gc;
	private GameObject robotCaught;
	/// <summary>
	/// These fields hold the animation speeds saved at pause time. A value of 0 means nothing is
	/// waiting to be restored.
	/// </summary>
	private float magnetSnapUpSpeed;
	private float magnetMoveToStartSpeed;
	private float magnetBaseSnapUpSpeed;

	// Use this for initialization
	void Start () {
		magnetPaused = false;
		
		magnetSnapUpSpeed = 0;
		magnetMoveToStartSpeed = 0;
		magnetBaseSnapUpSpeed = 0;
		
		magnetUsed = false;
	}
	
	void FixedUpdate () {
		if(gc.gameplayPaused){
			// magnetPaused makes PauseMagnet and UnpauseMagnet run once per change of the pause
			// state, not on every step.
			if(!magnetPaused){
				magnetPaused = true;
				PauseMagnet();
			}
		}
		else {
			if(magnetPaused){
				magnetPaused = false;
				UnpauseMagnet();
			}
		}
	}
	
	void ShowMagnet(){
		
		magnetHead.active = true;
		magnetBase.active = true;
		magnetHead.animation.Play("magnetMoveToStart");
		
		// MoveFrom starts the object 0.5 local units back along z and slides it to its current
		// place over 0.75 s.
		iTween.MoveFrom(gameObject, iTween.Hash("position", new Vector3(0,0,-0.5f), "time", 0.75, "islocal", true));
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0,0,0f), "time", .3f, "islocal", true, "easetype", "easeoutback", "delay", .25));
		// MagnetReady runs when this scale tween completes, so the collider stays off while the
		// magnet animates in.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1,1,1f), "time", 0.4f, "easetype", "easeoutback", "delay", .25, "oncomplete", "MagnetReady"));
	}
	
	void MagnetReady(){
		collider.enabled = true;
	}
	
	void HideMagnet(){
		magnetHead.active = false;
		magnetBase.active = false;
		collider.enabled = false;
	}
	
	void PlayMagnetAnim(){
		magnetHead.animation.Play();
		magnetBase.animation.Play();
		// The collider is turned off so the played animation cannot trigger further contacts.
		collider.enabled = false;
	}
	
	void DiscardMagnet () {
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(90, 0, 0), "time", .4f, "islocal", true, "easetype", "easeinback", "delay", .25));
		// KillSelf runs on completion and stops all tweens before destroying the object.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0, 0, 0f), "time", 0.45f, "easetype", "easeinback", "delay", .25, "oncomplete", "KillSelf"));
	}
	
	void KillSelf(){
		iTween.Stop(gameObject);
		Destroy(gameObject);
	}
	
	public void RobotSnagged (GameObject theRobot) {
		magnetHead.animation.Play("magnetSnapUp");
		magnetBase.animation.Play("magnetBaseSnapUp");
		// The rename to "magnetFull" lets name checks elsewhere tell a loaded magnet from an empty
		// one.
		gameObject.name = "magnetFull";
		robotCaught = theRobot;
	}
	
	public void RobotFreed (GameObject theRobot) {
		// The message goes to the robot stored by RobotSnagged, not to theRobot.
		robotCaught.SendMessage("ExitMagnet");
		DiscardMagnet();
	}
	
	public void RobotHelperEnters (GameObject theRobot) {
		
	}
	
	void PauseMagnet(){
		if(!magnetUsed){
			// A speed is saved only when it is non-zero, so a second pause cannot overwrite a
			// saved speed with 0.
			if(magnetHead.animation["magnetSnapUp"].speed != 0){
				magnetSnapUpSpeed = magnetHead.animation["magnetSnapUp"].speed;
				magnetHead.animation["magnetSnapUp"].speed = 0;
			}
			if(magnetHead.animation["magnetMoveToStart"].speed != 0){
				magnetMoveToStartSpeed = magnetHead.animation["magnetMoveToStart"].speed;
				magnetHead.animation["magnetMoveToStart"].speed = 0;
			}
			if(magnetBase.animation["magnetBaseSnapUp"].speed != 0){
				magnetBaseSnapUpSpeed = magnetBase.animation["magnetBaseSnapUp"].speed;
				magnetBase.animation["magnetBaseSnapUp"].speed = 0;
			}
		}
	}
	
	void UnpauseMagnet(){
		if(!magnetUsed){
			// Only speeds saved at pause time are restored; clips that were already at speed 0 are
			// left alone.
			if(magnetSnapUpSpeed != 0)
				magnetHead.animation["magnetSnapUp"].speed = magnetSnapUpSpeed;
			if(magnetMoveToStartSpeed != 0)
				magnetHead.animation["magnetMoveToStart"].speed = magnetMoveToStartSpeed;
			if(magnetBaseSnapUpSpeed != 0)
				magnetBase.animation["magnetBaseSnapUp"].speed = magnetBaseSnapUpSpeed;
		}
	}
}
