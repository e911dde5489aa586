/*
 * Player behaviour for autopilot moves, crate handling, tube slides and hiding spots, written as
 * coroutines and message handlers that share the player's fields. MovingPlayerTo yields once per
 * frame and reads the level grid in gc.tileData, whose cells are 4 units wide and 7 tall. From
 * that it picks a vertical or horizontal input and writes it to autoPilotHoriz and autoPilotVert,
 * while commandMoveCompleted lets a newer move command end older running calls. The crate methods
 * pass a crate between crateAvailable and crateOwned, parent it to the player and notify it with
 * SendMessage or BroadcastMessage. EnterHiding walks the player forward in z and hides it, and
 * ExitHiding clears enteringHiding, which also ends a running EnterHiding, before walking back to
 * z 0.
 */
using UnityEngine;
using System.Collections;

public partial class playerController : MonoBehaviour
{
	/// <summary>
	/// Coroutine that steers the autopilot toward the cell holding exactX, exactY, one decision per
	/// frame. Each pass first sets goUp and goDown from the tile under the player, then turns them
	/// into autopilot input. On arrival it snaps the player, calls GoIdle and clears
	/// autoPilotActive. It stops when autoPilotActive goes false or when a newer command has been
	/// recorded.
	/// </summary>
	public IEnumerator MovingPlayerTo(int command)
	{
		//purpose of this is to simply position the player to a target square. Different to waiting for the player to arrive at a square, but these
		//two states are mutually exclusive. 
	
		
		//stop him doing silly things
		autoPilotHoriz = 0;
		autoPilotVert = 0; 
		
		//get where he is heading
		targetX = (int)Mathf.Round(exactX/4);
		// Cells are 4 units wide and 7 tall, and the target y is offset by 2.5. For example,
		// exactX 12 and exactY 16.5 give targetX 3 and targetY round(14/7) = 2.
		targetY = (int)Mathf.Round((exactY-2.5f)/7);
		
		//this is for the loop, what is available to the player
		bool goUp = true;
		// goUp and goDown are declared outside the loop, so a branch below that sets neither keeps
		// last frame's choice.
		bool goDown = true;
				
		bool keepMoving = true;
		
		while(keepMoving == true && autoPilotActive == true)
		{
			bool pathChosen = false;
			
			
			// Another call recorded a larger command, so this pass is the last one, and the inputs
			// are not cleared first. Example: while call 3 runs, call 4 stores 4 after its first
			// frame, and call 3 ends on its next pass.
			if(command < commandMoveCompleted)
			{
				pathChosen = true;
				keepMoving = false;
			}else
			{
				// Inputs are cleared each frame so only the choice made below is applied.
				autoPilotHoriz = 0;
				autoPilotVert = 0;
			}
				
			//find out what he can do
			//im on a ladder
			if (gc.tileData[playerX, playerY, 0] == ladder)
			{	
				
				//im in the right place
				if (playerY == targetY)
				{
					// Already on the target row: within 0.2 of the row centre at playerY*7 no
					// vertical move is needed, otherwise the player moves toward that centre.
					if (Mathf.Abs(transform.position.y - playerY*7) < 0.2f)
					{
						goUp = false;
						goDown = false;
					} 
					else if (transform.position.y > playerY*7)
					{
						goUp = false;
						goDown = true;
					}else
					{
						goUp = true;
						goDown = false;
					}
					
					
				}else
				//wrong square I'm sliding into the target
				if (playerStatus == climbing)
				{
					// Climbing toward another row: go down unless layer 2 of this tile equals
					// atBottom and the player is within 0.2 of the row centre. The upward case
					// below mirrors this with atTop.
					if (transform.position.y > targetY*7)
					{
						if (gc.tileData[playerX, playerY, 2] != atBottom || Mathf.Abs(transform.position.y - playerY*7) > 0.2f)
						{
							goUp = false;
							goDown = true;
						}else
						{
							goUp = false;
							goDown = false;
						}
					}
												
					if (transform.position.y < targetY*7)
					{
						if (gc.tileData[playerX, playerY, 2] != atTop || playerY*7 - transform.position.y > 0.2f)
						{
							goUp = true;
							goDown = false;
						}else
						{
							goUp = false;
							goDown = false;
						}
					}
					
				}
				else
				{
					//different square to target	
					//can the player do a jump across channel to a pole?
					var targetXReachable = true;
					
					// The scan from playerX up to, but not including, targetX clears the flag on
					// any layer 0 value of 0, and it runs only when a ladder or pole stands at the
					// target column or the column beside it on the player's side. Equal columns
					// also clear the flag, and nothing else does.
					if (targetX > playerX)
					{
						if (((gc.tileData[targetX, playerY, 0] == ladder || gc.tileData[targetX, playerY, 0] == pole) && (targetY > playerY && gc.tileData[targetX, playerY, 2] != 1) || (targetY < playerY && gc.tileData[targetX, playerY, 2] != -1))
						|| ((gc.tileData[targetX - 1, playerY, 0] == ladder || gc.tileData[targetX - 1, playerY, 0] == pole) && (targetY > playerY && gc.tileData[targetX - 1, playerY, 2] != 1) || (targetY < playerY && gc.tileData[targetX - 1, playerY, 2] != -1)))
						{
							for( var i = playerX; i < targetX; i++)
							{
								if (gc.tileData[i, playerY, 0] == 0)
								{
									targetXReachable = false;
									break;
								}
							}
						}	
					}
					else
					if (targetX < playerX)
					{
						if (((gc.tileData[targetX, playerY, 0] == ladder || gc.tileData[targetX, playerY, 0] == pole) && (targetY > playerY && gc.tileData[targetX, playerY, 2] != 1) || (targetY < playerY && gc.tileData[targetX, playerY, 2] != -1))
						|| ((gc.tileData[targetX + 1, playerY, 0] == ladder || gc.tileData[targetX + 1, playerY, 0] == pole) && (targetY > playerY && gc.tileData[targetX + 1, playerY, 2] != 1) || (targetY < playerY && gc.tileData[targetX + 1, playerY, 2] != -1)))
						{
							for( var i = playerX; i > targetX; i--)
							{
								if (gc.tileData[i, playerY, 0] == 0)
								{
									targetXReachable = false;
									break;
								}
							}
						}	
					}
					else
					{
						targetXReachable = false;
					}
					
					// A vertical move is chosen only when the row is not marked reachable.
					// Otherwise both flags end false, and the horizontal branch at the end walks
					// along this row.
					if (transform.position.y > targetY*7)
					{
						if (((gc.tileData[playerX, playerY, 2] != atBottom)
						|| (Mathf.Abs(transform.position.y - playerY*7) > 0.2f))
						&& targetXReachable == false)
						{
							goUp = false;
							goDown = true;
						}else
						{
							goUp = false;
							goDown = false;
						}
					}
												
					if (transform.position.y < targetY*7)
					{
						if (((gc.tileData[playerX, playerY, 2] != atTop)
						|| (playerY*7 - transform.position.y > 0.2f))
						&& targetXReachable == false)
						{
							goUp = true;
							goDown = false;
						}else
						{
							goUp = false;
							goDown = false;
						}
					}
					
					
				}

			}else
			////////////////////////////////////////////////////////////
			//im on a pole
				if (gc.tileData[playerX, playerY, 0] == pole)
			{	
				
				//im in the right place
				if (playerY == targetY || (gc.tileData[playerX, playerY, 3] == 1 && targetY < playerY) || (gc.tileData[playerX, playerY, 3] == -1 && targetY > playerY))
				{
					// Layer 3 of a pole tile is compared with 1, -1, goingUp and goingDown, and a
					// pole with 1 and the target below, or -1 and the target above, also counts as
					// the right place. When centred on the row, being within 3.5 of exactY (half a
					// row) is close enough. Otherwise the player moves only if climbing or if
					// layer 3 matches the direction.
					if (Mathf.Abs(transform.position.y - playerY*7) < 0.2f)
					{
						if (Mathf.Abs(transform.position.y - exactY) <= 3.5f)
						{
							goUp = false;
							goDown = false;
					
						}else
						if (transform.position.y > targetY*7)
						{
							if (gc.tileData[playerX, playerY, 2] != atBottom || transform.position.y - playerY*7 > 0.2f)
							{
								if (playerStatus == climbing || gc.tileData[playerX, playerY, 3] == goingDown)
								{
									goUp = false;
									goDown = true;
								}else
								{
									goUp = false;
									goDown = false;
								}
							}
						}
												
						if (transform.position.y < targetY*7)
						{
							if (gc.tileData[playerX, playerY, 2] != atTop || playerY*7 - transform.position.y > 0.2f)
							{
								if (playerStatus == climbing || gc.tileData[playerX, playerY, 3] == goingUp)
								{
									goUp = true;
									goDown = false;
								}else
								{
									goUp = false;
									goDown = false;
								}
							}
						}
					
					} 
					else
					//if on the not quite at the pole yet.
					if (transform.position.y > playerY*7)
					{
						// Not yet centred on the pole's row: move toward playerY*7.
						goUp = false;
						goDown = true;
					}else
					{
						goUp = true;
						goDown = false;
					}
					
					
				}else
				//wrong square I'm sliding into the target
				if (playerStatus == sliding)
				{
					// Sliding on a pole in another row: no vertical input, so the slide carries
					// the player.
					goUp = false;
					goDown = false;
				}else
				{
					//different square to target	
					//can the player do a jump across channel to a pole?
					var targetXReachable = true;
					
					if (targetX > playerX)
					{
						// Same reachability scan as on a ladder, but the tile on the target side
						// only needs layer 2 not equal to 1.
						if (((gc.tileData[targetX, playerY, 0] == ladder || gc.tileData[targetX, playerY, 0] == pole) && gc.tileData[targetX, playerY, 2] != 1)
						|| ((gc.tileData[targetX - 1, playerY, 0] == ladder || gc.tileData[targetX - 1, playerY, 0] == pole) && gc.tileData[targetX - 1, playerY, 2] != 1))
						{
							for( var i = playerX; i < targetX; i++)
							{
								if (gc.tileData[i, playerY, 0] == 0)
								{
									targetXReachable = false;
									break;
								}
							}
						}	
					}
					else
					if (targetX < playerX)
					{
						if (((gc.tileData[targetX, playerY, 0] == ladder || gc.tileData[targetX, playerY, 0] == pole) && gc.tileData[targetX, playerY, 2] != 1)
						|| ((gc.tileData[targetX + 1, playerY, 0] == ladder || gc.tileData[targetX + 1, playerY, 0] == pole) && gc.tileData[targetX + 1, playerY, 2] != 1))
						{
							for( var i = playerX; i > targetX; i--)
							{
								if (gc.tileData[i, playerY, 0] == 0)
								{
									targetXReachable = false;
									break;
								}
							}
						}	
					}
					else
					{
						targetXReachable = false;
					}
					
					if (transform.position.y > targetY*7)
					{
						// From a pole, vertical input is given only when layer 3 points the same
						// way (-1 down, 1 up), the end of the pole is not reached and the row is
						// not reachable.
						if (((gc.tileData[playerX, playerY, 2] != atBottom)
						&& gc.tileData[playerX, playerY, 3] == -1)
						&& targetXReachable == false)
						{
							goUp = false;
							goDown = true;
						}else
						{
							goUp = false;
							goDown = false;
						}
					}else
												
					if (transform.position.y < targetY*7)
					{
						if (((gc.tileData[playerX, playerY, 2] != atTop)
						&& gc.tileData[playerX, playerY, 3] == 1)
						&& targetXReachable == false)
						{
							goUp = true;
							goDown = false;
						}else
						{
							goUp = false;
							goDown = false;
						}
					}
				}
			}else 
			
			{
				// Neither ladder nor pole: only horizontal alignment toward exactX is tried.
				goUp = false;
				goDown = false;
			}
			
			//the result, what can the player do next
			if (goUp == true)
			{	
					//if im in position already
				if (Mathf.Abs(exactY - transform.position.y) <= 0.2f && playerX == targetX)
				{
					// Arrived within 0.2 vertically and in the target column. While sliding, the
					// input follows the tile's layer 3 value. Otherwise the player is snapped to
					// exactY and idled, and the autopilot is switched off, which also ends the
					// loop.
					if (playerStatus == sliding)
					{
						autoPilotVert = gc.tileData[playerX, playerY, 3];
						pathChosen = true;
					}else
					{
						Vector3 pos = transform.position;
						pos.y = exactY;
						transform.position = pos;
						autoPilotHoriz = 0;
						autoPilotVert = 0;
						GoIdle();
						autoPilotActive = false; 
						pathChosen = true;
					}
				}else
				if (playerStatus == sliding)
				{
					autoPilotVert = 1;
					pathChosen = true;
				}else
				//adjust a bit, have to be square on the pole to pass movements from on to the next
				if (Mathf.Abs(playerX * 4 - transform.position.x) <= 0.24f)
				{
					// Within 0.24 of the column centre playerX*4 the player is snapped onto it
					// before climbing, so x 12.2 on column 3 becomes 12. Farther off, horizontal
					// input is set by which side of the centre the player is on, and climbing
					// waits.
					Vector3 pos = transform.position;
					pos.x = playerX * 4;
					transform.position = pos;
					autoPilotVert = 1;
					pathChosen = true;
				}else
				//move towards next piont on the path. 
				if (transform.position.x >= playerX * 4)
				{
					autoPilotHoriz = 1;
					pathChosen = true;
				}else
				{
					autoPilotHoriz = -1;
					pathChosen = true;
				}	
					
			}else
			if (goDown == true)
			{	
				//if im in position already
				if (Mathf.Abs(exactY - transform.position.y) <= 0.2f && playerX == targetX)
				{
					if (playerStatus == sliding)
					{
						autoPilotVert = gc.tileData[playerX, playerY, 3];
						pathChosen = true;
					}else
					{
						Vector3 pos = transform.position;
						pos.y = exactY;
						transform.position = pos;
						autoPilotHoriz = 0;
						autoPilotVert = 0;
						GoIdle();
						autoPilotActive = false; 
						pathChosen = true;
					}
				}else
				{
					// Not yet there: keep moving down.
					autoPilotVert = -1;
					pathChosen = true;
				}
				
			}else
			{
				//adjust a bit, have to be square on the pole to pass movements from on to the next
				if (Mathf.Abs(exactX - transform.position.x) < 0.24f)
				{
					// No vertical move is left. Within 0.24 of exactX the player is snapped there
					// and the autopilot ends, otherwise horizontal input is set by which side of
					// exactX the player is on.
					Vector3 pos = transform.position;
					pos.x = exactX;
					transform.position = pos;
					autoPilotHoriz = 0;
					autoPilotVert = 0;
					GoIdle();
					autoPilotActive = false; 
					pathChosen = true;
				}else
				//move towards next piont on the path. 
				if (exactX <= transform.position.x)
				{
					autoPilotHoriz = 1;
					pathChosen = true;
				}else
				{
					autoPilotHoriz = -1;
					pathChosen = true;
				}		
			}
			
			//remember the greatest command completed, so we dont re-read old commands
			if (command > commandMoveCompleted)
				commandMoveCompleted = command;
			
			// commandMoveCompleted only grows, so it holds the newest command any call has seen,
			// and older calls stop on their next pass; then wait one frame.
			yield return null;
		
		}
		
		// The cursor is hidden only when the autopilot finished or was switched off. A call ended
		// by a newer command leaves it as it is.
		if (autoPilotActive == false)
			cursor.SetActiveRecursively(false);
	}

	
	/// <summary>
	/// With autoCrate at 0 the move starts at -1 when the player is left of ownedCrate and at 1
	/// otherwise. Any other value is negated, so 1 becomes -1.
	/// </summary>
	public void StartAutoCrate()
	{
		if (autoCrate == 0)
		{
			if (transform.position.x < ownedCrate.transform.position.x)
				autoCrate = -1;
			else
				autoCrate = 1; 
		}else
		{
			autoCrate = autoCrate * -1; 
		} 
	}


