/*
 * Controls one crate inside a crate group. It tints and scrolls its core material, plays the clips
 * that follow the player or robots carrying it through tubes and into holders, and destroys the
 * whole group when it explodes. FixedUpdate freezes every clip it knows while gc reports gameplay
 * paused, saving speeds in animSpeed and restoring them on resume, and spins the crate while
 * locked. CrateFloating, EnableCollider and DisableIgnore form an iTween-timed chain that turns
 * the collider back on and briefly ignores one object. A crate group moving toward the player or a
 * foreign robot kills it on contact and explodes.
 */
using UnityEngine;

public class crate : MonoBehaviour {

	public GameObject crateGroup;
	public crateGroup crateGroupScript;
	public int crateGroupID;
	/// <summary>
	/// Status codes: standing keeps the int default 0, so the four values are 0 to 3.
	/// OnCollisionEnter compares them with crateGroupScript.crateStatus, and FixedUpdate compares
	/// them with this crate's own crateStatus.
	/// </summary>
	private int standing;
	private int fallingDown = 1;
	private int fallingUp = 2;
	private int locked = 3;
	public int crateStatus;
	public float tubeSpeed;
	private Material coreMaterial;
	/// <summary>
	/// Random phase set in Start, so crates scroll their cores out of step.
	/// </summary>
	public float offset;
	public bool grounded = true;
	public int group;
	private GameObject currentGap;
	public gc gc;
	public GameObject shadow;
	public bool ignorePlayer;
	public bool crateFloating;
	public AudioClip floatingSound;
	/// <summary>
	/// Static, so one flag is shared by all crates; each crate's Start sets it back to false.
	/// </summary>
	[System.NonSerialized]
	public static bool armed;
	public GameObject smoke;
	public bool cratePaused;
	/// <summary>
	/// Saved clip speeds, one slot per clip in the order PauseCrate uses; Awake allocates 21 slots.
	/// </summary>
	public float[] animSpeed;
	public GameObject lockingBeam;
	private gapBeam gapBeamScript;
	public GameObject robotOwner;
	public int robotOwnerID;
	public robotController robotOwnerScript;
	public bool owned;
	public bool playerTouching;
	public int touchingRobots;
	public GameObject touchingRobot1;
	public GameObject touchingRobot2;
	public GameObject touchingRobot3;
	public bool hittingEdge;
	public bool hittingCrate;
	public bool stuck;
	public GameObject touchingStuckCrate;
	public crate stuckCrateScript;
	public playerController playerScript;
	public GameObject theColliderObject;
	public int crateX;
	public int crateY;
	private GameObject robotToSyncWith;
	private bool crateExploding;
	public GameObject crateExplosion;

	public void Awake () {

		// Requires a material whose name contains core; the last one found is used.
		foreach (Material newMaterial in GetComponent<Renderer>().materials) {
			if (newMaterial.name.Contains("core")) {
				coreMaterial = newMaterial;
				}
			}
		coreMaterial.color = new Color(0.8f,0,0);

		// Awake resets these fields, so inspector values for them are overwritten.
		gameObject.name = "crate";
		crateStatus = standing;
		touchingStuckCrate = null;
		// Loads from a Resources folder, replacing any clip assigned in the inspector.
		floatingSound = (AudioClip)Resources.Load("sounds/tiles/tube");
		ignorePlayer = false;
		crateFloating = false;
		crateExploding = false;
		theColliderObject = null;
		animSpeed = new float[21];

	}


