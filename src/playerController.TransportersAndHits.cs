/*
 * Part of the player MonoBehaviour: walking through transporters, the failure events, clearing
 * edge-contact flags, and picking a target transporter for the cursor. EnterTransporter runs as a
 * per-frame coroutine that turns and centres the player, walks along +z to z 4.5, then starts
 * ExitTransporter, which teleports to the other entry of gc.transporterList and walks back to z 0
 * before going idle. Each hit handler sets its own flag, calls the local PlayerFailed with the
 * current position, sets gc.failOnLadder to 1 and then calls gc.PlayerFailed. The three Check
 * methods start from the tile of gc.destinationTransporter (x/4, y/7), scan gc.tileData for cells
 * whose first layer holds 20, and on the first hit replace gc.destinationTransporter and move the
 * cursor there.
 */
using UnityEngine;
using System.Collections;

public partial class playerController : MonoBehaviour {
	
	public IEnumerator EnterTransporter () {
		// Captures the column at entry; transpX * 4 is the world x the player is pulled toward
		// each frame below.
		int transpX = playerX;
		playerStatus = transporting;
		enteringTransporter = true;
		leavingTransporter = false;
		
		// Played once, before the loop, so pausing does not replay it.
		audio.PlayOneShot(transporterSound);
		
		// Runs until the z check below clears the flag; while gameplay is paused the body is
		// skipped but the coroutine still yields every frame, so it simply stalls.
		while (enteringTransporter) {
			if (!gc.gameplayPaused) {
				// Rotate the player from whatever current Y angle to 180.
				
				// If not equal to 180, and not within 30 degrees of 180.
				if ((transform.eulerAngles.y != 180) && (!(Mathf.Abs(transform.eulerAngles.y-180) < 30))) {
					// If Y is less then 180.
					if (!(transform.eulerAngles.y >= 180)) {
						// Turns 30 degrees per unpaused frame toward 180; e.g. y 90 becomes 120,
						// then 150, which is inside the 30-degree band, so the else branch snaps
						// it to 180.
						transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + 30, transform.eulerAngles.z);
						
						
					// Otherwise Y is greater than 180.
					} else {
					
						transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y - 30, transform.eulerAngles.z);
						
					}
				// Otherwise it's 180 or is within 30 degrees of 180.
				} else {
					transform.eulerAngles = new Vector3(transform.eulerAngles.x, 180, transform.eulerAngles.z);
				}
				
				
				// crateOwned is tested through Unity's object-to-bool conversion; the crate is
				// told to run only when the crossfade actually starts, not every frame.
				if (crateOwned && !animation.IsPlaying("runningWithCrate")) {
					animation.CrossFade("runningWithCrate", 0.3f);
					if (crateOwned != null) {
                        crateOwned.BroadcastMessage("RunWithCrate");
                    }
				}
                if (!crateOwned && !animation.IsPlaying("running")) {
					animation.CrossFade("running", 0.3f);
				}
				
				// If player is past the middle, move towards middle.
				if (!(transform.position.x <= transpX * 4)) {
					// Closes a quarter of the remaining gap each frame; e.g. transpX 3 gives
					// target 12, so x 14 goes to 13.5, then 13.125, approaching 12 without a fixed
					// frame count.
					rigidbody.transform.position = new Vector3(rigidbody.transform.position.x - ((transform.position.x - transpX * 4)*.25f), rigidbody.transform.position.y, rigidbody.transform.position.z);
				
				// If player is short of the middle, move towards middle.
				} else if (!(transform.position.x >= transpX * 4)) {
					rigidbody.transform.position = new Vector3(rigidbody.transform.position.x + ((transpX * 4 - transform.position.x)*.25f), rigidbody.transform.position.y, rigidbody.transform.position.z);
				}
				
				// Forward speed is twice playerMoveDistance per second, scaled by frame time.
				rigidbody.transform.position = new Vector3(rigidbody.transform.position.x, rigidbody.transform.position.y, rigidbody.transform.position.z + (2 * playerMoveDistance * Time.deltaTime));	
				
				// When player reaches the middle, switch to "leaving" transporter.
				
				if (rigidbody.transform.position.z >= 4.5f) {
					enteringTransporter = false;
					
					// ExitTransporter runs as its own coroutine; this one ends on its next
					// iteration because the flag is now false.
					StartCoroutine(ExitTransporter());
				}
				
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Coroutine for the second half of the trip, started from EnterTransporter; it needs
	/// gc.transporterList to hold at least two entries and playerX/playerY still to name the entry
	/// tile.
	/// </summary>
	public IEnumerator ExitTransporter () {
        
        int transpX;
        int transpY;

        // Takes entry 0 unless entry 0 sits on the player's current tile, in which case entry 1 is
        // the destination.
        if (Mathf.Round(gc.transporterList[0].transform.position.x/4) != playerX || Mathf.Round(gc.transporterList[0].transform.position.y/7) != playerY  ) {
            // The casts truncate the world position to int before it is stored.
            transpX = (int)gc.transporterList[0].transform.position.x;
            transpY = (int)gc.transporterList[0].transform.position.y;
        } else {
            transpX = (int)gc.transporterList[1].transform.position.x;
            transpY = (int)gc.transporterList[1].transform.position.y;
        }
        
        // transpX/4 is integer division, so it truncates before Mathf.Round sees it; e.g. x 14
        // gives 3, not 3.5 rounded to 4.
        playerX = (int)Mathf.Round(transpX/4);
        playerY = (int)Mathf.Round(transpY/7);
        
		playerStatus = transporting;
		leavingTransporter = true;
		// Faces yaw 0, the opposite of the 180 used on entry, so the player walks back out toward
		// the camera side.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, 0, transform.eulerAngles.z);
		
		// Jumps straight to the destination at z 4.5 with no transition.
		transform.position = new Vector3(transpX, transpY, 4.5f);
		
		while (leavingTransporter) {
			if (!gc.gameplayPaused) {
				// Same crate and run animation logic as on entry, with a shorter 0.1 crossfade.
				if (crateOwned && !animation.IsPlaying("runningWithCrate")) {
					animation.CrossFade("runningWithCrate", 0.1f);
					if (crateOwned != null) {
                        crateOwned.BroadcastMessage("RunWithCrate");
					}
                } else if (!crateOwned && !animation.IsPlaying("running")) {
					animation.CrossFade("running", 0.1f);
				}
				
				// Moves along -z at the same speed EnterTransporter used along +z.
				rigidbody.transform.position = new Vector3(rigidbody.transform.position.x, rigidbody.transform.position.y, rigidbody.transform.position.z - (2 * playerMoveDistance * Time.deltaTime));	
				
				// Ends once z is at or below 0; z is not clamped, so it may stop slightly below 0.
				if (!(rigidbody.transform.position.z > 0)) {
					if (crateOwned) {
						animation.CrossFade("idleWithCrate", 0.1f);
						if (crateOwned != null) {
                            crateOwned.BroadcastMessage("PlayerIdleAnim");
						
                        }
					} else {
						animation.CrossFade("idle", 0.1f);
					}
					// Resets the z rotation to 0; the yaw set on entry to this coroutine is kept.
					transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
					leavingTransporter = false;
					playerStatus = idle;
					
					// currentAnim is assigned after GoIdle returns, so "idle" is what it holds
					// afterwards.
					GoIdle();
					
					currentAnim = "idle";
				}
			}
			
			yield return null;
		}
	}
	
	
	//------------
	// ON EVENTS
	//------------
	
	
	public void PlayerZapped (){
		// Unlike the crushed, crate, meteor and bomb handlers, this one leaves the collider
		// enabled.
		audio.PlayOneShot (zappedSound);
        zapped = true;
		
		PlayerFailed(transform.position);
        
        // In every handler gc.failOnLadder is set to 1 before gc.PlayerFailed is called.
        gc.failOnLadder = 1;
        gc.PlayerFailed();
    }
	
	public void PlayerCrushed (){
        // Debug output to the Unity console.
        print("player crushed");
        crushed = true;
        // Same component as the collider property used in the other handlers.
        gameObject.collider.enabled = false;
		
		PlayerFailed(transform.position);
		
        gc.failOnLadder = 1;
        gc.PlayerFailed();
	}
	
	public void CrateHitPlayer(GameObject theCrate) {
		if (crateOwned) {
			// Any carried crate is dropped before the explosion effects and the failure calls.
			DropCrate();
		}
        
        gc.ShakeCamera(1, 1);
		audio.PlayOneShot(explosionSound);
		
		// 1800 degrees is five full turns, so the yaw that results is equivalent to 0.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, 1800, transform.eulerAngles.z);
		// Flag for this failure cause, set before PlayerFailed runs.
		crated = true;
		
		collider.enabled = false;
		
		PlayerFailed(transform.position);
		
        gc.failOnLadder = 1;
        gc.PlayerFailed();
	}
	
	public void MeteorHitPlayer(GameObject theMeteor) {
		// Check to see if crateOwned named "crateArmed"
		if (crateOwned && crateOwned.name == "crateArmed") {
			gc.ShakeCamera(1, 1);
			theMeteor.SendMessage("DestroyMeteor");
			crateOwned.SendMessage("PlayerSetOffCrate");
			crateOwned.transform.parent = null;
			crateOwned = null;
			
			
		}
		// Faces yaw 270 when the meteor is at greater x than the player, otherwise 90, including
		// when both share the same x.
		if(theMeteor.transform.position.x > transform.position.x) {
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, 270, transform.eulerAngles.z);
		}
		else {
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, 90, transform.eulerAngles.z);
		}
		