	/// <summary>
	/// Stores a crate touching the player in the first empty one of three slots and counts it, and
	/// a crate already in a slot is ignored. With all three slots filled, slot 3 is replaced and
	/// the count still rises.
	/// </summary>
	public void CrateTouchingPlayer(GameObject thisCrate)
	{
		if (draggableCrate1 != thisCrate && draggableCrate2 != thisCrate && draggableCrate3 != thisCrate)
		{
			draggableCrates++; 
			
			
			if (draggableCrate1 == null)
				draggableCrate1 = thisCrate; 
			else
				if (draggableCrate2 == null)
					draggableCrate2 = thisCrate; 
				else
					draggableCrate3 = thisCrate; 
		}
	}
	

	public void PlayIdleAnimation()
	{
		animation.Play ("idle");
	}

	/// <summary>
	/// Takes crateAvailable as the owned crate, and the theCrate argument only gets TurnFlareOff.
	/// The crate is parented to the player, and iTween eases it to the local origin over 0.3 s
	/// after a 0.1 s delay, then calls CratePickUpComplete here to clear pickingUpCrate.
	/// crateAvailable is read before it is cleared at the end.
	/// </summary>
	public void PermissionToOwnCrate(GameObject theCrate)
	{
		theCrate.SendMessage("TurnFlareOff"); 
		
		animation.CrossFade ("pickUpCrate", 0.1f);
		crateOwned = crateAvailable; 
		crateOwned.transform.parent = transform; 
		pickingUpCrate = true; 
		
		iTween.MoveTo (crateOwned, iTween.Hash ("position", new Vector3(0, 0, 0), "time", 0.3f, "islocal", true, "delay", 0.1f, "oncompletetarget", gameObject, "oncomplete", "CratePickUpComplete"));
		crateOwned.transform.eulerAngles = gameObject.transform.eulerAngles;
		crateOwned.BroadcastMessage("PlayerPickedUpCrate"); 
		crateAvailable = null;  
	}
	