	public void Start () {
		
		// gc and playerScript are looked up only when a gameController object exists; otherwise
		// the inspector's gc is used. Once found, a player object must exist too.
		GameObject localgc = GameObject.Find ("gameController");
		if (localgc != null) {
			gc = (gc)localgc.GetComponent("gc");
			GameObject playerObject = null;
			playerObject = GameObject.Find("player");
			playerScript = (playerController)playerObject.GetComponent("playerController");
			}
		offset = Random.Range(1.0f,1000.0f);
		robotOwner = null;
		// Each crate that starts clears the shared flag for every crate.
		armed = false;
		cratePaused = false;

	}
	public void FixedUpdate () {

		// The cratePaused latch makes pause and unpause run once per transition; while paused,
		// nothing scrolls or spins.
		if (gc.gameplayPaused) {
			if (!cratePaused) {
				cratePaused = true;
				PauseCrate();
				}
			} else {
				if (cratePaused) {
					cratePaused = false;
					UnpauseCrate();
					}
				if (crateStatus == locked) {
					Vector3 angles = transform.eulerAngles;
					// Three degrees per physics step is one turn per 120 steps, or 150 degrees per
					// second at Unity's default 0.02 s fixed step.
					angles.y = angles.y + 3;
					transform.eulerAngles = angles;
				}
				// With offset 100 at time 2, x is -51 % 10 = -1 and y is -306 % 10 = -6. C# %
				// keeps the sign, so both values stay in (-10, 0].
				coreMaterial.SetTextureOffset ("_MainTex", new Vector2((Time.time+offset)*-0.5f % 10, (Time.time+offset)*-3 % 10));
				// No random phase is added here, so this scroll runs in step on every crate and
				// wraps at 10.
				GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2((Time.time+0)*0.5f % 10, 0));
			}
		
	}

	public void CrateFloating (bool addDelay, GameObject colliderObject) {

		crateFloating = true;
		GetComponent<Animation>().Play("crateFloating");

		// With addDelay, the object is kept so EnableCollider can ignore collisions with it for a
		// further 0.15 s.
		if (addDelay)
			theColliderObject = colliderObject;
			else
			theColliderObject = null;

		// The tween acts only as a 0.1 s timer before EnableCollider runs.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.1f, "onupdate", "DelayCollider", "onComplete", "EnableCollider"));

	}

	/// <summary>
	/// Receives each tween value and does nothing; both tweens in this class name it as their
	/// onupdate callback.
	/// </summary>
	public void DelayCollider(float theTimer) {
		


	}

	public void EnableCollider() {

		// With a stored object, collisions between it and this crate are suppressed, and a second
		// 0.15 s tween then hands over to DisableIgnore.
		if (theColliderObject) {
			GetComponent<Collider>().enabled = true;
			Physics.IgnoreCollision(GetComponent<Collider>(), theColliderObject.GetComponent<Collider>());
		
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.15f, "onupdate", "DelayCollider", "onComplete", "DisableIgnore"));
		} else {
			GetComponent<Collider>().enabled = true;
			}
		
	}


	public void DisableIgnore() {

		GetComponent<Collider>().enabled = true;
		// Passing false turns collisions back on for the pair; clearing the field ends the chain.
		Physics.IgnoreCollision(GetComponent<Collider>(), theColliderObject.GetComponent<Collider>(), false);
		theColliderObject = null;
	}

	public void CrateExitsTube() {

		// Stopping tweens first keeps a pending EnableCollider from turning the collider back on
		// after it is disabled below.
		iTween.Stop(gameObject);
		crateFloating = false;
		GetComponent<Animation>().CrossFade("crateExitTube", 0.1f);
		GetComponent<Collider>().enabled = false;

	}

	/// <summary>
	/// Works like CrateExitsTube but leaves crateFloating as it was.
	/// </summary>
	public void CrateExitsTubeBottom () {

		iTween.Stop(gameObject);
		GetComponent<Animation>().CrossFade("crateExitTube", 0.1f);
		GetComponent<Collider>().enabled = false;

	}

	public void RobotPickedUpCrate(GameObject theRobot) {

		// Copies the playback time from the robot's clip for its side, so the crate clip starts in
		// step with it; a robot to the left of the crate uses its Right clip.
		if (theRobot.transform.position.x < transform.position.x) {
			GetComponent<Animation>()["cratePickedUpByRobot"].time = theRobot.animation["robotPickUpCrateRight"].time;
		} else {
			GetComponent<Animation>()["cratePickedUpByRobot"].time = theRobot.animation["robotPickUpCrateLeft"].time;
		}
		GetComponent<Animation>().Play("cratePickedUpByRobot");
		
	}

	public void TransitionToCarryCrate (GameObject theRobot) {

		// Syncs to the robot's walking clip time before the cross-fade so crate and robot move
		// together.
		GetComponent<Animation>()["crateRobotWalking"].time = theRobot.animation["robotWalkingWithCrate"].time;
		GetComponent<Animation>().CrossFade("crateRobotWalking", 0.3f);
		
	}

	public void RobotDroppedCrateAnim() {


		GetComponent<Animation>().Play("crateDroppedByRobot");
		
	}

	public void PlayerPickedUpCrate() {

		GetComponent<Animation>().CrossFade("cratePickedUpByPlayer", 0.3f);
		crateGroupScript.TurnFlareOff();

	}

	public void PlayerDroppedCrateAnim() {

		GetComponent<Animation>().Play("crateDroppedByPlayer");

	}

	public void PlayerIdleAnim () {

		GetComponent<Animation>().Play("cratePlayerIdle");

	}

	public void RunWithCrate () {

		GetComponent<Animation>().Play("cratePlayerRunning");

	}

	public void LockCrate (bool playerLocking) {

		if (playerLocking) {
			// Snaps the group to a grid of 4 in x and 7 in y: x 9.1 gives round(2.275) = 2, so 8,
			// and y 17.6 gives round(2.514) = 3, so 21. Mathf.Round sends exact halves to the even
			// integer.
			int xRounded = (int)(Mathf.Round(crateGroup.transform.position.x / 4)*4);
			int yRounded = (int)(Mathf.Round(crateGroup.transform.position.y / 7)*7);
			iTween.MoveTo(crateGroup, iTween.Hash("position", new Vector3(xRounded, yRounded, 0), "time", 0.5f, "islocal", true));
			GetComponent<Animation>().Play("cratePlayerPlacedInHolder");
			} else {
				GetComponent<Animation>().Play("crateLocked");
			}
	}

	public void TurnLockedCrate () {

	}

	public void UpdateColor (int newGroup) {

		group = newGroup;
		// The group is stored even for indices outside 0 to 8, which leave the color unchanged.
		switch (group) {
		case 0: coreMaterial.color = new Color(1,0,0);
		break;
		case 1: coreMaterial.color = new Color(0,1,0);
		break;
		case 2: coreMaterial.color = new Color(0,0,1);
		break;
		case 3: coreMaterial.color = new Color(0.86f,0.89f,0);
		break;
		case 4: coreMaterial.color = new Color(0.64f,0,0.84f);
		break;
		case 5: coreMaterial.color = new Color(0,0.8f,0.84f);
		break;
		case 6: coreMaterial.color = new Color(0.82f,0.82f,0.82f);
		break;
		case 7: coreMaterial.color = new Color(0.39f,0.39f,0.39f);
		break;
		case 8: coreMaterial.color = new Color(1,0.6f,0);
		break;
		}

	}

	public void OnTriggerEnter(Collider collision) {

		// Touching another group or an armed crate explodes both: this crate's group here, and
		// every ExplodeCrate handler on the other object and its children via BroadcastMessage.
		if (collision.gameObject.name == "crateGroup" || collision.gameObject.name == "crateArmed") {
			// Skips its own group and itself.
			if (collision.gameObject != crateGroup && collision.gameObject != gameObject) {
				crateGroupScript.playerScript.PlayExplosionSound(0.25f);
				ExplodeCrate();
				collision.gameObject.BroadcastMessage("ExplodeCrate");
				}
			}
	}

	public void OnCollisionEnter (Collision collision) {

		if (collision.gameObject.name == "player") {
			// && binds tighter than ||, so this reads: rising and below the player, or falling and
			// above it. For example, a rising group at y 10 kills a player at y 12.
			if (crateGroupScript.crateStatus == fallingUp && crateGroup.transform.position.y < collision.gameObject.transform.position.y || 
				crateGroupScript.crateStatus == fallingDown && crateGroup.transform.position.y > collision.gameObject.transform.position.y) {
				collision.gameObject.BroadcastMessage("CrateHitPlayer", gameObject);
				gc.PlayerFailed();
				ExplodeCrate();
				}		
		}
		
		// A robot that owns this crate is never harmed by it.
		if (collision.gameObject.name == "robot" && robotOwner != collision.gameObject) {
			if (crateGroupScript.crateStatus == fallingUp && crateGroup.transform.position.y < collision.gameObject.transform.position.y || 
				crateGroupScript.crateStatus == fallingDown && crateGroup.transform.position.y > collision.gameObject.transform.position.y) {
				collision.gameObject.BroadcastMessage("RobotExplodes");		
				ExplodeCrate();
				}		
		}
		
	}

	public void ExplodeCrate () {
		
		// The flag limits repeat calls, such as broadcasts from both sides of a contact, to one
		// explosion per crate.
		if (!crateExploding) {
			crateExploding = true;
			// The explosion is placed at z 0 whatever the crate's depth.
			Instantiate(crateExplosion, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
			iTween.Stop(crateGroup);
			Destroy(crateGroup);
			}
	}

	public void CrateFalls() {

		GetComponent<Animation>().CrossFade("crateDroppedByPlayerOnCrate", 0.3f);

		
	}

	public void PlayerButtonPressAnim() {

		// Rewinding restarts the press clip even if it is already playing, and PlayQueued returns
		// to idle once it ends.
		gameObject.GetComponent<Animation>().Rewind("cratePlayerIdleButtonPress");
		gameObject.GetComponent<Animation>().Play("cratePlayerIdleButtonPress");
		gameObject.GetComponent<Animation>().PlayQueued("cratePlayerIdle");

	}

	public void TurnFlareOn() {

		// Shown only while the player is in range and active; TurnFlareOff hides it
		// unconditionally.
		if (crateGroupScript.playerInRange && playerController.playerIsActive) crateGroupScript.flare.GetComponent<Renderer>().enabled = true;
		
	}

	public void TurnFlareOff() {

		crateGroupScript.flare.GetComponent<Renderer>().enabled = false;
		
	}

	public void PlayerUpTube () {

		GetComponent<Animation>().CrossFade("crateUpTubeWithPlayer", 0.15f);

	}

	public void PlayerDownTube () {

		GetComponent<Animation>().CrossFade("crateDownTubeWithPlayer", 0.15f);

	}

	public void RobotUpTube () {

		GetComponent<Animation>().CrossFade("crateUpTubeWithRobot", 0.3f);
		
	}

	public void RobotDownTube () {

		GetComponent<Animation>().CrossFade("crateDownTubeWithRobot", 0.3f);

	}

	public void SmokeOnGround () {

		// Each of these local offsets places the smoke for one carrier: ground, player or robot.
		smoke.transform.localPosition = new Vector3(0, 2.5f, -2);


	}

	public void SmokeOnPlayer () {

		smoke.transform.localPosition = new Vector3(-0.6f, 4.34f, -1.8f);


	}

	public void SmokeOnRobot () {

		smoke.transform.localPosition = new Vector3(-0.8f, 3.2f, -1.4f);


	}

	public void PauseCrate () {

		// Clears every slot, so a later unpause restores only the clips playing now.
		for (int s = 0; s < 21; s++) { animSpeed[s] = 0; }

		// A clip already at speed 0 saves 0 as well, so UnpauseCrate treats it as not paused and
		// leaves it alone.
		if (GetComponent<Animation>().IsPlaying("cratePlayerIdle")) {
			animSpeed[0] = GetComponent<Animation>()["cratePlayerIdle"].speed;
			GetComponent<Animation>()["cratePlayerIdle"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("cratePlayerRunning")) {
			animSpeed[1] = GetComponent<Animation>()["cratePlayerRunning"].speed;
			GetComponent<Animation>()["cratePlayerRunning"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("cratePlayerIdle")) {
			animSpeed[2] = GetComponent<Animation>()["cratePlayerIdle"].speed;
			GetComponent<Animation>()["cratePlayerIdle"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("crateIdle")) {
			animSpeed[3] = GetComponent<Animation>()["crateIdle"].speed;
			GetComponent<Animation>()["crateIdle"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("crateEnterTube")) {
			animSpeed[4] = GetComponent<Animation>()["crateEnterTube"].speed;
			GetComponent<Animation>()["crateEnterTube"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("crateExitTube")) {
			animSpeed[5] = GetComponent<Animation>()["crateExitTube"].speed;
			GetComponent<Animation>()["crateExitTube"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("crateFloating")) {
			animSpeed[6] = GetComponent<Animation>()["crateFloating"].speed;
			GetComponent<Animation>()["crateFloating"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("crateExitTubeBottom")) {
			animSpeed[7] = GetComponent<Animation>()["crateExitTubeBottom"].speed;
			GetComponent<Animation>()["crateExitTubeBottom"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("crateRobotWalking")) {
			animSpeed[8] = GetComponent<Animation>()["crateRobotWalking"].speed;
			GetComponent<Animation>()["crateRobotWalking"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("cratePickedUpByRobot")) {
			animSpeed[9] = GetComponent<Animation>()["cratePickedUpByRobot"].speed;
			GetComponent<Animation>()["cratePickedUpByRobot"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("crateDroppedByPlayer")) {
			animSpeed[10] = GetComponent<Animation>()["crateDroppedByPlayer"].speed;
			GetComponent<Animation>()["crateDroppedByPlayer"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("crateDroppedByRobot")) {
			animSpeed[11] = GetComponent<Animation>()["crateDroppedByRobot"].speed;
			GetComponent<Animation>()["crateDroppedByRobot"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("crateLocked")) {
			animSpeed[12] = GetComponent<Animation>()["crateLocked"].speed;
			GetComponent<Animation>()["crateLocked"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("crateDroppedByPlayerOnCrate")) {
			animSpeed[13] = GetComponent<Animation>()["crateDroppedByPlayerOnCrate"].speed;
			GetComponent<Animation>()["crateDroppedByPlayerOnCrate"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("cratePickedUpByPlayer")) {
			animSpeed[14] = GetComponent<Animation>()["cratePickedUpByPlayer"].speed;
			GetComponent<Animation>()["cratePickedUpByPlayer"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("cratePlayerIdleButtonPress")) {
			animSpeed[15] = GetComponent<Animation>()["cratePlayerIdleButtonPress"].speed;
			GetComponent<Animation>()["cratePlayerIdleButtonPress"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("cratePlayerPlacedInHolder")) {
			animSpeed[16] = GetComponent<Animation>()["cratePlayerPlacedInHolder"].speed;
			GetComponent<Animation>()["cratePlayerPlacedInHolder"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("crateUpTubeWithPlayer")) {
			animSpeed[17] = GetComponent<Animation>()["crateUpTubeWithPlayer"].speed;
			GetComponent<Animation>()["crateUpTubeWithPlayer"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("crateDownTubeWithPlayer")) {
			animSpeed[18] = GetComponent<Animation>()["crateDownTubeWithPlayer"].speed;
			GetComponent<Animation>()["crateDownTubeWithPlayer"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("crateUpTubeWithRobot")) {
			animSpeed[19] = GetComponent<Animation>()["crateUpTubeWithRobot"].speed;
			GetComponent<Animation>()["crateUpTubeWithRobot"].speed = 0;
			}

		if (GetComponent<Animation>().IsPlaying("crateDownTubeWithRobot")) {
			animSpeed[20] = GetComponent<Animation>()["crateDownTubeWithRobot"].speed;
			GetComponent<Animation>()["crateDownTubeWithRobot"].speed = 0;
			}

	}


	public void UnpauseCrate() {

		// Restores only nonzero saved speeds, so it has an effect only after PauseCrate; before
		// that, animSpeed holds the zeros from Awake.
		if (animSpeed[0] != 0) {GetComponent<Animation>()["cratePlayerIdle"].speed = animSpeed[0];}
		if (animSpeed[1] != 0) {GetComponent<Animation>()["cratePlayerRunning"].speed = animSpeed[1];}
		if (animSpeed[2] != 0) {GetComponent<Animation>()["cratePlayerIdle"].speed = animSpeed[2];}
		if (animSpeed[3] != 0) {GetComponent<Animation>()["crateIdle"].speed = animSpeed[3];}
		if (animSpeed[4] != 0) {GetComponent<Animation>()["crateEnterTube"].speed = animSpeed[4];}
		if (animSpeed[5] != 0) {GetComponent<Animation>()["crateExitTube"].speed = animSpeed[5];}
		if (animSpeed[6] != 0) {GetComponent<Animation>()["crateFloating"].speed = animSpeed[6];}
		if (animSpeed[7] != 0) {GetComponent<Animation>()["crateExitTubeBottom"].speed = animSpeed[7];}
		if (animSpeed[8] != 0) {GetComponent<Animation>()["crateRobotWalking"].speed = animSpeed[8];}
		if (animSpeed[9] != 0) {GetComponent<Animation>()["cratePickedUpByRobot"].speed = animSpeed[9];}
		if (animSpeed[10] != 0) {GetComponent<Animation>()["crateDroppedByPlayer"].speed = animSpeed[10];}
		if (animSpeed[11] != 0) {GetComponent<Animation>()["crateDroppedByRobot"].speed = animSpeed[11];}
		if (animSpeed[12] != 0) {GetComponent<Animation>()["crateLocked"].speed = animSpeed[12];}
		if (animSpeed[13] != 0) {GetComponent<Animation>()["crateDroppedByPlayerOnCrate"].speed = animSpeed[13];}
		if (animSpeed[14] != 0) {GetComponent<Animation>()["cratePickedUpByPlayer"].speed = animSpeed[14];}
		if (animSpeed[15] != 0) {GetComponent<Animation>()["cratePlayerIdleButtonPress"].speed = animSpeed[15];}
		if (animSpeed[16] != 0) {GetComponent<Animation>()["cratePlayerPlacedInHolder"].speed = animSpeed[16];}
		if (animSpeed[17] != 0) {GetComponent<Animation>()["crateUpTubeWithPlayer"].speed = animSpeed[17];}
		if (animSpeed[18] != 0) {GetComponent<Animation>()["crateDownTubeWithPlayer"].speed = animSpeed[18];}
		if (animSpeed[19] != 0) {GetComponent<Animation>()["crateUpTubeWithRobot"].speed = animSpeed[19];}
		if (animSpeed[20] != 0) {GetComponent<Animation>()["crateDownTubeWithRobot"].speed = animSpeed[20];}

	}
}