		collider.enabled = false;
		
		meteored = true;
		
		PlayerFailed(transform.position);
		
        gc.failOnLadder = 1;
        gc.PlayerFailed();
	}
	
	public void PlayerBombed() {
		if (crateOwned) {
			// The crate is only unparented and released here; DropCrate is not called.
			crateOwned.transform.parent = null;
			crateOwned = null;
		}
		
		collider.enabled = false;
		
		bombed = true;
		
		PlayerFailed(transform.position);
		
        gc.failOnLadder = 1;
        gc.PlayerFailed();
		
	}
	
	/// <summary>
	/// Clears an edge-contact flag once the player has moved past the object; objectX is compared
	/// with the player's world x. E.g. player x 10 and objectX 8 clears touchingLeftEdge only;
	/// equal values clear neither.
	/// </summary>
	public void CollisionCleared(int objectX) {
		if (!(transform.position.x <= objectX)) {
	    	if (touchingLeftEdge) {
                touchingLeftEdge = false;
            }
		}
		
		if (!(transform.position.x >= objectX)) {
			if (touchingRightEdge) {
                touchingRightEdge = false;
            }
		}
	}
	
	// Check square above player for transporter.
	public void CheckUpForTransporter() {
        // Order of search: rows above from tileY+1 upward, checking at each row the same column
        // and then columns at offsets 1 and 2; then the same rows at offsets 3 and up; then rows
        // from the bottom up to tileY-1 in the same two passes. Row 0 never matches because of the
        // YindexUp != 0 test.
        bool found = false; // Set once a transporter has been found
		// Exactly one of the four direction flags is left true.
		transporterUp = true;
		transporterDown = false;
		transporterLeft = false;
		transporterRight = false;
		
        // The origin is the currently targeted transporter, not the player, so each call moves
        // onward from the last pick.
        int tileX = (int)Mathf.Round(gc.destinationTransporter.transform.position.x/4); // Get current x tile
		int tileY = (int)Mathf.Round(gc.destinationTransporter.transform.position.y/7); // Get current y tile
		
		int Yindex;
		int YindexUp;
		int YindexSide;
		
		// Search from directly above player to top of structure.
		for (Yindex = tileY + 1; Yindex < gc.maxY; Yindex++) {
			if (found) {
				break;
			}
			YindexUp = Yindex;
			if (YindexUp > gc.maxY - 1) {
				break;
			}
			if (gc.tileData[tileX, YindexUp, 0] == 20 && YindexUp != 0) {
                
				found = true;
				// gc.tileObject is indexed [column, row], matching tileData's first two indices.
				gc.destinationTransporter = gc.tileObject[tileX, YindexUp];
				cursor.SetActiveRecursively(true);
				// Cursor sits at column*4 and row*7+2.5, the same 4 and 7 tile sizes used to
				// derive tileX and tileY.
				cursor.transform.position = new Vector3(tileX*4, (YindexUp*7)+2.5f, 0);
				break;
			}
			// If no transporter found check over 2 either way.
			if (!found) {
                // Order within a row is x-1, x+1, x-2, x+2. Side columns need index > 0 and <
                // maxX-1, so column 0 and the last column are never picked sideways; the break
                // leaves only this inner loop, and the found check at the top of the outer loop
                // ends the scan.
                for (YindexSide = 1; YindexSide <= 2; YindexSide++) {
                    if (!found && (tileX - YindexSide) > 0 && gc.tileData[tileX - YindexSide, YindexUp, 0] == 20 && YindexUp != 0) {
                        
                        found = true;
                        gc.destinationTransporter = gc.tileObject[tileX - YindexSide, YindexUp];
                        cursor.SetActiveRecursively(true);
                        cursor.transform.position = new Vector3((tileX - YindexSide)*4, (YindexUp*7)+2.5f, 0);
                        break;
                        
                    }
                    if (!found && (tileX + YindexSide) < gc.maxX-1 && gc.tileData[tileX + YindexSide, YindexUp, 0] == 20 && YindexUp != 0) {
                        
                        found = true;
                        gc.destinationTransporter = gc.tileObject[tileX + YindexSide, YindexUp];
                        cursor.SetActiveRecursively(true);
                        cursor.transform.position = new Vector3((tileX + YindexSide)*4, (YindexUp*7)+2.5f, 0);
                        break;
                    }
                }
			}
		}
		// Search for 3+ from above.
		if (!found) {
			for (Yindex = tileY + 1; Yindex < gc.maxY; Yindex++) {
				if (found) {
					break;
				}
				YindexUp = Yindex;
				if (YindexUp > gc.maxY - 1) {
					break;
				}
				// Far pass: with tileX 5 and maxX 12 it tries offsets 3 to 10 on each row, left
				// then right; out-of-range sides are just skipped by the bounds tests.
				for (YindexSide = 3; YindexSide < gc.maxX - 1; YindexSide++) {
					if ((tileX - YindexSide) > 0 && gc.tileData[tileX - YindexSide, YindexUp, 0] == 20
							 && YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[tileX - YindexSide, YindexUp];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3((tileX - YindexSide)*4, (YindexUp*7)+2.5f, 0);
						break;
						
					}
					if ((tileX + YindexSide) < gc.maxX-1 && gc.tileData[tileX + YindexSide, YindexUp, 0] == 20 && YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[tileX + YindexSide, YindexUp];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3((tileX + YindexSide)*4, (YindexUp*7)+2.5f, 0);
						break;
					}
				}
			}
		}
		// Search from player below.
		for (Yindex = 0; Yindex < tileY; Yindex++) {
			if (found) {
				break;
			}
			YindexUp = Yindex;
			if (YindexUp > gc.maxY - 1) {
				break;
			}
			if (gc.tileData[tileX, YindexUp, 0] == 20 && YindexUp != 0) {
				
				found = true;
				gc.destinationTransporter = gc.tileObject[tileX, YindexUp];
				cursor.SetActiveRecursively(true);
				cursor.transform.position = new Vector3(tileX*4, (YindexUp*7)+2.5f, 0);
				break;
			}
			if (!found) {
                // Same near-offset order and bounds as the pass above.
                for (YindexSide = 1; YindexSide <= 2; YindexSide++) {
					if (!found && (tileX - YindexSide) > 0 && gc.tileData[tileX - YindexSide, YindexUp, 0] == 20 
							&& YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[tileX - YindexSide, YindexUp];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3((tileX - YindexSide)*4, (YindexUp*7)+2.5f, 0);
						break;
						
					}
					if (!found && (tileX + YindexSide) < gc.maxX-1 
							&& gc.tileData[tileX + YindexSide, YindexUp, 0] == 20 && YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[tileX + YindexSide, YindexUp];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3((tileX + YindexSide)*4, (YindexUp*7)+2.5f, 0);
						break;
					}
				}
			}
		}
		// Search for 3+ from below.
		if (!found) {
			// This last pass has no early break on found. The !found guards stop later
			// hits from overwriting the first one.
			for (Yindex = 0; Yindex < tileY; Yindex++) {
				YindexUp = Yindex;
				if (YindexUp > gc.maxY - 1) {
					return;
				}
                // Only reached when nothing was found; hits nearer the bottom and at smaller
                // offsets win.
                for (YindexSide = 3; YindexSide < gc.maxX-1; YindexSide++) {
					if (!found && (tileX - YindexSide) > 0 && gc.tileData[tileX - YindexSide, YindexUp, 0] == 20 
							&& YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[tileX - YindexSide, YindexUp];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3((tileX - YindexSide)*4, (YindexUp*7)+2.5f, 0);
						break;
						
					}
					if (!found && (tileX + YindexSide) < gc.maxX-1 && gc.tileData[tileX + YindexSide, YindexUp, 0] == 20 
							&& YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[tileX + YindexSide, YindexUp];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3((tileX + YindexSide)*4, (YindexUp*7)+2.5f, 0);
						break;
					}
				}
			}
		}
	}

	// Check square below player for transporter.
	public void CheckDownForTransporter() {
		// Mirror of CheckUpForTransporter: rows below from tileY-1 down to row 1, then far
		// offsets, then wraps from the top row maxY-1 down to tileY+1.
		bool found = false;
		transporterUp = false;
		transporterDown = true;
		transporterLeft = false;
		transporterRight = false;
		
        // As in CheckUpForTransporter, the origin is the current gc.destinationTransporter.
        int tileX = (int)Mathf.Round(gc.destinationTransporter.transform.position.x/4); // Get current x tile
		int tileY = (int)Mathf.Round(gc.destinationTransporter.transform.position.y/7); // Get current y tile
		
		int Yindex;
		int YindexUp;
		int YindexSide;
		
		// Search from directly below player down.
		for (Yindex = (tileY - 1); Yindex >= 0; Yindex--) {
			if (found) {
				break;
			}
			YindexUp = Yindex;
			if (YindexUp < 0) {
				break;
			}
			if (gc.tileData[tileX, YindexUp, 0] == 20 && YindexUp != 0) {
				
				found = true;
				gc.destinationTransporter = gc.tileObject[tileX, YindexUp];
				cursor.SetActiveRecursively(true);
				cursor.transform.position = new Vector3(tileX*4, (YindexUp*7)+2.5f, 0);
				break;
			}
			if (!found) {
                // Order within a row is x-1, x+1, x-2, x+2, with the same column bounds as the
                // upward search.
                for (YindexSide = 1; YindexSide <= 2; YindexSide++) {
                    if (!found && (tileX - YindexSide) > 0 && gc.tileData[tileX - YindexSide, YindexUp, 0] == 20 && YindexUp != 0) {
                        
                        found = true;
                        gc.destinationTransporter = gc.tileObject[tileX - YindexSide, YindexUp];
                        cursor.SetActiveRecursively(true);
                        cursor.transform.position = new Vector3((tileX - YindexSide)*4, (YindexUp*7)+2.5f, 0);
                        break;
                        
                    }
                    if (!found && (tileX + YindexSide) < gc.maxX-1 && gc.tileData[tileX + YindexSide, YindexUp, 0] == 20 && YindexUp != 0) {
                        
                        found = true;
                        gc.destinationTransporter = gc.tileObject[tileX + YindexSide, YindexUp];
                        cursor.SetActiveRecursively(true);
                        cursor.transform.position = new Vector3((tileX + YindexSide)*4, (YindexUp*7)+2.5f, 0);
                        break;
                    }
                }
			}
		}
		// Search for 3+ from below
		if (!found) {
			for (Yindex = (tileY - 1); Yindex >= 0; Yindex--) {
				if (found) {
					break;
				}
				YindexUp = Yindex;
				if (YindexUp < 0) {
					break;
				}
				// Offsets 3 up to maxX-2 on each row below, left side tried before right.
				for (YindexSide = 3; YindexSide < gc.maxX - 1; YindexSide++) {
					if ((tileX - YindexSide) > 0 && gc.tileData[tileX - YindexSide, YindexUp, 0] == 20
							 && YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[tileX - YindexSide, YindexUp];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3((tileX - YindexSide)*4, (YindexUp*7)+2.5f, 0);
						break;
						
					}
					if ((tileX + YindexSide) < gc.maxX-1 && gc.tileData[tileX + YindexSide, YindexUp, 0] == 20 && YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[tileX + YindexSide, YindexUp];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3((tileX + YindexSide)*4, (YindexUp*7)+2.5f, 0);
						break;
					}
				}
			}
		}
		// Search from top downwards.
		for (Yindex = (gc.maxY - 1); Yindex > tileY; Yindex--) {
			if (found) {
				break;
			}
			YindexUp = Yindex;
			if (YindexUp < 0) {
				break;
			}
			if (gc.tileData[tileX, YindexUp, 0] == 20 && YindexUp != 0) {
				
				found = true;
				gc.destinationTransporter = gc.tileObject[tileX, YindexUp];
				cursor.SetActiveRecursively(true);
				cursor.transform.position = new Vector3(tileX*4, (YindexUp*7)+2.5f, 0);
				break;
			}
			if (!found) {
                for (YindexSide = 1; YindexSide <= 2; YindexSide++) {
					if (!found && (tileX - YindexSide) > 0 && gc.tileData[tileX - YindexSide, YindexUp, 0] == 20 
							&& YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[tileX - YindexSide, YindexUp];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3((tileX - YindexSide)*4, (YindexUp*7)+2.5f, 0);
						break;
						
					}
					if (!found && (tileX + YindexSide) < gc.maxX-1 
							&& gc.tileData[tileX + YindexSide, YindexUp, 0] == 20 && YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[tileX + YindexSide, YindexUp];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3((tileX + YindexSide)*4, (YindexUp*7)+2.5f, 0);
						break;
					}
				}
			}
		}
		// Search for 3+ from top.
		if (!found) {
			// Last fallback; if it also finds nothing, gc.destinationTransporter and the cursor
			// keep their previous values.
			for (Yindex = (gc.maxY - 1); Yindex > tileY; Yindex--) {
				YindexUp = Yindex;
				if (YindexUp < 0) {
					return;
				}
                for (YindexSide = 3; YindexSide < gc.maxX-1; YindexSide++) {
					if (!found && (tileX - YindexSide) > 0 && gc.tileData[tileX - YindexSide, YindexUp, 0] == 20 
							&& YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[tileX - YindexSide, YindexUp];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3((tileX - YindexSide)*4, (YindexUp*7)+2.5f, 0);
						break;
						
					}
					if (!found && (tileX + YindexSide) < gc.maxX-1 && gc.tileData[tileX + YindexSide, YindexUp, 0] == 20 
							&& YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[tileX + YindexSide, YindexUp];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3((tileX + YindexSide)*4, (YindexUp*7)+2.5f, 0);
						break;
					} 
				}
			}
		}
	}
	
	// Check square to left of the player for transporter.
	public void CheckLeftForTransporter() {
        // Debug output to the Unity console.
        print("checking left");
		bool found = false;
		transporterUp = false;
		transporterDown = false;
		// Direction flags are set to left only.
		transporterLeft = true;
		transporterRight = false;
		
        int tileX = (int)Mathf.Round(gc.destinationTransporter.transform.position.x/4); // Get current x tile
		int tileY = (int)Mathf.Round(gc.destinationTransporter.transform.position.y/7); // Get current y tile
		
		int Yindex;
		int YindexUp;
		int YindexSide;
		
		// Search immediately to the left of the player.
		for (Yindex = (tileX - 1); Yindex >= 0; Yindex--) {
			if (found) {
				break;
			}
			YindexUp = Yindex;
			if (YindexUp < 0) {
				break;
			}
			if (gc.tileData[YindexUp, tileY, 0] == 20 && YindexUp != 0) {
				
				found = true;
				// Indexed [column, row]: the scanned column with the origin's row.
				gc.destinationTransporter = gc.tileObject[YindexUp, tileY];
				cursor.SetActiveRecursively(true);
				cursor.transform.position = new Vector3(YindexUp*4, (tileY*7)+2.5f, 0);
				break;
			}
			if (!found) {
                for (YindexSide = 1; YindexSide <= 2; YindexSide++) {
                    // Row order per column is y-1, y+1, y-2, y+2; lower rows need index > 0 and
                    // upper rows < maxY, so row 0 is never picked sideways.
                    if (!found && (tileY - YindexSide) > 0 && gc.tileData[YindexUp, tileY - YindexSide, 0] == 20 && YindexUp != 0) {
                        found = true;
                        gc.destinationTransporter = gc.tileObject[YindexUp, tileY - YindexSide];
                        cursor.SetActiveRecursively(true);
                        cursor.transform.position = new Vector3(YindexUp*4, ((tileY - YindexSide)*7)+2.5f, 0);
                        break;
                        
                    }
                    if (!found && (tileY + YindexSide) < gc.maxY && gc.tileData[YindexUp, tileY + YindexSide, 0] == 20 && YindexUp != 0) {
                        
                        found = true;
                        gc.destinationTransporter = gc.tileObject[YindexUp, tileY + YindexSide];
                        cursor.SetActiveRecursively(true);
                        cursor.transform.position = new Vector3(YindexUp*4, ((tileY + YindexSide)*7)+2.5f, 0);
                        break;
                    }
                }
			}
		}
		// Search for 3+ on left to left edge.
		if (!found) {
			for (Yindex = (tileX - 1); Yindex >= 0; Yindex--) {
				if (found) {
					break;
				}
				YindexUp = Yindex;
				if (YindexUp < 0) {
					break;
				}
				// Far pass over row offsets 3 up to maxY-1, lower row before upper, for each
				// column to the left.
				for (YindexSide = 3; YindexSide < gc.maxY; YindexSide++) {
					if ((tileY - YindexSide) > 0 && gc.tileData[YindexUp, tileY - YindexSide, 0] == 20 && YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[YindexUp, tileY - YindexSide];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3(YindexUp*4, ((tileY - YindexSide)*7)+2.5f, 0);
						break;
						
					}
					if ((tileY + YindexSide) < gc.maxY && gc.tileData[YindexUp, tileY + YindexSide, 0] == 20 && YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[YindexUp, tileY + YindexSide];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3(YindexUp*4, ((tileY + YindexSide)*7)+2.5f, 0);
						break;
					}
				}
			}
		}
		// Search from farthest right to the square directly to the right of the player.
		for (Yindex = (gc.maxX - 1); Yindex > tileX; Yindex--) {
			if (found) {
				break;
			}
			YindexUp = Yindex;
			if (YindexUp < 0) {
				break;
			}
			if (gc.tileData[YindexUp, tileY, 0] == 20 && YindexUp != 0) {
				
				found = true;
				gc.destinationTransporter = gc.tileObject[YindexUp, tileY];
				cursor.SetActiveRecursively(true);
				cursor.transform.position = new Vector3(YindexUp*4, (tileY*7)+2.5f, 0);
				break;
			}
			if (!found) {
                for (YindexSide = 1; YindexSide <= 2; YindexSide++) {
					if (!found && (tileY - YindexSide) > 0 && gc.tileData[YindexUp, tileY - YindexSide, 0] == 20 
							&& YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[YindexUp, tileY - YindexSide];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3(YindexUp*4, ((tileY - YindexSide)*7)+2.5f, 0);
						break;
						
					}
					if (!found && (tileY + YindexSide) < gc.maxY 
							&& gc.tileData[YindexUp, tileY + YindexSide, 0] == 20 && YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[YindexUp, tileY + YindexSide];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3(YindexUp*4, ((tileY + YindexSide)*7)+2.5f, 0);
						break;
					}
				}
			}
		}
		// Search for 3 from the right.
		if (!found) {
			// Last fallback with far row offsets on the right side; if nothing matches, the target
			// and cursor stay where they were.
			for (Yindex = (gc.maxX - 1); Yindex > tileX; Yindex--) {
				YindexUp = Yindex;
				if (YindexUp < 0) {
					return;
				}
                for (YindexSide = 3; YindexSide < gc.maxY; YindexSide++) {
					if (!found && (tileY - YindexSide) > 0 && gc.tileData[YindexUp, tileY - YindexSide, 0] == 20 
							&& YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[YindexUp, tileY - YindexSide];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3(YindexUp*4, ((tileY - YindexSide)*7)+2.5f, 0);
						break;
						
					}
					if (!found && (tileY + YindexSide) < gc.maxY && gc.tileData[YindexUp, tileY + YindexSide, 0] == 20 
							&& YindexUp != 0) {
						
						found = true;
						gc.destinationTransporter = gc.tileObject[YindexUp, tileY + YindexSide];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3(YindexUp*4, ((tileY + YindexSide)*7)+2.5f, 0);
						break;
					} 
				}
			}
		}
	}
	
}