	/// <summary>
	/// Called by iTween when the pick-up move finishes.
	/// </summary>
	public void CratePickUpComplete()
	{
		pickingUpCrate = false;	
	}
	
	
	/// <summary>
	/// With another crate available, the owned crate is just released and told it is falling.
	/// Otherwise it becomes crateAvailable and its cell is stored: position 13, 14.2 gives crateX
	/// round(3.25) = 3 and crateY round(2.03) = 2, with no 2.5 offset on y.
	/// </summary>
	public void DropCrate()
	{
		if (crateAvailable)
		{
			crateOwned.transform.parent = null; 
			crateOwned.transform.eulerAngles = new Vector3(0, 0, 0);
			crateOwned.BroadcastMessage("CrateFalling");
			crateOwned = null;
		}else
		{
			crateAvailable = crateOwned;
			crateX = (int)(Mathf.Round(crateAvailable.transform.position.x/4));
			crateY = (int)(Mathf.Round(crateAvailable.transform.position.y/7));
			crateAvailable.transform.parent = null; 
			crateAvailable.transform.eulerAngles = new Vector3(0, 0, 0);
			crateAvailable.BroadcastMessage("PlayerDroppedCrate", gameObject);  
			crateOwned = null;
		}
		
	}
	
	
	/// <summary>
	/// The cage flare is turned off only once because the reference is cleared afterwards, but the
	/// animation plays on every call.
	/// </summary>
	public void DropCrateInHolderAnim()
	{
		if (crateCageObject)
		{ 
			crateCageObject.SendMessage("TurnFlareOff");
			crateCageObject = null;
		}
		
		animation.Play ("placingCrateInHolder");
	}	
	
