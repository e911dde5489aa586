/*
 * Runs the gameplay state machine of one crate: standing, falling down or up a tube, locked,
 * carried by the player or carried by a robot, stored as ints in crateStatus. FixedUpdate converts
 * the position to a tile (x / 4, y / 7) and reads gc.tileData. From that it moves a travelling
 * crate at tubeSpeed, stops it where the tube ends, or sends a waiting crate into a tube.
 * Ownership is a handshake: PlayerWantsToOwn or RobotWantsToOwn claims a standing crate and grants
 * permission, then the pick-up and drop methods reposition the crate and hand animation to
 * crateScript. Locking updates this object, crateScript and gc.
 */
using UnityEngine;

[System.Serializable]
public class crateGroup : MonoBehaviour
{
	public GameObject crate;
	public crate crateScript;
	public GameObject shadow;
	public int group;
	public GameObject flare;
	public GameObject smoke;
	public bool armed;
	
	/// <summary>
	/// Start sets this to 0, and a crate enters a tube only while it is 0.
	/// </summary>
	public int tubeBlocked;
	/// <summary>
	/// Holds one of the six state ints below; standing is 0 by default initialisation.
	/// </summary>
	public int crateStatus;
	/// <summary>
	/// Units per second along a tube. With a 0.02 s physics step, a crate moves 0.4 per
	/// FixedUpdate.
	/// </summary>
	private float tubeSpeed = 20;
	private int standing;
	private int fallingDown = 1;
	private int fallingUp = 2;
	private int locked = 3;
	private int playerCarried = 4;
	private int robotCarried = 5;
	
	public GameObject robotOwner;
	
	public AudioClip crateTubeSound;
	public AudioClip crateLockedSound;
	
	public int crateX;
	public int crateY;
	public GameObject crateButton;
	
	public gc gc;
	public GameObject playerObject;
	public playerController playerScript;
	/// <summary>
	/// Set by PlayerInRangeTrue and PlayerInRangeFalse. Each move into a tube or a fall clears it
	/// and removes this crate from the player's available crates.
	/// </summary>
	public bool playerInRange;
	
	/// <summary>
	/// Records that the flare was paused, so the pause and unpause messages go out once per pause
	/// rather than on every step.
	/// </summary>
	public bool flarePaused;
	
	public void Start()
	{
		GameObject checkGC = GameObject.Find("gameController");
		if(checkGC != null){
			gc = (gc) checkGC.GetComponent("gc");
			playerObject = GameObject.Find("player");
			playerScript = (playerController)playerObject.GetComponent("playerController");
		} 
	
		tubeBlocked = 0;
		crateStatus = standing;
		
		robotOwner = null;
		armed = false;
		// The smoke stays hidden until ArmCrate.
		smoke.SetActiveRecursively(false);
		
		flarePaused = false;
	}
	
	public void Update() 
	{
	
	}

