/*
 * Launches the robot stored by AttachRobot by playing cradleSwing on both arm and robot and
 * enabling the robot's collider, and freezes the arm's swing while gameplay is paused.
 */
using UnityEngine;

public class cradle : MonoBehaviour {

	public GameObject cradleArm;
	private GameObject sleepingRobot;
	public gc gc;
	public bool cradlePaused;
	public float cradleSpeed;

	public void Start () {
		
		cradlePaused = false;
		cradleSpeed = 0;
		
	}

	public void FixedUpdate () {
		
		if (gc.gameplayPaused) {
			if (!cradlePaused) {
				cradlePaused = true;
				// Only a nonzero speed is saved, so resuming never writes zero back to the clip.
				if (cradleArm.animation["cradleSwing"].speed != 0) {
					cradleSpeed = cradleArm.animation["cradleSwing"].speed;
					cradleArm.animation["cradleSwing"].speed = 0;
					}
				}
			} else {
				if (cradlePaused) {
					cradlePaused = false;
					if (cradleSpeed != 0) {
						cradleArm.animation["cradleSwing"].speed = cradleSpeed;
						}
					}
			}
		
	}

	public void AttachRobot(GameObject robot) {

		sleepingRobot = robot;

	}

	public void LaunchRobot() {
		
		cradleArm.animation.Play("cradleSwing");
		// AttachRobot must run first, since sleepingRobot is only set there.
		sleepingRobot.animation.Play("cradleSwing");
		sleepingRobot.SendMessage("TurnOnCollider");
		
	}
}