	public void TurnPlayerTo180(int degrees)
	{}
	
	/// <summary>
	/// Turns the yaw back to 0 by degrees per unpaused frame. Below 180 it counts down, and from
	/// 180 up it counts past 360, which Unity reads back wrapped. With degrees 30, 350 becomes 380,
	/// read as 20, and 20 &lt; 30 snaps to 0. The loop ends only at exactly 0, so degrees must be
	/// above 0.
	/// </summary>
	public IEnumerator TurnPlayerToZero(int degrees)
	{
		while (gameObject.transform.eulerAngles.y != 0)
		{
			if (gc.gameplayPaused == false)
			{
				if (gameObject.transform.eulerAngles.y > 0)
				{
					Vector3 angles = gameObject.transform.eulerAngles;
					if (angles.y >= 180)
						angles.y += degrees;
					else
						angles.y -= degrees;
					gameObject.transform.eulerAngles = angles;
				}
				
				if (gameObject.transform.eulerAngles.y < 0)
				{	
					Vector3 angles = gameObject.transform.eulerAngles;
					angles.y = angles.y + degrees;
					gameObject.transform.eulerAngles = angles;
				}
				
				if (Mathf.Abs(gameObject.transform.eulerAngles.y) < degrees)
				{
					Vector3 angles = gameObject.transform.eulerAngles;
					angles.y = 0;
					gameObject.transform.eulerAngles = angles;
				}
			}
			yield return null;
		}
	}	
		