	public void FixedUpdate() 
	{
		// While gameplay is paused nothing moves. The flare is paused only on the first paused
		// step.
		if(gc.gameplayPaused){
			if(!flarePaused){
				flarePaused = true;
				if(flare.active){
				flare.SendMessage("PauseFlare");
				}
			}
		} else {
			
		
		// Tiles are 4 units wide and 7 high. For example, position (9.8, 13.6) rounds to tile (2,
		// 2).
		int curX = (int) Mathf.Round(transform.position.x / 4);
		int curY = (int) Mathf.Round(transform.position.y / 7);

		if(flarePaused){
			flarePaused = false;
			if(flare.active){
				flare.SendMessage("UnpauseFlare");
			}
		}
		
		// A crate falling down stops once its tile has layers 3 and 2 both at -1 and it is within
		// 0.3 of the tile's base height or below it. The "below" test catches a crate that
		// overshot in a single step.
		if(crateStatus == fallingDown){
			if(gc.tileData[curX, curY, 3] == -1 && gc.tileData[curX, curY, 2] == -1){
				if(Mathf.Abs(transform.position.y - curY * 7) <= 0.3f || transform.position.y < curY * 7){
					crateStatus = standing;
					collider.enabled = true;
					shadow.active = true;
					// Snapping to the tile base removes any overshoot from the last step before
					// crateScript is told the crate has left the tube.
					transform.position = new Vector3(curX * 4, curY * 7, 0);
					crateScript.CrateExitsTubeBottom();
				}
			}

		} else if(crateStatus == fallingUp){
			// Mirrors the check above for upward travel: both layers must be 1 and the crate must
			// be at or above the tile's height.
			if(gc.tileData[curX, curY, 3] == 1 && gc.tileData[curX, curY, 2] == 1){
				if(Mathf.Abs(transform.position.y - curY * 7) <= 0.3f || transform.position.y > curY * 7){
					crateStatus = standing;
					collider.enabled = true;
					shadow.active = true;
					transform.position = new Vector3(curX * 4, curY * 7, 0);
					crateScript.CrateExitsTube();
				}
			}

		}
		
		// A crate still travelling moves one step. If layer 3 of its tile points the other way, it
		// instead reverses, stops its tweens, leaves player reach and hides the flare.
		if(crateStatus == fallingDown){
			if(gc.tileData[curX, curY, 3] == 1){
				iTween.Stop(gameObject);
				crateStatus = fallingUp;

				if(playerInRange == true){
					playerInRange = false;
					playerScript.RemoveCrateAvailable(gameObject);
				}

				flare.renderer.enabled = false;
				transform.position = new Vector3(transform.position.x, transform.position.y + tubeSpeed * Time.deltaTime, transform.position.z);
			
			} else {
				transform.position = new Vector3(transform.position.x, transform.position.y - tubeSpeed * Time.deltaTime, transform.position.z);
			}
		} else if(crateStatus == fallingUp){
			if(gc.tileData[curX, curY, 3] == -1){
				iTween.Stop(gameObject);
				crateStatus = fallingDown;
				if(playerInRange == true){
					playerInRange = false;
					playerScript.RemoveCrateAvailable(gameObject);
				}

				flare.renderer.enabled = false;

				transform.position = new Vector3(transform.position.x, transform.position.y - tubeSpeed * Time.deltaTime, transform.position.z);
				
			
			} else {
				transform.position = new Vector3(transform.position.x, transform.position.y + tubeSpeed * Time.deltaTime, transform.position.z);
			}
		} else if(gc.tileData[curX, curY, 0] == 4 && tubeBlocked == 0 && crateStatus != playerCarried){
			if(Mathf.Abs(curX * 4 - transform.position.x) < 0.4f){
				// The tube must not end on this tile: layer 2 must differ from the direction in
				// layer 3. The drop methods use the same rule. Because && binds tighter than ||,
				// each direction is tested as a pair.
				if(gc.tileData[curX, curY, 3] == -1 && gc.tileData[curX, curY, 2] != -1 || gc.tileData[curX, curY, 3] == 1 && gc.tileData[curX, curY, 2] != 1){	
					if(gc.tileData[curX, curY, 0] == 4 && this.gameObject.name != "crateFalling") {
						bool movingFloor = false;
						GameObject newFloor = null;
						// A robot-carried crate is detached and its robot is told it lost the
						// crate. The tile is then recomputed from the robot's position, and the
						// crate is placed 2.5 above it.
						if(robotOwner){
							collider.enabled = false;
							iTween.Stop(gameObject);
							robotOwner.BroadcastMessage("LostCrate");
							transform.parent = null;
							
							movingFloor = true;
							newFloor = robotOwner;
							curX = (int) Mathf.Round(robotOwner.transform.position.x / 4);
							curY = (int) Mathf.Round(robotOwner.transform.position.y / 7);
							transform.position = new Vector3(curX*4, curY*7 + 2.5f, 0);
							robotOwner = null;
						} else {
							collider.enabled = false;
							transform.position = new Vector3(curX*4, curY*7, 0);
						}
						
						// Rotation is zeroed so the crate travels upright, whatever angle it was
						// carried at.
						transform.eulerAngles = new Vector3(0,0,0);
						shadow.active = false;
						
						// Layer 3 gives the direction: 1 sends the crate up, and any other value
						// sends it down.
						if(gc.tileData[curX, curY, 3] == 1){
							audio.PlayOneShot(crateTubeSound);
							crateStatus = fallingUp;
						} else {
							audio.PlayOneShot(crateTubeSound);
							crateStatus = fallingDown;
						}
						
						if(playerInRange == true){
							playerInRange = false;
							playerScript.RemoveCrateAvailable(gameObject);
						}
						

						

						flare.renderer.enabled = false;
						
						
						// crateScript learns whether the crate came off the robot, which is passed
						// along, or off a fixed tile, which passes null.
						if(movingFloor){
							crateScript.CrateFloating(true, newFloor);
						} else {
							crateScript.CrateFloating(false, null);
						}
						
					}
				}
			}
		}
		}
	}