	/// <summary>
	/// Resets yaw to 0, then picks the up or down tube animation from layer 3 of the current tile
	/// compared with goingUp. Carrying a crate uses the crate variant with a shorter 0.15 s fade
	/// and tells the crate. The tube sound plays at pitch 1, and currentAnim becomes sliding.
	/// </summary>
	public void GoIntoTube()
	{
		Vector3 angles = transform.eulerAngles;
		angles.y = 0;
		transform.eulerAngles = angles;
		
		if (gc.tileData[playerX, playerY, 3] == goingUp)
		{	
			if (crateOwned)
			{	animation.CrossFade("upTubeWithCrate", 0.15f);
				crateOwned.BroadcastMessage("PlayerUpTube");
			}else
				animation.CrossFade("upTube", 0.3f);
		}	
		else
		{
			if (crateOwned)
			{	animation.CrossFade("downTubeWithCrate", 0.15f);
				crateOwned.BroadcastMessage("PlayerDownTube");
			}else
				animation.CrossFade("downTube", 0.3f);
		}
		audio.clip = tubeSound;
		audio.pitch = 1;
		audio.Play();
		currentAnim = "sliding"; 
	}
	

	/// <summary>
	/// The targetX parameter hides the field of the same name. On each unpaused frame the player
	/// turns toward yaw 180 in steps of 30 degrees, snapping once within 30, plays a running
	/// animation, closes in on x targetX*4 and advances in z.
	/// </summary>
	public IEnumerator EnterHiding(int targetX)
	{
		MonoBehaviour.print("Going hiding");
	
		playerStatus = hiding;
		
		enteringHiding = true;  
		leavingHiding = false;
						
		
		while (enteringHiding == true)
		{
					
			if (gc.gameplayPaused == false)
			{
				if (transform.eulerAngles.y != 180)
				{
					Vector3 angles = transform.eulerAngles;
					if (Mathf.Abs(angles.y - 180) < 30)
						angles.y = 180;
					else
					if (angles.y < 180)
						angles.y += 30;
					else
						angles.y -= 30;
					transform.eulerAngles = angles;
				}	
				
					if (crateOwned)
					{
						// The crate gets RunWithCrate only when the animation starts, not on every
						// frame.
						if (!animation.IsPlaying ("runningWithCrate"))
						{	
							animation.CrossFade ("runningWithCrate", 0.3f);
							if (crateOwned != null)
								crateOwned.BroadcastMessage("RunWithCrate"); 
						}
					}else
					{
						if (!animation.IsPlaying ("running"))
							animation.CrossFade ("running", 0.3f);
					}
					
					if (transform.position.x > targetX * 4)
					{
						Vector3 shifted = rigidbody.transform.position;
						// A quarter of the remaining x gap is closed each frame: x 10 with targetX
						// 3 aims at 12 and moves 0.5 to 10.5.
						shifted.x -= (transform.position.x - (targetX * 4)) * 0.25f;
						rigidbody.transform.position = shifted;
						
					}else
					if (transform.position.x < targetX * 4)
					{
						Vector3 shifted = rigidbody.transform.position;
						shifted.x += ((targetX * 4) - transform.position.x) * 0.25f;
						rigidbody.transform.position = shifted;
					}
	
					Vector3 moved = rigidbody.transform.position;
					moved.z += playerMoveDistance * Time.deltaTime; 
					rigidbody.transform.position = moved;
	
					// At z 4.5 or more the loop ends, the audio is muted, x is snapped exactly,
					// and the player and any owned crate stop rendering.
					if (rigidbody.transform.position.z >= 4.5f)
					{
						enteringHiding = false;
						audio.volume = 0; 
						Vector3 placed = rigidbody.transform.position;
						placed.x = targetX * 4 ;
						rigidbody.transform.position = placed;
						
						if (crateOwned)
						{
							playerGeo.renderer.enabled = false;
							if (crateOwned != null)
								crateOwned.SendMessage("RenderOff"); 
						}else
							playerGeo.renderer.enabled = false; 
					}
			}	
		yield return null;
		}
		
	}
	
	/// <summary>
	/// Clearing enteringHiding stops a still running EnterHiding, and rendering and yaw 0 are
	/// restored at once. Each fixed-update step the player then walks back in z until it reaches 0.
	/// </summary>
	public IEnumerator ExitHiding()
	{
		
		MonoBehaviour.print("exiting hiding place");
		enteringHiding = false; 
		leavingHiding = true; 
		if (crateOwned != null)
			crateOwned.SendMessage("RenderOn");
		
		playerGeo.renderer.enabled = true;
		
		Vector3 angles = gameObject.transform.eulerAngles;
		angles.y = 0;
		gameObject.transform.eulerAngles = angles;
		
		while (leavingHiding == true)
		{
			// EnterHiding muted the audio, so the volume comes back on the first pass.
			if (audio.volume == 0) audio.volume = 1;
			
			if (gc.gameplayPaused == false)
			{
				if (crateOwned)
				{
					if (!animation.IsPlaying ("runningWithCrate"))
					{
						animation.Play("runningWithCrate");
						if (crateOwned != null)
							crateOwned.BroadcastMessage("PlayerIdleAnim");
					}
				}else
				{
					if (!animation.IsPlaying ("running"))
						animation.Play ("running");
				}
				Vector3 moved = rigidbody.transform.position;
				moved.z -= playerMoveDistance * Time.deltaTime; 
				rigidbody.transform.position = moved;
	
				// Reaching or passing z 0 ends the walk, and z is clamped so the player sits
				// exactly on 0 before going idle.
				if (rigidbody.transform.position.z <= 0)
				{
					Vector3 resting = rigidbody.transform.position;
					resting.z = 0;
					rigidbody.transform.position = resting;
					
					if (crateOwned)
					{
						animation.CrossFade("idleWithCrate", 0.1f);
						if (crateOwned != null)
							crateOwned.BroadcastMessage("PlayerIdleAnim");
					}else
						animation.CrossFade("idle", 0.1f);
										
					leavingHiding = false; 
					playerStatus = idle;
					GoIdle();
					currentAnim = "idle";
				}
			}
		yield return new WaitForFixedUpdate();
		}
		
	}
	
}