	public void UpdateColor(int newGroup){
		group = newGroup;
	}

	/// <summary>
	/// Locks the crate into the holder at tile crateLoc. The crate and the holder from
	/// gc.tileObject each get a squash (0.15 s), a stretch (delayed 0.15 s) and a settle (delayed
	/// 0.3 s, lasting 0.2 s), so the three tweens play back to back over 0.5 s. Meanwhile the crate
	/// slides to 1 above the tile at z 2.5.
	/// </summary>
	public void RobotLockCrate(Vector2 crateLoc)
	{
		GameObject button = gc.tileObject[(int) crateLoc.x, (int) crateLoc.y];

		iTween.ScaleTo(
		gameObject, 
			iTween.Hash(
				"scale", new Vector3(1.2f, 0.5f, 1),
				"time", 0.15f, "islocal", true, "easetype", "easeinoutsine")
				);
		iTween.ScaleTo(
			gameObject, iTween.Hash(
				"scale",new Vector3(0.8f, 1.2f, 1),
				"delay", 0.15f, 
				"time",0.15f, "islocal", true, "easetype", "easeinoutsine")
				);
		iTween.ScaleTo(
			gameObject, iTween.Hash(
				"scale",new Vector3(1,  1, 1),
				"delay", 0.3f, 
				"time", 0.2f, "islocal", true, "easetype", "easeoutback")
				);
		
		iTween.ScaleTo(
			button, iTween.Hash(
				"scale", new Vector3(1.2f, 0.5f, 1),
				"time", 0.15f, "islocal", true,	"easetype", "easeinoutsine"));
		iTween.ScaleTo(
			button, iTween.Hash(
				"scale", new Vector3(0.8f, 1.2f, 1),
				"delay", 0.15f, "time", 0.15f, "islocal", true,	"easetype", "easeinoutsine"));
		iTween.ScaleTo(
			button, iTween.Hash(
				"scale", new Vector3(1, 1, 1),
				"delay",0.3f, "time", 0.2f, "islocal", true, "easetype", "easeoutback"));
		
		transform.eulerAngles = new Vector3(0,0,0);

		
		iTween.MoveTo(
			gameObject,
				iTween.Hash(
					"position", new Vector3(crateLoc.x * 4, crateLoc.y * 7 + 1, 2.5f),
					"time", 0.3f, "islocal", true)
					);
			
		// The locked status is written both here and in crateScript. The holder tile's layer 1
		// becomes -1, and the drop methods compare that layer against group.
		crateStatus = locked;
		crateScript.crateStatus = locked;
		crateScript.LockCrate(false);
		gc.LockCrate();
		gc.tileData[(int) crateLoc.x, (int) crateLoc.y, 1] = -1;
	}
	
	/// <summary>
	/// Uses the same tweens, move and bookkeeping as RobotLockCrate, except that
	/// crateScript.LockCrate receives true instead of false.
	/// </summary>
	public void PlayerLockCrate(Vector2 crateLoc)
	{
		GameObject button = gc.tileObject[(int) crateLoc.x, (int) crateLoc.y];
		
		iTween.ScaleTo(
		gameObject, iTween.Hash(
			"scale", new Vector3(1.2f, 0.5f, 1), "time", 0.15f, "islocal", true, "easetype", "easeinoutsine")
			);
		iTween.ScaleTo(
			gameObject, iTween.Hash(
				"scale",new Vector3(0.8f, 1.2f, 1), "delay", 0.15f, "time", 0.15f, "islocal", true, "easetype", "easeinoutsine")
				);
		iTween.ScaleTo(
			gameObject, iTween.Hash(
			"scale", new Vector3(1,  1, 1), "delay", 0.3f, "time", 0.2f, "islocal", true,  "easetype", "easeoutback"));
		
		iTween.ScaleTo(
			button, iTween.Hash(
				"scale", new Vector3(1.2f, 0.5f, 1), "time", 0.15f, "islocal", true, "easetype", "easeinoutsine")
				);
		iTween.ScaleTo(
			button, iTween.Hash(
				"scale", new Vector3(0.8f, 1.2f, 1), "delay", 0.15f, 
				"time",	0.15f, "islocal", true, "easetype", "easeinoutsine")
				);
		iTween.ScaleTo(
			button, iTween.Hash(
				"scale", new Vector3(1,  1, 1), "delay", 0.3f, "time", 0.2f, "islocal", true, "easetype", "easeoutback")
				);
		
		transform.eulerAngles = new Vector3(0,0,0);
		
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(crateLoc.x * 4, crateLoc.y * 7 + 1, 2.5f), "time", 0.3f, "islocal", true));
		crateStatus = locked;
		crateScript.crateStatus = locked;
		crateScript.LockCrate(true);
		gc.LockCrate();
		gc.tileData[(int) crateLoc.x, (int) crateLoc.y, 1] = -1;
	}

	/// <summary>
	/// Only a standing crate can be claimed. The status changes before permission is granted, so
	/// any later claim by the player or a robot is refused.
	/// </summary>
	public void PlayerWantsToOwn(){
		if(crateStatus == standing){
			crateStatus = playerCarried;
			playerScript.PermissionToOwnCrate(gameObject);
		}
	}
	
	public void PlayerPickedUpCrate()
	{
		crateStatus = playerCarried;
		// This 0-to-1 value tween serves as a 0.3 s timer. WaitingForTimer is its empty update
		// callback, and DisableShadowNow hides the shadow when it ends.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.3f, "onupdate", "WaitingForTimer", "onComplete", "DisableShadowNow"));
		collider.enabled = false;
	}
	
	public void WaitingForTimer(){}
	
	public void DisableShadowNow()
	{
		shadow.active = false;
	}
	
	/// <summary>
	/// Uses the tile the player reports in crateX and crateY, checked in this order. A holder (type
	/// 9) whose layer 1 equals group locks the crate. A type 4 tile whose tube does not end there
	/// sends the crate travelling from 2.5 above the tile. Any other tile, including a tube end,
	/// sets the crate down standing.
	/// </summary>
	public void PlayerDroppedCrate(GameObject player)
	{
		int dropTileX = playerScript.crateX;
		int dropTileY = playerScript.crateY;

		// Stops the pick-up tweens, including a pending DisableShadowNow, before the crate is
		// repositioned.
		iTween.Stop(gameObject);
		
		if(group == gc.tileData[dropTileX, dropTileY, 1] && gc.tileData[dropTileX, dropTileY, 0] == 9){

			
			Vector2 crateLoc = new Vector2(dropTileX, dropTileY);
			PlayerLockCrate(crateLoc);
			// The player's crateAvailable is cleared both on lock and on tube entry.
			playerScript.crateAvailable = null;
			
			
			playerScript.DropCrateInHolderAnim();
			audio.PlayOneShot(crateLockedSound);
		} else if(gc.tileData[dropTileX, dropTileY, 0] == 4) {
			if(gc.tileData[dropTileX, dropTileY, 3] == -1 && gc.tileData[dropTileX, dropTileY, 2] != -1 || gc.tileData[dropTileX, dropTileY, 3] == 1 && gc.tileData[dropTileX, dropTileY, 2] != 1){
				if(gc.tileData[dropTileX, dropTileY, 0] == 4) {
					transform.position = new Vector3(dropTileX*4, dropTileY*7 + 2.5f, 0);
					transform.eulerAngles = new Vector3(0,0,0);
					
					if(gc.tileData[dropTileX, dropTileY, 3] == 1){
						audio.PlayOneShot(crateTubeSound);
						crateStatus = fallingUp;
					} else {
						audio.PlayOneShot(crateTubeSound);
						crateStatus = fallingDown;
					}
					
					if(playerInRange == true){
						playerInRange = false;
						playerScript.RemoveCrateAvailable(gameObject);
					}
					
					flare.renderer.enabled = false;
					
					playerScript.crateAvailable = null;
					
					// The player object is passed as the object the crate left.
					crateScript.CrateFloating(true, playerObject);
				}
			} else {
				transform.position = new Vector3(dropTileX*4, dropTileY*7, 0);
				crateScript.PlayerDroppedCrateAnim();

				crateStatus = standing;

				shadow.active = true;
				collider.enabled = true;
				
			}

		} else {
			transform.position = new Vector3(dropTileX*4, dropTileY*7, 0);
			crateScript.PlayerDroppedCrateAnim();
			// Only this plain-tile branch calls TurnFlareOff.
			TurnFlareOff();

			crateStatus = standing;

			shadow.active = true;
			collider.enabled = true;
		}
		

	}
	
	/// <summary>
	/// Follows the same decision order as PlayerDroppedCrate. Here the tile comes from the crate's
	/// own rounded position, and every branch sets robotOwner to null.
	/// </summary>
	public void RobotDroppedCrate(GameObject theRobot)
	{
		
		iTween.Stop(gameObject);
		float curX = Mathf.Round(transform.position.x / 4);
		float curY = Mathf.Round(transform.position.y / 7);
		
		// A robot lock uses a different offset (z -2.5, y -0.15) from PlayerLockCrate.
		if(group == gc.tileData[(int) curX, (int) curY, 1] && gc.tileData[(int) curX,(int) curY, 0] == 9){
			transform.eulerAngles = new Vector3(0,0,0);
			iTween.MoveTo(gameObject, iTween.Hash(
				"position", new Vector3(curX * 4, curY * 7 - 0.15f, -2.5f), "time", 0.3f, "islocal", true));
			
			crateStatus = locked;
			crateScript.crateStatus = locked;
			crateScript.RobotDroppedCrateAnim();
			// The robot is told the crate is not available in the lock and tube branches, but not
			// when the crate is set down on a plain tile.
			theRobot.BroadcastMessage("CrateNotAvailable");
			robotOwner = null;
			audio.PlayOneShot(crateLockedSound);
			
			gc.LockCrate();
			// As in the lock methods, the holder tile's layer 1 is set to -1.
			gc.tileData[(int) curX, (int) curY, 1] = -1;

		} else if(gc.tileData[(int) curX,(int) curY, 0] == 4) {
			if(gc.tileData[(int) curX,(int) curY, 3] == -1 && gc.tileData[(int) curX,(int) curY, 2] != -1 || gc.tileData[(int) curX,(int) curY, 3] == 1 && gc.tileData[(int) curX,(int) curY, 2] != 1){
				if(gc.tileData[(int) curX,(int) curY, 0] == 4) {
					transform.position = new Vector3(curX*4, curY*7 + 2.5f, 0);
					transform.eulerAngles = new Vector3(0,0,0);
					
					if(gc.tileData[(int) curX,(int) curY, 3] == 1){
						audio.PlayOneShot(crateTubeSound);
						crateStatus = fallingUp;
					} else {
						audio.PlayOneShot(crateTubeSound);
						crateStatus = fallingDown;
					}
					
					if(playerInRange == true){
						playerInRange = false;
						playerScript.RemoveCrateAvailable(gameObject);
					}
					
					flare.renderer.enabled = false;
					
					
					
					theRobot.BroadcastMessage("CrateNotAvailable");
					crateScript.CrateFloating(true, theRobot);
				}
			} else {
				transform.position = new Vector3(curX*4, curY*7, 0);
				crateScript.RobotDroppedCrateAnim();
				crateStatus = standing;
	
				shadow.active = true;
				collider.enabled = true;
				
			}
			robotOwner = null;

		} else {
			transform.position = new Vector3(curX*4, curY*7, 0);
			crateScript.RobotDroppedCrateAnim();
			crateStatus = standing;

			shadow.active = true;
			collider.enabled = true;

			robotOwner = null;
		}
	}
	
	/// <summary>
	/// A standing crate becomes robotCarried and records its owner. Only then does the robot
	/// receive permission and this crate's group.
	/// </summary>
	public void RobotWantsToOwn(GameObject theRobot)
	{
		if(crateStatus == standing){
			crateStatus = robotCarried;
			robotOwner = theRobot;
			theRobot.BroadcastMessage("PermissionToOwnCrate", gameObject);
			theRobot.BroadcastMessage("UpdateCrateGroup", group);
		}
	}
	
	public void RobotPickedUpCrate(GameObject theRobot)
	{
		iTween.Stop(gameObject);
		crateStatus = robotCarried;

		shadow.active = false;
		collider.enabled = false;
	
		// After a 0.2 s delay, local position goes to zero over 0.3 s and local rotation goes to
		// zero over 0.5 s.
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", new Vector3(0,0,0), 
			"time", 0.3f, "islocal", true, "delay", 0.2f));
		iTween.RotateTo(gameObject, iTween.Hash(
			"rotation", new Vector3(0,0,0), "time", 0.5f, "islocal", true, "delay", 0.2f));
		
	}
	
	/// <summary>
	/// A locked crate ignores this. Any other crate leaves player reach, hides its flare and lets
	/// crateScript play the fall. A 5 s value tween then acts as a timer whose completion calls
	/// KillCrate.
	/// </summary>
	public void CrateFalling()
	{
		if(crateStatus != locked){
			if(playerInRange == true){
				playerInRange = false;
				playerScript.RemoveCrateAvailable(gameObject);
			}
			
			flare.renderer.enabled = false;
			crateScript.CrateFalls();


			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 5, "onupdate", "CrateFallUpdate", "onComplete", "KillCrate"));
		}
	}
	
	public void CrateFallUpdate(){}
	
	public void KillCrate () {
		iTween.Stop(gameObject);
		Destroy(gameObject);
	}
	
	public void TurnFlareOn()
	{
		// The flare shows only while the player is in range and the crate model is playing neither
		// the player drop animation nor the pick-up animation.
		if(playerInRange && !this.crate.animation.IsPlaying("crateDroppedByPlayer") && !this.crate.animation.IsPlaying("cratePickedUpByPlayer")){
			flare.renderer.enabled = true;
		}
	}
	
	public void TurnFlareOff()
	{
		flare.renderer.enabled = false;
	}
	
	public void PlayerInRangeTrue()
	{
		playerInRange = true;
	}
	
	public void PlayerInRangeFalse()
	{
		playerInRange = false;
	}
	
	/// <summary>
	/// Rounds the cage's position to a tile as FixedUpdate does, and asks the cage to light its
	/// flare only when that tile's layer 1 equals this crate's group.
	/// </summary>
	public void CrateCageFlareOn(GameObject crateCageObject)
	{
		if(group == gc.tileData[
			(int) Mathf.Round(crateCageObject.transform.position.x / 4), 
			(int) Mathf.Round(crateCageObject.transform.position.y / 7), 
			1]
			){
			crateCageObject.SendMessage("TurnFlareOn");
		}
		
		
	}
	
	public void RenderOff()
	{
		crate.renderer.enabled = false;
	}
	
	public void RenderOn()
	{
		crate.renderer.enabled = true;
	}
	
	/// <summary>
	/// Arming renames the object to crateArmed and shows the smoke at a fixed local offset.
	/// </summary>
	public void ArmCrate()
	{
		name = "crateArmed";
		armed = true;
		smoke.SetActiveRecursively(true);
		smoke.transform.localPosition = new Vector3(-0.6f, 4.34f, -1.8f);
	}

	/// <summary>
	/// EnterSleep and ExitSleep pause and resume both crateScript and the iTweens on this object.
	/// </summary>
	public void EnterSleep(){
		crateScript.PauseCrate();
		iTween.Pause(gameObject);
	}
	
	public void ExitSleep(){
		crateScript.UnpauseCrate();
		iTween.Resume(gameObject);
	}
	
	public void StopAnimation(){
		crate.animation.Stop();
		iTween.Stop(gameObject);
	}
	
	/// <summary>
	/// Parents the crate to its robot only if one owns it. Either way the local transform is
	/// zeroed, which puts an unparented crate at the world origin.
	/// </summary>
	public void SnapToRobotWalking(){
		crate.animation.CrossFade("crateRobotWalking", 0.1f);
		if(robotOwner){
			transform.parent = robotOwner.transform;
		}
		transform.localPosition = new Vector3(0,0,0);
		transform.localEulerAngles = new Vector3(0,0,0);
	}

	/// <summary>
	/// Detaches the crate from any parent before crateScript explodes it.
	/// </summary>
	public void PlayerSetOffCrate(){
		transform.parent = null;
		crateScript.ExplodeCrate();
	}
}
