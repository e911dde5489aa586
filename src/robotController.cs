/*
 * Drives one enemy robot on a tile grid whose cells are 4 units wide and 7 units tall. Each
 * physics step reads the shared game controller (pause flag, tile data, decoy and game status) and
 * acts on an integer status: walking robots chase the player or a decoy and switch onto a ladder
 * or pole when centred on a column, and climbing robots step off at a midway trigger when that
 * brings them to their target's floor. Collision and trigger callbacks, matched by object name,
 * turn the robot at walls and other robots, pick up, drop and lock crates, and start explosions,
 * captures or magnet handling. Turns run in coroutines that a shared counter cancels, so only the
 * newest turn keeps going. Pausing stores each named animation clip's speed in an array that Start
 * allocates, so Start must run before the first pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class robotController : MonoBehaviour
{
   /// <summary>
   /// Awake overwrites player, playerScript and gc, so values assigned in the inspector are
   /// replaced.
   /// </summary>
   public GameObject player;
   public playerController playerScript;
   public gc gc;
   /// <summary>
   /// Prefab spawned 2.5 units above the robot by RobotExplodes and HitByHammer; RobotExplodes
   /// stores its new instance in robotParticles, replacing whatever that field held.
   /// </summary>
   public GameObject robotExplodes;
   public GameObject robotParticles;
   public GameObject robotDebris;
   /// <summary>
   /// Child object hidden while climbing, sliding, in the cradle, magnetized or hammered, and shown
   /// again whenever the robot returns to walking; the magnet code also tweens its local position
   /// and scale and ExitMagnet tweens them back.
   /// </summary>
   public GameObject shadow;
   /// <summary>
   /// Only cleared, in OnTriggerExit, when the robot leaves a crate shadow whose parent is this
   /// object; the crate the robot actually carries is tracked in crateOwned.
   /// </summary>
   GameObject ownedCrate;
   crate ownedCrateScript;
   
   gapBeam gapBeamScript;
   
   /// <summary>
   /// Crate the robot carries or is picking up, or null. PermissionToOwnCrate sets it, and
   /// dropping, locking or losing the crate clears it. Most status changes test it to choose the
   /// carrying variant of an animation and forward the change to the crate by message.
   /// </summary>
   GameObject crateOwned;
   /// <summary>
   /// Group number the crate reports through UpdateCrateGroup; a carried crate locks only into a
   /// cage tile whose tileData layer 1 equals this value.
   /// </summary>
   int crateGroup;
   
   public int id;
   
   //robot variables
   bool scared = false;
   
   //states//
   int editor = -1;
   /// <summary>
   /// Values for robotStatus. They are plain ints compared with == throughout, so every status must
   /// keep a distinct value; editor is -1 and hammered, added last, is 13.
   /// </summary>
   int idle = 0;
   int walking =  1;
   int turning = 2;
   int climbing = 3;
   int sliding = 4;
   int collapsed = 5;
   int celebrating = 6;
   int inCradle = 7;
   int stuck = 8;
   int sleeping = 9;
   int magnetized = 10;
   int crushed = 11;
   int capturing = 12;
   /// <summary>
   /// Heading in degrees that the most recent TurnRobotTo coroutine aims for, or -1 before any. The
   /// walking branch of FixedUpdate compares it with 90 or 270 and starts a new turn only when the
   /// target changes, rather than restarting one each step.
   /// </summary>
   int turningTarget = -1;
   int hammered = 13;
   
   /// <summary>
   /// Set while the robot touches a wall, door, crusher or floor edge on that side and cleared on
   /// exit; the stuck status reads both to decide which way to walk off.
   /// </summary>
   bool contactRight = false;
   bool contactLeft = false;
   
   /// <summary>
   /// True between PauseRobot and UnpauseRobot, so FixedUpdate calls each of them only when
   /// gc.gameplayPaused changes.
   /// </summary>
   bool robotPaused = false;
   
   /// <summary>
   /// Values of tileData layer 0 that mark a ladder or a pole column at a tile.
   /// </summary>
   int ladder = 2;
   int pole = 3;
   
   /// <summary>
   /// Direction signs. directionHoriz multiplies the walking speed, so right (1) moves toward
   /// larger x; directionVert multiplies the climbing speed, so up (1) moves toward larger y.
   /// </summary>
   int right = 1;
   int left = -1;
   int up = 1;
   int down = -1;
   
   /// <summary>
   /// atTop and atBottom are values of tileData layer 2: climbing up is refused on a tile marked
   /// atTop and climbing down on one marked atBottom. goingUp and goingDown are values of layer 3,
   /// the only direction a pole can be ridden.
   /// </summary>
   int atTop = 1;
   int atBottom = -1;
   int goingUp = 1;
   int goingDown = -1;
   
   /// <summary>
   /// Units per second for walking and ladder climbing; a treadmill moves the robot at three times
   /// this, while pole sliding uses a fixed 6.
   /// </summary>
   public float robotMoveDistance = 6; //Robot's overall speed
   public float cameraZ;
   
   /// <summary>
   /// directionHoriz is 1 or -1 for right or left and directionVert 1 or -1 for up or down. robotX
   /// and robotY are the tile the robot's position rounds to, refreshed at the start of each
   /// unpaused FixedUpdate and read by most other methods.
   /// </summary>
   public int directionHoriz = 1;
   public int directionVert = 1;
   public int robotStatus;
   public int robotX;
   public int robotY;
   
   public Material robotMaterial;
   public robotController thisScript;
   
	/// <summary>
	/// Guard so EnterSleep and ExitSleep each act once per nap. snapToWalk records that the nap cut
	/// short a pick-up animation, so waking goes straight to the carrying walk.
	/// </summary>
	bool sleepingNow = false;
   bool snapToWalk = false;
   
   /// <summary>
   /// Counter shared by all turn coroutines. Each new turn increments it, wrapping from 100 back to
   /// 1, keeps its own copy and stops looping once the counter has moved on, so starting any turn
   /// cancels the one before it.
   /// </summary>
   public int currentTurn = 0;
   /// <summary>
   /// Saved by EnterSleep and restored by ExitSleep. previousAnim stays empty when no clip was
   /// frozen, and ExitSleep then leaves animation speeds alone.
   /// </summary>
   int previousStatus;
   int previousSpeed;
   string previousAnim;
   string previousAnimExtra;
   int previousSpeedExtra;

	public Transform spineBone;
   
	public AudioClip marchSound;
   public AudioClip collapseSound;
   public AudioClip robotHitWallSound;
   public AudioClip robotCollapseSound;
   public AudioClip robotLadderSound;
   public AudioClip crateLockedSound;
   
   /// <summary>
   /// Crate the robot touches but could not take when it met it, or the one it has just set down.
   /// When the robot next becomes walking without a crate it asks this crate for ownership;
   /// OnTriggerExit, CrateNotAvailable and PermissionToOwnCrate clear it.
   /// </summary>
   GameObject crateAvailable;
   
   /// <summary>
   /// Gap beam trigger the robot is inside. The beam gets AddContact on entry and RemoveContact on
   /// exit or when the robot explodes, so each entry is balanced by one removal.
   /// </summary>
   GameObject currentGap;
   
   /// <summary>
   /// Runs from 0.4 down to 0 over 0.4 seconds, driven by StartIgnore after the robot leaves a
   /// ladder or pole. The walking branch chooses a new climb only when it is exactly 0, so the
   /// robot does not climb straight back onto the column it has just left.
   /// </summary>
   float ignoreNow = 0;
   
   /// <summary>
   /// Lets RobotExplodes run once even when several collisions or messages call it in the same
   /// frame, so gc.totalRobots drops by one per robot.
   /// </summary>
   bool robotExploding = false;
   
   /// <summary>
   /// Set once by CaughtPlayer. Afterwards the 90 and 270 turns return at once, Celebrate skips its
   /// look-at and dance, and the non-decoy path of StartWalking leaves the robot alone.
   /// </summary>
   bool caughtPlayer = false;
   
   /// <summary>
   /// Count of ladder or pole midway triggers currently overlapped; OnTriggerExit clamps each at 0.
   /// The climbing branch of FixedUpdate considers stepping off only while one of them is nonzero.
   /// </summary>
   int touchingLadderMiddle = 0;
   int touchingPoleMiddle = 0;
   
   /// <summary>
   /// Set and cleared along with contactRight and contactLeft, and also cleared by
   /// CollisionCleared.
   /// </summary>
   bool touchingRightEdge = false;
   bool touchingLeftEdge = false;
   
   /// <summary>
   /// World position of the last midway trigger entered. climbingLocationY is the height a robot
   /// snaps to when it steps off a column, and divided by 7 it is that floor's row, e.g. 14 / 7 =
   /// row 2.
   /// </summary>
   float climbingLocationX = 0;
   float climbingLocationY = 0;
   
   /// <summary>
   /// Number of treadmill triggers overlapped. Each entry's world position is stored in
   /// treadmillLocation, from which the walking code reads the belt direction in tileData layer 3;
   /// with two slots, the walking code handles one or two treadmills at once.
   /// </summary>
   int onTreadmill = 0;
   Vector3[] treadmillLocation;

   /// <summary>
   /// Each lookup depends on scene objects named exactly "player" and "gameController" that carry
   /// those components; crateOwned starts empty.
   /// </summary>
   public virtual void Awake ()
   {
		player = GameObject.Find("player");
		playerScript = player.GetComponent<playerController>();
      GameObject go = GameObject.Find("gameController");
      gc = go.GetComponent<gc>();
      crateOwned = null;
   }
   
	/// <summary>
	/// Resets the per-life flags, sets the starting heading at once from directionHoriz, and
	/// allocates the 44-entry arrays indexed by PauseRobot, UnpauseRobot and AddAnimNames.
	/// </summary>
	public virtual void Start ()
   {
      robotExploding = false;
      caughtPlayer = false;
      contactRight = false;
      contactLeft = false;
      currentTurn = 0;
      
      turningTarget = -1;
      scared = false;
      sleepingNow = false;
      
		// Speed 0 makes the coroutine set the heading without looping: 270 is the right-facing
		// heading and 90 the left-facing one throughout this class.
		if(directionHoriz == right)
			StartCoroutine(TurnRobotTo270(0));
		if(directionHoriz == left)
			StartCoroutine(TurnRobotTo90(0));
      
      treadmillLocation = new Vector3[2];
      
      // One slot per clip name listed in AddAnimNames, indexes 0 to 43.
      animSpeed = new float[44];
      animNames = new string[44];
      AddAnimNames();
   }
   
	public virtual void FixedUpdate ()
   {
      // Pausing and unpausing fire only when gc.gameplayPaused changes, as tracked by robotPaused;
      // while paused nothing else in the step runs, and the turn coroutines also stop rotating.
      if(gc.gameplayPaused)
      {
         if(robotPaused == false)
            PauseRobot();
      }
      else
      {
         if(robotPaused)
            UnpauseRobot();
         
         // Tile coordinates from world position, with cells 4 units wide and 7 tall: x = 13.9
         // gives Mathf.RoundToInt(3.475) = 3 and y = 10.6 gives Mathf.RoundToInt(1.514) = 2.
         robotX = Mathf.RoundToInt(transform.position.x/4);
         robotY = Mathf.RoundToInt(transform.position.y/7);
         
         // Capturing, magnetized, sleeping, in-cradle, collapsed and editor robots do nothing per
         // step; messages, tweens or animations move them out of those states.
         if(robotStatus == capturing)
         {
            
         }
         else if(robotStatus == magnetized)
         {
         }
         else if(robotStatus == sleeping)
         {
         }
         else if(robotStatus == stuck)
         {
            // A stuck robot walks off toward the side it faces if that side is free, otherwise
            // reverses to the free side; with contact on both sides it stays stuck.
            if(directionHoriz == right)
            {
               if(contactRight == false)
               {
                  robotStatus = walking;
                  // With a crate, a slower 0.3 second blend into the carrying walk and a message
                  // so the crate follows; without one, a 0.1 second blend into the plain walk. The
                  // same pattern recurs wherever the robot resumes walking.
                  if(crateOwned)
                  {
                     animation.CrossFade("robotWalkingWithCrate", 0.3f);
                     crateOwned.BroadcastMessage("TransitionToCarryCrate", gameObject);
                  }
                  else
                     animation.CrossFade("robotWalking", 0.1f);
               }
               else if(contactLeft == false)
               {
                  directionHoriz = left;
                  robotStatus = walking;
                  if(crateOwned)
                  {
                     animation.CrossFade("robotWalkingWithCrate", 0.3f);
                     crateOwned.BroadcastMessage("TransitionToCarryCrate", gameObject);
                  }
                  else
                     animation.CrossFade("robotWalking", 0.1f);
               }
            }
            else 
            {
               if(contactLeft == false)
               {
                  robotStatus = walking;
                  if(crateOwned)
                  {
                     animation.CrossFade("robotWalkingWithCrate", 0.3f);
                     crateOwned.BroadcastMessage("TransitionToCarryCrate", gameObject);
                  }
                  else
                     animation.CrossFade("robotWalking", 0.1f);
               }
               else if(contactRight == false)
               {
                  directionHoriz = right;
                  robotStatus = walking;
                  if(crateOwned)
                  {
                     animation.CrossFade("robotWalkingWithCrate", 0.3f);
                     crateOwned.BroadcastMessage("TransitionToCarryCrate", gameObject);
                  }
                  else
                     animation.CrossFade("robotWalking", 0.1f);
               }
            }
         }
         else if(robotStatus == inCradle)
         {
         }
         else if(robotStatus == walking)
         {
            // Pins a walking robot's height to its row's floor, so row 2 gives y = 14, keeping it
            // from drifting vertically as it walks.
            float horizPosition = robotY * 7;
            Vector3 currentPos = rigidbody.transform.position;
            currentPos.y = horizPosition;
            rigidbody.transform.position = currentPos;
            
            // The turn starts only when the target changes, so the 600-degree-per-second turn is
            // not restarted every step and cancelled by its own replacement.
            if(directionHoriz == right)
            {
               if(turningTarget != 270)
                  StartCoroutine(TurnRobotTo270(600));
            }
            else
            {
               if(turningTarget != 90)
                  StartCoroutine(TurnRobotTo90(600));
            }
            
            // No treadmill: the robot moves robotMoveDistance units per second in directionHoriz,
            // e.g. 6 * 1 * 0.02 = 0.12 units in a 0.02-second physics step.
            if(onTreadmill == 0)
            {
               float newPositionX = rigidbody.transform.position.x + robotMoveDistance * directionHoriz * Time.deltaTime;
               Vector3 currentPos2 = rigidbody.transform.position;
               currentPos2.x = newPositionX;
               rigidbody.transform.position = currentPos2;
            }
            else if(onTreadmill == 1)
            {
               // One treadmill: the value in tileData layer 3 at the treadmill's tile replaces
               // directionHoriz. A treadmill at world (20, 14) is tile (5, 2), and with
               // robotMoveDistance 6 the robot moves at 18 units per second that way.
               directionHoriz = gc.tileData[Mathf.RoundToInt(treadmillLocation[0].x / 4), Mathf.RoundToInt(treadmillLocation[0].y / 7), 3];
               
               float newTreadPos = rigidbody.transform.position.x + (robotMoveDistance * 3) * directionHoriz * Time.deltaTime;
               Vector3 currentPos3 = rigidbody.transform.position;
               currentPos3.x = newTreadPos;
               rigidbody.transform.position = currentPos3;
            }
            else
            {
               if(gc.tileData[Mathf.RoundToInt(treadmillLocation[0].x / 4), Mathf.RoundToInt(treadmillLocation[0].y / 7), 3] == gc.tileData[Mathf.RoundToInt(treadmillLocation[1].x / 4), Mathf.RoundToInt(treadmillLocation[1].y / 7), 3])
               {
                  directionHoriz = gc.tileData[Mathf.RoundToInt(treadmillLocation[0].x / 4), Mathf.RoundToInt(treadmillLocation[0].y / 7), 3];
                  
                  float newTreadPos = rigidbody.transform.position.x + (robotMoveDistance * 3) * directionHoriz * Time.deltaTime;
                  Vector3 currentPos3 = rigidbody.transform.position;
                  currentPos3.x = newTreadPos;
                  rigidbody.transform.position = currentPos3;
               }
            }
            
            // Climb decisions happen only within 0.2 units of the column centre robotX * 4, e.g. x
            // between 11.8 and 12.2 for column 3, and only once ignoreNow has reached 0.
            if(Mathf.Abs(transform.position.x - robotX * 4) < 0.2f && ignoreNow == 0)
            {
               // A scared robot climbs away from the player's row. When the rows are equal, both
               // calls can run in turn and the later ClimbUp sets the final direction.
               if(scared)
               {
                  // tileData layer 0 at the robot's own tile says whether this column holds a
                  // ladder or a pole.
                  int climbDecision = gc.tileData[robotX, robotY, 0];
                  if(climbDecision == ladder)
                  {
                     if(playerController.playerY >= robotY && gc.tileData[robotX, robotY, 2] != atBottom)
                     {
                        ClimbDown();
                     }
                     if(playerController.playerY <= robotY && gc.tileData[robotX, robotY, 2] != atTop)
                     {
                        ClimbUp();
                     }
                  }
                  else if(climbDecision == pole)
                  {
                     // Poles are one-way: the robot rides one only in the direction stored in
                     // tileData layer 3, and only if layer 2 does not mark the end it would leave
                     // from.
                     if(scared)
                     {
                        if(playerController.playerY <= robotY && gc.tileData[robotX, robotY, 2] != atTop && gc.tileData[robotX, robotY, 3] == goingUp)
                        {
                           ClimbUp();
                        }
                        if(playerController.playerY >= robotY && gc.tileData[robotX, robotY, 2] != atBottom && gc.tileData[robotX, robotY, 3] == goingDown)
                        {
                           ClimbDown();
                        }
                     }
                  }
               }
               else if(gc.decoyActive)
               {
                  if(gc.decoyY != robotY)
                  {
                     int climbDecision = gc.tileData[robotX, robotY, 0];
                     if(climbDecision == ladder)
                     {
                        if(gc.decoyY > robotY && gc.tileData[robotX, robotY, 2] != atTop)
                        {
                           ClimbUp();
                        }
                        if(gc.decoyY < robotY && gc.tileData[robotX, robotY, 2] != atBottom)
                        {
                           ClimbDown();
                        }
                     }
                     else if(climbDecision == pole)
                     {
                        if(gc.decoyY > robotY && gc.tileData[robotX, robotY, 2] != atTop && gc.tileData[robotX, robotY, 3] == goingUp)
                        {
                           ClimbUp();
                        }
                        if(gc.decoyY < robotY && gc.tileData[robotX, robotY, 2] != atBottom && gc.tileData[robotX, robotY, 3] == goingDown)
                        {
                           ClimbDown();
                        }
                     }
                  }
               }
               else if(playerController.playerY != robotY)
               {
                  int climbDecision = gc.tileData[robotX, robotY, 0];
                  if(climbDecision == ladder)
                  {
                     if(playerController.playerY > robotY && gc.tileData[robotX, robotY, 2] != atTop)
                     {
                        ClimbUp();
                     }
                     if(playerController.playerY < robotY && gc.tileData[robotX, robotY, 2] != atBottom)
                     {
                        ClimbDown();
                     }
                  }
                  else if(climbDecision == pole)
                  {
                     if(playerController.playerY > robotY && gc.tileData[robotX, robotY, 2] != atTop && gc.tileData[robotX, robotY, 3] == goingUp)
                     {
                        ClimbUp();
                     }
                     if(playerController.playerY < robotY && gc.tileData[robotX, robotY, 2] != atBottom && gc.tileData[robotX, robotY, 3] == goingDown)
                     {
                        ClimbDown();
                     }
                  }
               }
            }
         }
         else if(robotStatus == climbing || robotStatus == sliding) //climbing or sliding 
         {
            // Stepping off is considered only while a midway trigger is overlapped, and never
            // while scared; a scared robot leaves a column only through the floor collisions
            // handled in OnCollisionEnter.
            if(touchingLadderMiddle != 0 || touchingPoleMiddle != 0)
            {
               if(!scared)
               {
                  if(gc.decoyActive)
                  {
                     // Leaves at this floor when the decoy is on it, or when carrying on would
                     // take the robot farther from it. For example, with the midway at y = 14 (row
                     // 2) and the decoy on row 3, a robot going down (directionVert -1) steps off
                     // here.
                     if((gc.decoyY > climbingLocationY / 7 && directionVert == down) || (gc.decoyY < climbingLocationY / 7 && directionVert == up) || gc.decoyY == climbingLocationY / 7)
                     {
                        // Waits until the robot is within 0.2 units of the midway height and then
                        // snaps to it, so it lands exactly on the floor.
                        if(Mathf.Abs(transform.position.y - climbingLocationY) < 0.2f)
                        {
                           robotStatus = walking;
                           if(crateOwned)
                           {
                              animation.CrossFade("robotWalkingWithCrate", 0.3f);
                              crateOwned.BroadcastMessage("TransitionToCarryCrate", gameObject);
                           }
                           else
                           {
                              animation.CrossFade("robotWalking", 0.1f);
                              // A robot without a crate asks any crate it is touching for
                              // ownership and turns to heading 0 at 5000 degrees per second,
                              // facing it at once.
                              if(crateAvailable)
                              {
                                 crateAvailable.gameObject.BroadcastMessage("RobotWantsToOwn", gameObject);
                                 StartCoroutine(TurnRobotTo0(5000));
                              }
                           }
                           
                           float horizPosition = climbingLocationY;
                           Vector3 currentPos = rigidbody.transform.position;
                           currentPos.y = horizPosition;
                           rigidbody.transform.position = currentPos;
                           
                           // Opens the 0.4-second window in which no new climb is chosen, so the
                           // robot first walks away from the column.
                           ignoreNow = 0.4f;
                           StartIgnore();
                           shadow.active = true;
                           FindHorizontalDirection();
                        }  
                     }
                  }
                  else if((playerController.playerY > climbingLocationY / 7 && directionVert == down) || (playerController.playerY < climbingLocationY / 7 && directionVert == up) || playerController.playerY == climbingLocationY / 7)
                  {
                     if(Mathf.Abs(transform.position.y - climbingLocationY) < 0.2f)
                     {
                        robotStatus = walking;
                        if(crateOwned)
                        {
                           animation.CrossFade("robotWalkingWithCrate", 0.3f);
                           crateOwned.BroadcastMessage("TransitionToCarryCrate", gameObject);
                        }
                        else
                        {
                           animation.CrossFade("robotWalking", 0.1f);
                           if(crateAvailable)
                           {
                              crateAvailable.gameObject.BroadcastMessage("RobotWantsToOwn", gameObject);
                              StartCoroutine(TurnRobotTo0(5000));
                           }
                        }
                        
                        float horizPosition = climbingLocationY;
                        Vector3 currentPos = rigidbody.transform.position;
                        currentPos.y = horizPosition;
                        rigidbody.transform.position = currentPos;
                        
                        ignoreNow = 0.4f;
                        StartIgnore();
                        shadow.active = true;
                        FindHorizontalDirection();
                     }  
                  }
               }
            }
            
            // Sliding takes its direction from the pole tile each step, at a fixed 6 units per
            // second, e.g. -0.12 units in a 0.02-second step down a pole; ladder climbing uses
            // robotMoveDistance and the directionVert set by ClimbUp, ClimbDown or
            // GoAwayFromPlayer.
            if(robotStatus == sliding)
            {
               directionVert = gc.tileData[robotX, robotY, 3];
               float vertPositionY = rigidbody.transform.position.y + 6 * directionVert * Time.deltaTime;
               Vector3 currentPos2 = rigidbody.transform.position;
               currentPos2.y = vertPositionY;
               rigidbody.transform.position = currentPos2;
            }
            else
            {
               float vertPositionY = rigidbody.transform.position.y + robotMoveDistance * directionVert * Time.deltaTime;
               Vector3 currentPos2 = rigidbody.transform.position;
               currentPos2.y = vertPositionY;
               rigidbody.transform.position = currentPos2;
            }
         }
         else if(robotStatus == collapsed)
         {
         }
         else if(robotStatus == celebrating)
         {
            // After catching the player, each step resets the heading to 180 when gc.failOnLadder
            // is nonzero and to 0 when it is 0, so other turns cannot pull the robot away from
            // that heading.
            if(gc.failOnLadder != 0)
            {
               if(caughtPlayer == true)
               {
                  if(transform.eulerAngles.y != 180)
                  {
                     int newRobotRotY = 180;
                     Vector3 currentRobotRot = transform.eulerAngles;
                     currentRobotRot.y = newRobotRotY;
                     transform.eulerAngles = currentRobotRot;
                  }
               }
            }
            if(gc.failOnLadder == 0)
            {
               if(caughtPlayer == true)
               {
                  if(transform.eulerAngles.y != 0)
                  {
                     int newRobotRotY = 0;
                     Vector3 currentRobotRot = transform.eulerAngles;
                     currentRobotRot.y = newRobotRotY;
                     transform.eulerAngles = currentRobotRot;
                  }
               }
            }
         }
         else if(robotStatus == editor)
         {
         }
         
         // gameStatus -1 makes each robot celebrate unless it is already celebrating or capturing;
         // gameStatus 1 collapses it. The collapse condition also holds for a collapsed robot
         // while robotWalking is still playing.
         if(gc.gameStatus != 0)
         {
            if(gc.gameStatus == -1)
            {
               if(robotStatus == celebrating || robotStatus == capturing)
               {
                  
               }
               else
                  Celebrate();
            }
            else if(gc.gameStatus == 1)
            {
               if(robotStatus != collapsed || animation.IsPlaying("robotWalking"))
                  CollapseRobot();
            }
         } 
      }
   }

   /// <summary>
   /// Robots are recognised by a name containing "robot" and every other object by its exact name,
   /// so objects whose names match no case have no effect here.
   /// </summary>
   public virtual void OnCollisionEnter (Collision collision)
   {
      bool isBombed = false;
      if(collision.gameObject.name.Contains("robot"))
      {
         // An armed crate goes off when the robot meets another robot, and both robots explode;
         // the other one is reached by message.
         if(crateOwned && crateOwned.name == "crateArmed")
         {
            crateOwned.SendMessage("PlayerSetOffCrate");
            collision.gameObject.SendMessage("RobotExplodes");
            RobotExplodes();
            isBombed = true;
         }
         
         if(isBombed == false)
         {
            // Off treadmills, this robot turns away from the other and plays the bump sound, and
            // the other gets ContactingRobot, which explodes both only if that robot carries an
            // armed crate. On a treadmill, bumps are left to the belt.
            if(onTreadmill == 0)
            {
               audio.pitch = Random.Range(0.95f, 1.25f);
               audio.PlayOneShot(robotHitWallSound, 0.75f);
               collision.gameObject.SendMessage("ContactingRobot", gameObject);
               ReverseDirection(collision.gameObject);
            }
         }
      }
      
      else
      {
         switch(collision.gameObject.name)
         {
            case "player":
               // A scared robot, or any robot while a decoy is active, does not catch the player.
               // It only turns away, unless its own armed crate goes off, which bombs the player
               // and destroys the robot.
               if(scared || gc.decoyActive)
               {
                  bool playerHit = false;
                  if(crateOwned && crateOwned.name == "crateArmed")
                  {
                     crateOwned.SendMessage("PlayerSetOffCrate");
                     // The player is turned to 270 when it is to the left of the robot and to 90
                     // otherwise before PlayerBombed runs.
                     Vector3 playerRot = player.transform.eulerAngles;
                     if(collision.gameObject.transform.position.x < transform.position.x)
                        playerRot.y = 270;
                     else
                        playerRot.y = 90;
                     player.transform.eulerAngles = playerRot;
                     playerHit = true;
                     playerScript.PlayerBombed();
                     RobotExplodes();
                     isBombed = true;
                  }
                  
                  if(playerHit == false)
                     GoAwayFromPlayer();
               }
               else
               {
                  if(crateOwned && crateOwned.name == "crateArmed") //robot carrying armed crate
                  {
                     crateOwned.SendMessage("PlayerSetOffCrate");
                     Vector3 playerRot = player.transform.eulerAngles;
                     if(collision.gameObject.transform.position.x < transform.position.x)
                        playerRot.y = 270;
                     else
                        playerRot.y = 90;
                     player.transform.eulerAngles = playerRot;
                     playerScript.PlayerBombed();
                     RobotExplodes();
                     isBombed = true;
                  }
                  
                  // Checked only if the robot's own crate did not go off, so one collision sets
                  // off at most one crate.
                  if(isBombed == false && playerScript.crateOwned && playerScript.crateOwned.name == "crateArmed") //player carrying armed crate
                  {
                     playerScript.crateOwned.SendMessage("PlayerSetOffCrate");
                     Vector3 playerRot = player.transform.eulerAngles;
                     if(collision.gameObject.transform.position.x < transform.position.x)
                        playerRot.y = 270;
                     else
                        playerRot.y = 90;
                     player.transform.eulerAngles = playerRot;
                     playerScript.PlayerBombed();
                     RobotExplodes();
                     isBombed = true;
                  }
                  
                  if(isBombed == false)
                  {
                     // Hammered, magnetized and crushed robots cannot catch the player.
                     if(robotStatus != hammered && robotStatus != magnetized && robotStatus != crushed)
                     {
                        if(gc.tileData[robotX, robotY, 0] == ladder)
                        {
                           // On a ladder tile, a height difference of more than 0.5 units means
                           // the catch happens vertically. Its sign is recorded as 1 for a player
                           // below and -1 for a player above. It counts as a failure on the ladder
                           // only if the player was climbing (the player's status 2).
                           if(!(Mathf.Abs(collision.gameObject.transform.position.y - transform.position.y) <= 0.5f))
                           {
                              if(collision.gameObject.transform.position.y < transform.position.y)
                              {
                                 // CaughtPlayer reads gc.robotOnLadder to choose the ladder
                                 // capture, so it is set before the call below.
                                 gc.robotOnLadder = 1;
                                 if(playerController.playerStatus == 2)
                                    gc.failOnLadder = 1;
                              }
                              else
                              {
                                 gc.robotOnLadder = -1;
                                 if(playerController.playerStatus == 2)
                                    gc.failOnLadder = -1;
                              }
                           }
                        }
                        // A sliding robot reports the failure at the player's own position; any
                        // other robot reports it at its own position.
                        if(robotStatus == sliding)
                        {
                           CaughtPlayer(collision.gameObject.transform.position);
                           playerScript.PlayerFailed(collision.gameObject.transform.position);
                        }
                        else
                        {
                           CaughtPlayer(collision.gameObject.transform.position);
                           playerScript.PlayerFailed(transform.position);
                        }
                        // Capturing makes FixedUpdate leave this robot idle and stops Celebrate
                        // and the hammer from replacing the capture.
                        robotStatus = capturing;
                        gc.PlayerFailed();   
                     }
                  }
               }
               break;
            // Crushers, doors and walls block the robot. With an armed crate the robot explodes
            // instead, and a door or wall is told the side it was hit from: 1 when it lies to the
            // robot's right, -1 when to its left.
            case "crusher":
            case "door":
            case "wall":
               if(crateOwned && crateOwned.name == "crateArmed")
               {
                  crateOwned.SendMessage("PlayerSetOffCrate");
                  RobotExplodes();
                  isBombed = true;
                  switch(collision.gameObject.name)
                  {
                     case "door":
                        if(collision.gameObject.transform.position.x > transform.position.x)
                           collision.gameObject.SendMessage("BreakDoor", 1);
                        else
                           collision.gameObject.SendMessage("BreakDoor", -1);
                        break;
                     case "wall":
                        if(collision.gameObject.transform.position.x > transform.position.x)
                           collision.gameObject.SendMessage("BreakWall", 1);
                        else
                           collision.gameObject.SendMessage("BreakWall", -1);
                        break;
                  }
               }
               // Without an explosion the robot turns away from the obstacle and records contact
               // on that side for the stuck status.
               if(isBombed == false)
               {
                  if(collision.gameObject.transform.position.x > transform.position.x)
                  {
                     directionHoriz = left;
                     touchingRightEdge = true;
                     contactRight = true;
                  }
                  else
                  {
                     directionHoriz = right;
                     touchingLeftEdge = true;
                     contactLeft = true;
                  }
               }
               break;
            // Floor edges always turn the robot back, even with an armed crate.
            case "floorSideRight":
               directionHoriz = left;
               touchingRightEdge = true;
               contactRight = true;
               break;
            case "floorSideLeft":
               directionHoriz = right;
               touchingLeftEdge = true;
               contactLeft = true;
               break;
            // Reaching a tube or pole floor ends any climb or slide: the robot resumes walking,
            // snaps to the floor object's height and picks its walking direction again.
            case "floorTube":
            case "floorPole":
               if(robotStatus != walking)
               {
                  ignoreNow = 0.4f;
                  StartIgnore();
                  shadow.active = true;
                  robotStatus = walking;
                  
                  if(crateOwned)
                  {
                     animation.CrossFade("robotWalkingWithCrate", 0.3f);
                     crateOwned.BroadcastMessage("TransitionToCarryCrate", gameObject);
                  }
                  else
                  {
                     animation.CrossFade("robotWalking", 0.1f);
                     if(crateAvailable)
                     {
                        crateAvailable.gameObject.BroadcastMessage("RobotWantsToOwn", gameObject);
                        StartCoroutine(TurnRobotTo0(5000));
                     }
                  }
                  
                  float horizPosition = collision.gameObject.transform.position.y;
                  Vector3 currentPos = rigidbody.transform.position;
                  currentPos.y = horizPosition;
                  rigidbody.transform.position = currentPos;
                  // Walking freezes Y and Z and leaves X free; ClimbUp and ClimbDown do the
                  // reverse and freeze X, so only the vertical move applies on a column.
                  rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                  
                  FindHorizontalDirection();
               }
               break;
            case "floorLadder":
               // Only a ladder climber steps onto this floor; a sliding robot touching it carries
               // on.
               if(robotStatus == climbing && robotStatus != walking)
               {
                  ignoreNow = 0.4f;
                  StartIgnore();
                  shadow.active = true;
                  robotStatus = walking;
                  
                  if(crateOwned)
                  {
                     animation.CrossFade("robotWalkingWithCrate", 0.3f);
                     crateOwned.BroadcastMessage("TransitionToCarryCrate", gameObject);
                  }
                  else
                  {
                     animation.CrossFade("robotWalking", 0.1f);
                     if(crateAvailable)
                     {
                        crateAvailable.gameObject.BroadcastMessage("RobotWantsToOwn", gameObject);
                        StartCoroutine(TurnRobotTo0(5000));
                     }
                  }
                  
                  float vertPosition = collision.gameObject.transform.position.y;
                  Vector3 currentPos = rigidbody.transform.position;
                  currentPos.y = vertPosition;
                  rigidbody.transform.position = currentPos;
                  rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                  
                  FindHorizontalDirection();
               }
               break;
            case "tubeBaseUpper":
            case "poleHalf":
            case "ladderHalf":
               // Half-way pieces end a ladder climb at once, but a pole slide only when the robot
               // is within 0.2 units of its row's floor height, robotY * 7, e.g. between 13.8 and
               // 14.2 on row 2.
               if(robotStatus == climbing || (robotStatus == sliding && Mathf.Abs(transform.position.y - (robotY * 7)) < 0.2f))
               {
                  if(robotStatus != walking)
                  {
                     ignoreNow = 0.4f;
                     StartIgnore();
                     shadow.active = true;
                     robotStatus = walking;
                     
                     if(crateOwned)
                     {
                        animation.CrossFade("robotWalkingWithCrate", 0.3f);
                        crateOwned.BroadcastMessage("TransitionToCarryCrate", gameObject);
                     }
                     else
                     {
                        animation.CrossFade("robotWalking", 0.1f);
                        if(crateAvailable)
                        {
                           crateAvailable.gameObject.BroadcastMessage("RobotWantsToOwn", gameObject);
                           StartCoroutine(TurnRobotTo0(5000));
                        }
                     }
                     
                     float vertPosition = collision.gameObject.transform.position.y;
                     
                     Vector3 currentPos = rigidbody.transform.position;
                     currentPos.y = vertPosition;
                     rigidbody.transform.position = currentPos;
                     rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

                     FindHorizontalDirection();
                  }
               }
               break;
         }
      }  
   }
   
   /// <summary>
   /// Repeats the turning of OnCollisionEnter for every physics step of contact, so a robot pressed
   /// against a wall or another robot keeps being turned away; crates are not set off here.
   /// </summary>
   public virtual void  OnCollisionStay (Collision collision)
   {
      if(collision.gameObject.name.Contains("robot"))
      {
         if(onTreadmill == 0)
         {
            ReverseDirection(collision.gameObject);
         }
      }
      
      switch(collision.gameObject.name)
      {
         case "player":
            // A scared robot, or any robot during a decoy, keeps turning away from the player for
            // as long as they touch.
            if(scared || gc.decoyActive)
               GoAwayFromPlayer();
            break;
         case "crusher":
         case "door":
         case "wall":
            if(collision.gameObject.transform.position.x > transform.position.x)
            {
               directionHoriz = left;
               touchingRightEdge = true;
               contactRight = true;
            }
            else
            {
               directionHoriz = right;
               touchingLeftEdge = true;
               contactLeft = true;
            }
            break;
         case "floorSideRight":
            directionHoriz = left;
            touchingRightEdge = true;
            contactRight = true;
            break;
         case "floorSideLeft":
            directionHoriz = right;
            touchingLeftEdge = true;
            contactLeft = true;
            break;
      }  
   }
   
   /// <summary>
   /// Leaving a crusher, door or wall always clears the right-side flags, and the left-side flags
   /// too when the obstacle was on the left; floor edges clear only their own side.
   /// </summary>
   public virtual void  OnCollisionExit (Collision collision)
   {
      switch(collision.gameObject.name)
      {
         case "crusher":
         case "door":
         case "wall":
            if(collision.gameObject.transform.position.x > transform.position.x)
            {
               touchingRightEdge = false;
               contactRight = false;
            }
            else
            {
               touchingLeftEdge = false;
               contactLeft = false;
            }
            touchingRightEdge = false;
            contactRight = false;
            break;        
         case "floorSideRight":
            touchingRightEdge = false;
            contactRight = false;
            break;  
         case "floorSideLeft":
            touchingLeftEdge = false;
            contactLeft = false;
            break;  
      }   
   }
   
   public virtual void  OnTriggerEnter (Collider other)
   {
      // A carried crate locks into a cage only when its group equals tileData layer 1 at the
      // robot's tile and layer 0 there holds 9. The crate is unparented, told the tile
      // coordinates, and the robot returns to the plain walk.
      if(other.gameObject.name.Contains("crateCage"))
      {
         if(crateOwned && crateGroup == gc.tileData[robotX, robotY,1] && gc.tileData[robotX, robotY, 0] == 9)
         {
            audio.PlayOneShot(crateLockedSound);
            
            crateOwned.transform.parent = null;
            Vector2 location = new Vector2(robotX, robotY);
            crateOwned.BroadcastMessage("RobotLockCrate", location);
            crateOwned = null;
            // Copying the cycle time keeps the legs in step when switching from the carrying walk
            // to the plain one.
            animation["robotWalking"].time = animation["robotWalkingWithCrate"].time;
            animation.CrossFade("robotWalking", 0.3f);
         }
      }
      else
      {
         switch(other.gameObject.name)
         {
            // A magnet drops any crate, disables the collider and hides the shadow, and holds the
            // robot magnetized until ExitMagnet; the magnet is told which robot it caught.
            case "magnet":
               if(crateOwned)
                  DroppingCrate();
               collider.enabled = false;
               shadow.active = false;
               robotStatus = magnetized;
               other.gameObject.SendMessage("RobotSnagged", gameObject);
               
               animation.CrossFade("pulledToMagnet", 0.1f);
               animation.PlayQueued("magnetIdle", QueueMode.CompleteOthers);
               
               // Tween target in local space: column centre robotX * 4, one unit above the row
               // floor robotY * 7, at z 1.5; tile (3, 2) gives (12, 15, 1.5), reached in 0.15
               // seconds.
               iTween.MoveTo(gameObject, iTween.Hash( "position", new Vector3(robotX * 4,robotY * 7 + 1,1.5f), "time", 0.15f, "islocal", true, "easetype", "easeoutsine"));
               
               int newRotY = 0;
               Quaternion currentRotation = transform.localRotation;
               currentRotation.y = newRotY;
               transform.localRotation = currentRotation;
               // The shadow drops to -0.9 and its z scale goes to 0.5 while the robot hangs;
               // ExitMagnet tweens both back.
               iTween.MoveTo(shadow, iTween.Hash( "position", new Vector3(0,-0.9f,0), "time", 0.15f, "islocal", true, "easetype", "easeoutsine"));
               iTween.ScaleTo(shadow, iTween.Hash( "z", 0.5f, "time", 0.15f, "islocal", true, "easetype", "easeoutsine"));
               break;
            // A full magnet frees the robot by message, plays the pull-down animation followed by
            // the walk, and flips the robot's own direction.
            case "magnetFull":
               other.gameObject.SendMessage("RobotFreed", gameObject);
               animation.CrossFade("pullRobotDown_goingLeft", 0.05f);
               animation.PlayQueued("robotWalking", QueueMode.CompleteOthers);
               ReverseDirection(gameObject);
               break;
            // Once capturing the robot ignores the hammer; otherwise the hammer swings and
            // HitByHammer finishes the robot 0.2 seconds later.
            case "hammer":
               print("HAMMER TIME!");
               if(robotStatus != capturing)
               {
                  other.gameObject.SendMessage("SwingHammer");
                  StartCoroutine(HitByHammer());
               }
               break;
            case "crateArmed":
            case "crateGroup":
               // A robot without a crate that is walking or turning asks the crate for ownership,
               // and the crate answers with PermissionToOwnCrate. Otherwise the crate is
               // remembered so the robot can ask when it next starts walking.
               if(crateOwned == null && (robotStatus == walking || robotStatus == turning))
               {
                  other.gameObject.BroadcastMessage("RobotWantsToOwn", gameObject);
               }
               else
               {
                     crateAvailable = other.gameObject;
               }
               break;
            case "crateCage":
               if(crateOwned && crateGroup == gc.tileData[robotX, robotY,1] && gc.tileData[robotX, robotY, 0] == 9)
               {
                  crateOwned.transform.parent = null;
                  Vector2 location = new Vector2(robotX, robotY);
                  crateOwned.BroadcastMessage("LockCrate", location);
                  crateOwned = null;
               }
               break;
            // Midway triggers mark the heights where a climbing robot may step off; the climbing
            // branch of FixedUpdate uses the stored position and the count.
            case "ladderMidway":
               climbingLocationX = other.gameObject.transform.position.x;
               climbingLocationY = other.gameObject.transform.position.y;
               touchingLadderMiddle++;
               break;
            case "tubeMidway":
            case "poleMidway":
               climbingLocationX = other.gameObject.transform.position.x;
               climbingLocationY = other.gameObject.transform.position.y;
               touchingPoleMiddle++;
               break;
            case "gapBeam":
               currentGap = other.gameObject;
               other.gameObject.BroadcastMessage("AddContact");
               break;
            // Passes tileData layer 1 at the robot's tile to gc.ProcessComputerPress, then
            // activates the trigger object.
            case "trigger":
               gc.ProcessComputerPress(gc.tileData[robotX, robotY,1]);
               other.gameObject.SendMessage("ActivateTrigger");
               break;
            // A zapper releases any crate and then explodes the robot.
            case "zapper":
               if(crateOwned)
                  DroppingCrate();
               RobotExplodes();
               break;
            // Slots fill in entry order, the first treadmill at index 0 and a second at index 1.
            case "treadmill":
               onTreadmill++;
               treadmillLocation[onTreadmill - 1] = other.gameObject.transform.position;
               break;
         }
      }
   }
   
   public virtual void  OnTriggerStay (Collider other)
   {
   }
   
   public virtual void  OnTriggerExit (Collider other)
   {
      switch(other.gameObject.name)
      {
         case "crateArmed":
         case "crateGroup":
            crateAvailable = null;
            break;
         case "crateShadow":
            // A crate shadow's parent is the crate, so this compares that crate with ownedCrate.
            GameObject newCrate = other.gameObject.transform.parent.gameObject;
            if(newCrate == ownedCrate)
               ownedCrate = null;
            break;
         case "ladderMidway":
            touchingLadderMiddle--;
            // The clamp keeps an exit without a matching entry from driving the count below 0.
            touchingLadderMiddle = Mathf.Clamp(touchingLadderMiddle, 0, 1000);
            break;
         case "tubeMidway":
         case "poleMidway":
            touchingPoleMiddle--;
            touchingPoleMiddle = Mathf.Clamp(touchingPoleMiddle, 0, 1000);
            break;
         // Releases the gap beam this robot was counted on.
         case "gapBeam":
            currentGap = null;            
            other.gameObject.BroadcastMessage("RemoveContact");
            break;
         case "treadmill":
            // When the treadmill in slot 0 is left and another is still touched, the remaining one
            // is moved into slot 0, because the walking code reads slot 0 when the count is 1.
            onTreadmill--;
            if(onTreadmill != 0 && treadmillLocation[0] == other.gameObject.transform.position)
            {
               treadmillLocation[0] = treadmillLocation[1];
            }
            break;
      }
   }
   
   /// <summary>
   /// Takes the robot out of play at heading 0; FixedUpdate does nothing while inCradle, and
   /// TurnOnCollider brings back the collider and shadow.
   /// </summary>
   public virtual void  PutInCradle ()
   {
      robotStatus = inCradle;
      animation.Play("cradleIdle");
      shadow.active = false;
      collider.enabled = false;
      transform.eulerAngles = new Vector3(0,0,0);
   }
   
   /// <summary>
   /// Starts climbing on a ladder tile or sliding on a pole tile, as read from tileData layer 0 at
   /// the robot's tile; the callers in FixedUpdate have already checked that layer. A ladder makes
   /// the robot drop its crate, while a pole lets it carry the crate and tells the crate.
   /// </summary>
   public virtual void  ClimbUp ()
   {
      shadow.active = false;
      
      // Freezing X and leaving Y free lets the vertical move in FixedUpdate carry the robot along
      // the column.
      rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
      StartCoroutine(TurnRobotTo180(1800));
      if(gc.tileData[robotX, robotY, 0] == ladder)
      {
         robotStatus = climbing;
         animation.CrossFade("robotClimbing", 0.3f);
         // Speed 1 plays the climb forward; ClimbDown plays the same clip at -1.
         animation["robotClimbing"].speed = 1;
         if(crateOwned)
            DroppingCrate();
      }
      if(gc.tileData[robotX, robotY, 0] == pole)
      {
         // On a pole this 0-degree turn cancels the 180-degree turn started above, through
         // currentTurn.
         StartCoroutine(TurnRobotTo0(1800));
         robotStatus = sliding;
         if(crateOwned)
         {
            animation.CrossFade("upTubeWithCrate", 0.3f);
            crateOwned.BroadcastMessage("RobotUpTube");
         }
         else
            animation.CrossFade("upTube", 0.3f);
      }
      directionVert = up;
   }
   
   /// <summary>
   /// Mirror of ClimbUp for going down: the ladder climb plays backward, and a pole uses the
   /// down-tube animations and tells the crate RobotDownTube.
   /// </summary>
   public virtual void  ClimbDown ()
   {
      shadow.active = false;
      rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
      if(gc.tileData[robotX, robotY, 0] == ladder)
      {
         StartCoroutine(TurnRobotTo180(1800));
         robotStatus = climbing;
         animation.CrossFade("robotClimbing", 0.3f);
         animation["robotClimbing"].speed = -1;
         if(crateOwned)
            DroppingCrate();
      }
      if(gc.tileData[robotX, robotY, 0] == pole)
      {
         robotStatus = sliding;
         StartCoroutine(TurnRobotTo0(1800));
         if(crateOwned)
         {
            animation.CrossFade("downTubeWithCrate", 0.3f);
            crateOwned.BroadcastMessage("RobotDownTube");
         }
         else
            animation.CrossFade("downTube", 0.3f);
      }
      directionVert = down;
   }
   
   /// <summary>
   /// Random pitch between 0.95 and 1.05 varies each repeated footstep.
   /// </summary>
   public virtual void  PlayMarchSound ()
   {
      audio.pitch = Random.Range(0.95f, 1.05f);
      audio.PlayOneShot(marchSound);
   }
   
   public virtual void  PlayLadderSound ()
   {
      audio.pitch = Random.Range(0.95f, 1.05f);
      audio.PlayOneShot(robotLadderSound);
   }
   
   /// <summary>
   /// Passing the robot itself flips its horizontal direction, e.g. 1 becomes -1. Passing another
   /// robot turns it away from that robot: horizontally when walking, vertically when climbing, and
   /// not at all in other statuses. Either way, a crate-push animation that is playing is swapped
   /// for the walk at the same cycle time.
   /// </summary>
   public virtual void  ReverseDirection (GameObject collidingRobot)
   {
      if(gameObject == collidingRobot)
      {
         directionHoriz *= -1;
      }
      else
      {
         if(robotStatus == walking)
         {
            if(collidingRobot.transform.position.x > transform.position.x)
               directionHoriz = left;
            else
               directionHoriz = right;
         }
         else if(robotStatus == climbing)
         {
            if(collidingRobot.transform.position.y > transform.position.y)
               directionVert = down;
            else
               directionVert = up;
         }
      }
      
      if(animation.IsPlaying("robotPushingCrate"))
      {
         animation["robotWalking"].time = animation["robotPushingCrate"].time;
         animation.CrossFade("robotWalking", 0.3f);
      }
   }
   
   /// <summary>
   /// Makes the given robot turn away from this one.
   /// </summary>
   public virtual void  ReverseOtherRobot (GameObject otherRobot, robotController otherRobotScript)
   {
      otherRobotScript.ReverseDirection(gameObject);
	}
   
   /// <summary>
   /// Tweens from 0.4 to 0 over 0.4 seconds and writes each value into ignoreNow through
   /// UpdateIgnore; the tween ends on exactly 0, so the climb test ignoreNow == 0 passes again
   /// afterward.
   /// </summary>
   public virtual void  StartIgnore ()
   {
      iTween.ValueTo(gameObject, iTween.Hash( "from", 0.4f, "to", 0, "time", 0.4f, "onupdatetarget", gameObject, "onupdate", "UpdateIgnore"));
   }
   
   public virtual void  UpdateIgnore (float ignoreValue)
   {
      ignoreNow = ignoreValue;
   }
   
   /// <summary>
   /// The robot explodes in every case; only with an armed crate does the camera shake harder and
   /// the meteor get destroyed. Unity carries out Destroy at the end of the frame, so crateOwned
   /// can still be read after RobotExplodes.
   /// </summary>
   public virtual void MeteorHitRobot (GameObject theMeteor)
   {
      RobotExplodes();
      if(crateOwned && crateOwned.name == "crateArmed")
      {
         gc.ShakeCamera(1,1);
         theMeteor.SendMessage("DestroyMeteor");
      }
   }
   
   /// <summary>
   /// Runs once per robot: shakes the camera, decrements gc.totalRobots, releases any gap beam,
   /// spawns the explosion and debris 2.5 units up at z 0, stops this object's tweens and destroys
   /// it.
   /// </summary>
   public virtual void RobotExplodes ()
   {
      if(!robotExploding)
      {
         gc.ShakeCamera(0.5f,0.5f);
         gc.totalRobots--;
         robotExploding = true;
         
         if(currentGap)
            currentGap.BroadcastMessage("RemoveContact");
         
         robotParticles = (GameObject)Instantiate(robotExplodes, new Vector3(transform.position.x, transform.position.y + 2.5f, 0), Quaternion.identity);
         Instantiate(robotDebris, new Vector3(transform.position.x, transform.position.y + 2.5f, 0), Quaternion.identity);
         
         // Stops this robot's tweens, such as the ignore timer, before the object is destroyed.
         iTween.Stop(gameObject);
         Destroy(gameObject);         
      }
   }
   
   /// <summary>
   /// Removes the collider, so no further collision callbacks reach this robot, and plays a
   /// collapse that suits the status: magnetized and other robots turn to 0, a ladder climber turns
   /// to 180, and a sliding robot keeps its current pose and animation.
   /// </summary>
   public virtual void CollapseRobot()
   {   
      Destroy(gameObject.collider);
      if(robotStatus == magnetized)
      {
         StartCoroutine(TurnRobotTo0(1800));
         animation.CrossFade("magnetCollapse", 0.1f);
      }
      else if(robotStatus == climbing)
      {
         StartCoroutine(TurnRobotTo180(1800));
         animation.CrossFade("collapseOnLadder", 0.1f);
      }
      else if(robotStatus == sliding)
      {
      }
      else
      {
         StartCoroutine(TurnRobotTo0(1800));
         animation.CrossFade("robotCollapsing", 0.1f);
      }
      // FixedUpdate can call CollapseRobot again on later steps, and this check plays the sound
      // only on the first collapse.
      if(robotStatus != collapsed)
      {
         robotStatus = collapsed;
         audio.pitch = Random.Range(0.95f, 1.05f);
         audio.PlayOneShot(robotCollapseSound);
      }
      // The crate is dropped once the status is collapsed, so it falls instead of being set down.
      if(crateOwned)
         DroppingCrate();
   }
   
   /// <summary>
   /// Rotates toward heading 0 at rotationSpeed degrees per second, going down from headings up to
   /// 180 and up from headings above 180, and snaps to 0 when a step crosses it. From 10 at 600
   /// degrees per second, one 0.02-second step gives -2, which reads back as 358, above 180, so the
   /// heading becomes 0. Speed 0 sets it at once.
   /// </summary>
   public virtual IEnumerator TurnRobotTo0 (int rotationSpeed)
   {         
      currentTurn++;
      if(currentTurn > 99)
         currentTurn = 1;
      
      int thisTurn = currentTurn;
      turningTarget = 0;
      
	   if(rotationSpeed == 0)
	   {
         Vector3 euler = transform.eulerAngles;
         euler.y = 0;
         transform.eulerAngles = euler;
	   }
	   else
	   {
		   // Loops until the floored heading is 0 or a newer turn has taken over; while gameplay
		   // is paused it yields without turning.
		   while (Mathf.Floor(transform.eulerAngles.y) != 0 && currentTurn == thisTurn)
		   {
            if(gc.gameplayPaused == false)
            {
               Vector3 euler = transform.eulerAngles;
               if(euler.y <= 180)
               {
                  euler.y = euler.y - (rotationSpeed * Time.deltaTime);
                  transform.eulerAngles = euler;
                  if(transform.eulerAngles.y > 180)
                  {
                     euler = transform.eulerAngles;
                     euler.y = 0;
                     transform.eulerAngles = euler;
                  }
               }
               else
               {
                  euler.y = euler.y + (rotationSpeed * Time.deltaTime);
                  transform.eulerAngles = euler;
                  if(transform.eulerAngles.y < 180)
                  {
                     euler = transform.eulerAngles;
                     euler.y = 0;
                     transform.eulerAngles = euler;
                  }
               }
            }
			   yield return null;
		   }
	   }
   }
   
   /// <summary>
   /// Left-facing turn, skipped once the robot has caught the player. It approaches from either
   /// side and snaps once within 3 degrees: from 100 at 600 degrees per second, one 0.02-second
   /// step gives 88, below 93, so it lands on 90.
   /// </summary>
   public virtual IEnumerator TurnRobotTo90 (int rotationSpeed)
   {
      if(caughtPlayer)
         yield break;
      currentTurn++;
      if(currentTurn > 99)
         currentTurn = 1;
      
      int thisTurn = currentTurn;
      turningTarget = 90;
		
	   if(rotationSpeed == 0)
	   {
         Vector3 euler = transform.eulerAngles;
         euler.y = 90;
         transform.eulerAngles = euler;
	   }
	   else
	   {
		   while (Mathf.Floor(transform.eulerAngles.y) != 90 && currentTurn == thisTurn)
		   {
            if(gc.gameplayPaused == false)
            {
               Vector3 euler = transform.eulerAngles;
               if(euler.y > 90)
               {
                  euler.y = euler.y - (rotationSpeed * Time.deltaTime);
                  transform.eulerAngles = euler;
                  if(transform.eulerAngles.y < 93)
                  {
                     euler = transform.eulerAngles;
                     euler.y = 90;
                     transform.eulerAngles = euler;
                  }
               }
               else
               {
                  euler.y = euler.y + (rotationSpeed * Time.deltaTime);
                  transform.eulerAngles = euler;
                  if(transform.eulerAngles.y > 87)
                  {
                     euler = transform.eulerAngles;
                     euler.y = 90;
                     transform.eulerAngles = euler;
                  }
               }
            }
			   yield return null;
		   }
	   }
   }
   
   /// <summary>
   /// Climbing heading. From above 180 it decreases, otherwise it increases, snapping when it
   /// passes 180: 170 plus 36 (1800 degrees per second over 0.02 seconds) gives 206, which becomes
   /// 180.
   /// </summary>
   public virtual IEnumerator TurnRobotTo180 (int rotationSpeed)
   {
      currentTurn++;
      if(currentTurn > 99)
         currentTurn = 1;
      
		int thisTurn = currentTurn;
		turningTarget = 180;
		
	   if(rotationSpeed == 0)
	   {
         Vector3 euler = transform.eulerAngles;
         euler.y = 180;
         transform.eulerAngles = euler;
	   }
	   else
	   {
		   while (Mathf.Floor(transform.eulerAngles.y) != 180 && currentTurn == thisTurn)
		   {
            if(gc.gameplayPaused == false)
            {
               Vector3 euler = transform.eulerAngles;
               if(euler.y > 180)
               {
                  euler.y = euler.y - (rotationSpeed * Time.deltaTime);
                  transform.eulerAngles = euler;
                  if(transform.eulerAngles.y < 180)
                  {
                     euler = transform.eulerAngles;
                     euler.y = 180;
                     transform.eulerAngles = euler;
                  }
               }
               else
               {
                  euler.y = euler.y + (rotationSpeed * Time.deltaTime);
                  transform.eulerAngles = euler;
                  if(transform.eulerAngles.y > 180)
                  {
                     euler = transform.eulerAngles;
                     euler.y = 180;
                     transform.eulerAngles = euler;
                  }
               }
            }
			   yield return null;
		   }
	   }
   }
   
   /// <summary>
   /// Right-facing turn, skipped once the robot has caught the player, and snapping to 270 when a
   /// step passes it.
   /// </summary>
   public virtual IEnumerator TurnRobotTo270 (int rotationSpeed)
   {
      if(caughtPlayer)
         yield break;
      currentTurn++;
      if(currentTurn > 99)
         currentTurn = 1;
      
      int thisTurn = currentTurn;
      turningTarget = 270;
      
		if(rotationSpeed == 0)
		{
         Vector3 euler = transform.eulerAngles;
         euler.y = 270;
         transform.eulerAngles = euler;
		}
		else
		{
			while (Mathf.Floor(transform.eulerAngles.y) != 270 && currentTurn == thisTurn)
			{
            if(gc.gameplayPaused == false)
            {
               Vector3 euler = transform.eulerAngles;
               // A heading of exactly 0 is first set to 350, so the next steps decrease it toward
               // 270 instead of increasing through 90 and 180.
               if(euler.y == 0)
               {
                  euler.y = 350;
                  transform.eulerAngles = euler;
               }
               else if(euler.y > 270)
               {
                  euler.y = euler.y - (rotationSpeed * Time.deltaTime);
                  transform.eulerAngles = euler;
                  if(transform.eulerAngles.y < 270)
                  {
                     euler = transform.eulerAngles;
                     euler.y = 270;
                     transform.eulerAngles = euler;
                  }
               }
               else
               {
                  euler.y = euler.y + (rotationSpeed * Time.deltaTime);
                  transform.eulerAngles = euler;
                  if(transform.eulerAngles.y > 270)
                  {
                     euler = transform.eulerAngles;
                     euler.y = 270;
                     transform.eulerAngles = euler;
                  }
               }
            }
				yield return null;
			}
		}
   }
   
   /// <summary>
   /// Turns to any target with Mathf.MoveTowards at ten times rotationSpeed degrees per second,
   /// working from the heading held in curEuler; speed -1 sets it at once. PlayCelebrationAnim
   /// passes 90, which is 900 degrees per second or 18 degrees per 0.02-second step.
   /// </summary>
   public virtual IEnumerator TurnRobot (int rotationSpeed, float rotationTarget)
   {
      Vector3 curEuler = transform.eulerAngles;
      currentTurn++;
      if(currentTurn > 99)
         currentTurn = 1;
      int thisTurn = currentTurn;
		
		if(rotationSpeed == -1)
		{
         Vector3 euler = transform.eulerAngles;
         euler.y = rotationTarget;
         transform.eulerAngles = euler;
		}
		else
		{
         while (gameObject.transform.eulerAngles.y != rotationTarget && currentTurn == thisTurn)
         {
            if(gc.gameplayPaused == false)
            {
               curEuler.y = Mathf.MoveTowards(curEuler.y, rotationTarget, rotationSpeed * 10 * Time.deltaTime);
               Vector3 euler = transform.eulerAngles;
               euler.y = curEuler.y;
               transform.eulerAngles = euler;
            }
				yield return null;
			}
		}
   }
   
   /* power nap */
   
   public virtual void EnterSleep ()
   {
      // Freezes the robot: saves its status, sets the speed of the one clip that status plays to
      // 0, puts a carried crate to sleep, and switches to sleeping. A pick-up in progress is
      // stopped outright instead, crate animation included, and flagged with snapToWalk.
      if(!sleepingNow)
      {
         sleepingNow = true;
         
         previousStatus = robotStatus;
         
         previousAnim = string.Empty;
         previousAnimExtra = string.Empty;
         snapToWalk = false;
         
         if(robotStatus == climbing)
         {
            previousSpeed = (int)animation["robotClimbing"].speed;
            previousAnim = "robotClimbing";
            animation["robotClimbing"].speed = 0;
         }
         else if(robotStatus == sliding)
         {
            if(animation.IsPlaying("downTube"))
            {
               previousSpeed = (int)animation["downTube"].speed;
               previousAnim = "downTube";
               animation["downTube"].speed = 0;
            }
            else if(animation.IsPlaying("downTubeWithCrate"))
            {
               previousSpeed = (int)animation["downTubeWithCrate"].speed;
               previousAnim = "downTubeWithCrate";
               animation["downTubeWithCrate"].speed = 0;
            }
            else if(animation.IsPlaying("upTube"))
            {
               previousSpeed = (int)animation["upTube"].speed;
               previousAnim = "upTube";
               animation["upTube"].speed = 0;
            }
            else if(animation.IsPlaying("upTubeWithCrate"))
            {
               previousSpeed = (int)animation["upTubeWithCrate"].speed;
               previousAnim = "upTubeWithCrate";
               animation["upTubeWithCrate"].speed = 0;
            }
         }
         else if(robotStatus == walking)
         {
            if(animation.IsPlaying("robotPickUpCrateRight"))
            {
               // The pick-up is not frozen but stopped, and the crate is told to stop too;
               // ExitSleep then snaps both to the carrying walk.
               animation.Stop();
               crateOwned.SendMessage("StopAnimation");
               snapToWalk = true;
            }
            else if(animation.IsPlaying("robotPickUpCrateLeft"))
            {
               animation.Stop();
               crateOwned.SendMessage("StopAnimation");
               snapToWalk = true;
            }
            else if(animation.IsPlaying("robotWalking"))
            {
               previousSpeed = (int)animation["robotWalking"].speed;
               previousAnim = "robotWalking";
               animation["robotWalking"].speed = 0;
            }
            else if(animation.IsPlaying("robotWalkingWithCrate"))
            {
               previousSpeed = (int)animation["robotWalkingWithCrate"].speed;
               previousAnim = "robotWalkingWithCrate";
               animation["robotWalkingWithCrate"].speed = 0;
            }
         }
         else if(robotStatus == stuck)
         {
            previousSpeed = (int)animation["robotIdle"].speed;
            previousAnim = "robotIdle";
            animation["robotIdle"].speed = 0;
         }
         
         // A crate that was being picked up already got StopAnimation, so it is not also sent
         // EnterSleep.
         if(crateOwned && !snapToWalk)
            crateOwned.SendMessage("EnterSleep");
         
         robotStatus = sleeping;
         // Lets the player pass through the sleeping robot; ExitSleep turns collisions back on.
         Physics.IgnoreCollision(player.collider, gameObject.collider);
      }
   }
   
   /// <summary>
   /// Restores the saved status and player collisions. After an interrupted pick-up it goes
   /// straight to carrying the crate; otherwise it wakes the crate and restores the frozen clip's
   /// speed.
   /// </summary>
   public virtual void ExitSleep ()
   {
      if(sleepingNow)
      {
         sleepingNow = false;
         robotStatus = previousStatus;
         Physics.IgnoreCollision(player.collider, gameObject.collider, false);
         
         if(snapToWalk)
         {
            animation.CrossFade("robotWalkingWithCrate", 0.1f);
            crateOwned.SendMessage("SnapToRobotWalking");
         }
         else
         {
            if(crateOwned)
               crateOwned.SendMessage("ExitSleep");
            if(previousAnim != string.Empty)
               animation[previousAnim].speed = previousSpeed;
         }
      }
   }
   
   /// <summary>
   /// Re-enables the collider, plays the cradle swing and tweens the robot in 0.15 seconds down to
   /// its row's floor, robotY * 7, at z 0; iTween then calls FreedFromMagnet. The shadow's position
   /// and scale are tweened back at the same time.
   /// </summary>
   public virtual void ExitMagnet ()
   {
      collider.enabled = true;
      animation.CrossFade("cradleSwing", 0.3f);
      iTween.MoveTo(gameObject, iTween.Hash( "y", robotY * 7, "z", 0, "time", 0.15f, "islocal", true, "easetype", "easeoutsine", "onComplete", "FreedFromMagnet"));
      
      iTween.MoveTo(shadow, iTween.Hash( "position", new Vector3(0,0.01f,0), "time", 0.15f, "islocal", true, "easetype", "easeoutsine"));
      iTween.ScaleTo(shadow, iTween.Hash( "z", 1, "time", 0.15f, "islocal", true, "easetype", "easeoutsine"));
   }
   
   /// <summary>
   /// Completes the release: the robot walks again, chooses a side with FindHorizontalDirection and
   /// turns toward it at 300 degrees per second.
   /// </summary>
   public virtual void FreedFromMagnet ()
   {
      robotStatus = walking;
      shadow.active = true;
      if(crateOwned)
      {
         animation.CrossFade("robotWalkingWithCrate", 0.3f);
         crateOwned.BroadcastMessage("TransitionToCarryCrate", gameObject);
      }
      else
         animation.CrossFade("robotWalking", 0.1f);
      FindHorizontalDirection();
      if(directionHoriz == right)
         StartCoroutine(TurnRobotTo270(300));
      else
         StartCoroutine(TurnRobotTo90(300));
   }
   
   /* PAUSE */
   
   float[] animSpeed;
   /// <summary>
   /// animSpeed holds, per index, the speed PauseRobot took from the clip whose name sits at the
   /// same index in animNames, or 0 when that clip was already stopped; UnpauseRobot restores only
   /// nonzero entries.
   /// </summary>
   string[] animNames;
   
   /// <summary>
   /// Saves and zeroes each clip's speed by index. A clip whose speed was already 0, such as one
   /// EnterSleep froze, leaves its slot as it was.
   /// </summary>
   public virtual void PauseRobot()
   {
      robotPaused = true;
      
      // Clears the saved speeds before recording the current ones.
      for(int i = 0; i < 38; i++)
         animSpeed[i] = 0;
      
      if(animation["robotIdle"].speed != 0)
      {
         animSpeed[0] = animation["robotIdle"].speed;
         animation["robotIdle"].speed = 0;
      }
      if(animation["robotWalking"].speed != 0)
      {
         animSpeed[1] = animation["robotWalking"].speed;
         animation["robotWalking"].speed = 0;
      }
      if(animation["robotPushingCrate"].speed != 0)
      {
         animSpeed[2] = animation["robotPushingCrate"].speed;
         animation["robotPushingCrate"].speed = 0;
      }
      if(animation["robotCollapsing"].speed != 0)
      {
         animSpeed[3] = animation["robotCollapsing"].speed;
         animation["robotCollapsing"].speed = 0;
      }
      if(animation["robotClimbing"].speed != 0)
      {
         animSpeed[4] = animation["robotClimbing"].speed;
         animation["robotClimbing"].speed = 0;
      }
      if(animation["robotWalkingWithCrate"].speed != 0)
      {
         animSpeed[5] = animation["robotWalkingWithCrate"].speed;
         animation["robotWalkingWithCrate"].speed = 0;
      }
      if(animation["robotPickUpCrateRight"].speed != 0)
      {
         animSpeed[6] = animation["robotPickUpCrateRight"].speed;
         animation["robotPickUpCrateRight"].speed = 0;
      }
      if(animation["robotPickUpCrateLeft"].speed != 0)
      {
         animSpeed[7] = animation["robotPickUpCrateLeft"].speed;
         animation["robotPickUpCrateLeft"].speed = 0;
      }
      if(animation["robotWalkingSilent"].speed != 0)
      {
         animSpeed[8] = animation["robotWalkingSilent"].speed;
         animation["robotWalkingSilent"].speed = 0;
      }
      if(animation["robotSliding"].speed != 0)
      {
         animSpeed[9] = animation["robotSliding"].speed;
         animation["robotSliding"].speed = 0;
      }
      if(animation["lookAtPlayerCaught_Left"].speed != 0)
      {
         animSpeed[10] = animation["lookAtPlayerCaught_Left"].speed;
         animation["lookAtPlayerCaught_Left"].speed = 0;
      }
      if(animation["lookAtPlayerCaught_Right"].speed != 0)
      {
         animSpeed[11] = animation["lookAtPlayerCaught_Right"].speed;
         animation["lookAtPlayerCaught_Right"].speed = 0;
      }
      if(animation["lookAtPlayerCaught_UpLeft"].speed != 0)
      {
         animSpeed[12] = animation["lookAtPlayerCaught_UpLeft"].speed;
         animation["lookAtPlayerCaught_UpLeft"].speed = 0;
      }
      if(animation["lookAtPlayerCaught_UpRight"].speed != 0)
      {
         animSpeed[13] = animation["lookAtPlayerCaught_UpRight"].speed;
         animation["lookAtPlayerCaught_UpRight"].speed = 0;
      }
      if(animation["lookAtPlayerCaughtDownLeft"].speed != 0)
      {
         animSpeed[14] = animation["lookAtPlayerCaughtDownLeft"].speed;
         animation["lookAtPlayerCaughtDownLeft"].speed = 0;
      }
      if(animation["lookAtPlayerCaughtDownRight"].speed != 0)
      {
         animSpeed[15] = animation["lookAtPlayerCaughtDownRight"].speed;
         animation["lookAtPlayerCaughtDownRight"].speed = 0;
      }
      if(animation["playerSlammedAndKickedAway"].speed != 0)
      {
         animSpeed[16] = animation["playerSlammedAndKickedAway"].speed;
         animation["playerSlammedAndKickedAway"].speed = 0;
      }
      if(animation["celebrate_cabbagePatch"].speed != 0)
      {
         animSpeed[17] = animation["celebrate_cabbagePatch"].speed;
         animation["celebrate_cabbagePatch"].speed = 0;
      }
      if(animation["celebrate_runningMan"].speed != 0)
      {
         animSpeed[18] = animation["celebrate_runningMan"].speed;
         animation["celebrate_runningMan"].speed = 0;
      }
      if(animation["celebrate_sprinkler"].speed != 0)
      {
         animSpeed[19] = animation["celebrate_sprinkler"].speed;
         animation["celebrate_sprinkler"].speed = 0;
      }
      if(animation["downTube"].speed != 0)
      {
         animSpeed[20] = animation["downTube"].speed;
         animation["downTube"].speed = 0;
      }
      if(animation["downTubeWithCrate"].speed != 0)
      {
         animSpeed[21] = animation["downTubeWithCrate"].speed;
         animation["downTubeWithCrate"].speed = 0;
      }
      if(animation["upTube"].speed != 0)
      {
         animSpeed[22] = animation["upTube"].speed;
         animation["upTube"].speed = 0;
      }
      if(animation["upTubeWithCrate"].speed != 0)
      {
         animSpeed[23] = animation["upTubeWithCrate"].speed;
         animation["upTubeWithCrate"].speed = 0;
      }
      if(animation["lookAtPlayerCaughtLadderLeft"].speed != 0)
      {
         animSpeed[24] = animation["lookAtPlayerCaughtLadderLeft"].speed;
         animation["lookAtPlayerCaughtLadderLeft"].speed = 0;
      }
      if(animation["lookAtPlayerCaughtLadderRight"].speed != 0)
      {
         animSpeed[25] = animation["lookAtPlayerCaughtLadderRight"].speed;
         animation["lookAtPlayerCaughtLadderRight"].speed = 0;
      }
      if(animation["ladderDanceLeft"].speed != 0)
      {
         animSpeed[26] = animation["ladderDanceLeft"].speed;
         animation["ladderDanceLeft"].speed = 0;
      }
      if(animation["ladderDanceRight"].speed != 0)
      {
         animSpeed[27] = animation["ladderDanceRight"].speed;
         animation["ladderDanceRight"].speed = 0;
      }
      if(animation["tubeDance"].speed != 0)
      {
         animSpeed[28] = animation["tubeDance"].speed;
         animation["tubeDance"].speed = 0;
      }
      if(animation["lookAtPlayerCaughtTubeLeft"].speed != 0)
      {
         animSpeed[29] = animation["lookAtPlayerCaughtTubeLeft"].speed;
         animation["lookAtPlayerCaughtTubeLeft"].speed = 0;
      }
      if(animation["lookAtPlayerCaughtTubeRight"].speed != 0)
      {
         animSpeed[30] = animation["lookAtPlayerCaughtTubeRight"].speed;
         animation["lookAtPlayerCaughtTubeRight"].speed = 0;
      }
      if(animation["lookAtPlayerCaughtTubeIdleLeft"].speed != 0)
      {
         animSpeed[31] = animation["lookAtPlayerCaughtTubeIdleLeft"].speed;
         animation["lookAtPlayerCaughtTubeIdleLeft"].speed = 0;
      }
      if(animation["lookAtPlayerCaughtTubeIdleRight"].speed != 0)
      {
         animSpeed[32] = animation["lookAtPlayerCaughtTubeIdleRight"].speed;
         animation["lookAtPlayerCaughtTubeIdleRight"].speed = 0;
      }
      if(animation["playerCaughtOnLadderFromAbove"].speed != 0)
      {
         animSpeed[33] = animation["playerCaughtOnLadderFromAbove"].speed;
         animation["playerCaughtOnLadderFromAbove"].speed = 0;
      }
      if(animation["playerCaughtOnLadderFromBelow"].speed != 0)
      {
         animSpeed[34] = animation["playerCaughtOnLadderFromBelow"].speed;
         animation["playerCaughtOnLadderFromBelow"].speed = 0;
      }
      if(animation["cradleIdle"].speed != 0)
      {
         animSpeed[35] = animation["cradleIdle"].speed;
         animation["cradleIdle"].speed = 0;
      }
      if(animation["cradleSwing"].speed != 0)
      {
         animSpeed[36] = animation["cradleSwing"].speed;
         animation["cradleSwing"].speed = 0;
      }
      if(animation["cradleSwingSlow"].speed != 0)
      {
         animSpeed[37] = animation["cradleSwingSlow"].speed;
         animation["cradleSwingSlow"].speed = 0;
      }
      if(animation["pulledToMagnet"].speed != 0)
      {
         animSpeed[38] = animation["pulledToMagnet"].speed;
         animation["pulledToMagnet"].speed = 0;
      }
      if(animation["pullRobotDown_goingLeft"].speed != 0)
      {
         animSpeed[39] = animation["pullRobotDown_goingLeft"].speed;
         animation["pullRobotDown_goingLeft"].speed = 0;
      }
      if(animation["magnetIdle"].speed != 0)
      {
         animSpeed[40] = animation["magnetIdle"].speed;
         animation["magnetIdle"].speed = 0;
      }
      if(animation["hitByHammer"].speed != 0)
      {
         animSpeed[41] = animation["hitByHammer"].speed;
         animation["hitByHammer"].speed = 0;
      }
      if(animation["magnetCollapse"].speed != 0)
      {
         animSpeed[42] = animation["magnetCollapse"].speed;
         animation["magnetCollapse"].speed = 0;
      }
      if(animation["collapseOnLadder"].speed != 0)
      {
         animSpeed[43] = animation["collapseOnLadder"].speed;
         animation["collapseOnLadder"].speed = 0;
      }
   }
   
   /// <summary>
   /// Writes each nonzero saved speed back to the clip at the same index, so the index order here
   /// must match PauseRobot's.
   /// </summary>
   public virtual void UnpauseRobot()
   {
      robotPaused = false;
      
      if(animSpeed[0] != 0)
         animation["robotIdle"].speed = animSpeed[0];
      if(animSpeed[1] != 0)
         animation["robotWalking"].speed = animSpeed[1];
      if(animSpeed[2] != 0)
         animation["robotPushingCrate"].speed = animSpeed[2];
      if(animSpeed[3] != 0)
         animation["robotCollapsing"].speed = animSpeed[3];
      if(animSpeed[4] != 0)
         animation["robotClimbing"].speed = animSpeed[4];
      if(animSpeed[5] != 0)
         animation["robotWalkingWithCrate"].speed = animSpeed[5];
      if(animSpeed[6] != 0)
         animation["robotPickUpCrateRight"].speed = animSpeed[6];
      if(animSpeed[7] != 0)
         animation["robotPickUpCrateLeft"].speed = animSpeed[7];
      if(animSpeed[8] != 0)
         animation["robotWalkingSilent"].speed = animSpeed[8];
      if(animSpeed[9] != 0)
         animation["robotSliding"].speed = animSpeed[9];
      if(animSpeed[10] != 0)
         animation["lookAtPlayerCaught_Left"].speed = animSpeed[10];
      if(animSpeed[11] != 0)
         animation["lookAtPlayerCaught_Right"].speed = animSpeed[11];
      if(animSpeed[12] != 0)
         animation["lookAtPlayerCaught_UpLeft"].speed = animSpeed[12];
      if(animSpeed[13] != 0)
         animation["lookAtPlayerCaught_UpRight"].speed = animSpeed[13];
      if(animSpeed[14] != 0)
         animation["lookAtPlayerCaughtDownLeft"].speed = animSpeed[14];
      if(animSpeed[15] != 0)
         animation["lookAtPlayerCaughtDownRight"].speed = animSpeed[15];
      if(animSpeed[16] != 0)
         animation["playerSlammedAndKickedAway"].speed = animSpeed[16];
      if(animSpeed[17] != 0)
         animation["celebrate_cabbagePatch"].speed = animSpeed[17];
      if(animSpeed[18] != 0)
         animation["celebrate_runningMan"].speed = animSpeed[18];
      if(animSpeed[19] != 0)
         animation["celebrate_sprinkler"].speed = animSpeed[19];
      if(animSpeed[20] != 0)
         animation["downTube"].speed = animSpeed[20];
      if(animSpeed[21] != 0)
         animation["downTubeWithCrate"].speed = animSpeed[21];
      if(animSpeed[22] != 0)
         animation["upTube"].speed = animSpeed[22];
      if(animSpeed[23] != 0)
         animation["upTubeWithCrate"].speed = animSpeed[23];
      if(animSpeed[24] != 0)
         animation["lookAtPlayerCaughtLadderLeft"].speed = animSpeed[24];
      if(animSpeed[25] != 0)
         animation["lookAtPlayerCaughtLadderRight"].speed = animSpeed[25];
      if(animSpeed[26] != 0)
         animation["ladderDanceLeft"].speed = animSpeed[26];
      if(animSpeed[27] != 0)
         animation["ladderDanceRight"].speed = animSpeed[27];
      if(animSpeed[28] != 0)
         animation["tubeDance"].speed = animSpeed[28];
      if(animSpeed[29] != 0)
         animation["lookAtPlayerCaughtTubeLeft"].speed = animSpeed[29];
      if(animSpeed[30] != 0)
         animation["lookAtPlayerCaughtTubeRight"].speed = animSpeed[30];
      if(animSpeed[31] != 0)
         animation["lookAtPlayerCaughtTubeIdleLeft"].speed = animSpeed[31];
      if(animSpeed[32] != 0)
         animation["lookAtPlayerCaughtTubeIdleRight"].speed = animSpeed[32];
      if(animSpeed[33] != 0)
         animation["playerCaughtOnLadderFromAbove"].speed = animSpeed[33];
      if(animSpeed[34] != 0)
         animation["playerCaughtOnLadderFromBelow"].speed = animSpeed[34];
      if(animSpeed[35] != 0)
         animation["cradleIdle"].speed = animSpeed[35];
      if(animSpeed[36] != 0)
         animation["cradleSwing"].speed = animSpeed[36];
      if(animSpeed[37] != 0)
         animation["cradleSwingSlow"].speed = animSpeed[37];
      if(animSpeed[38] != 0)
         animation["pulledToMagnet"].speed = animSpeed[38];
      if(animSpeed[39] != 0)
         animation["pullRobotDown_goingLeft"].speed = animSpeed[39];
      if(animSpeed[40] != 0)
         animation["magnetIdle"].speed = animSpeed[40];
      if(animSpeed[41] != 0)
         animation["hitByHammer"].speed = animSpeed[41];
      if(animSpeed[42] != 0)
         animation["magnetCollapse"].speed = animSpeed[42];
      if(animSpeed[43] != 0)
         animation["collapseOnLadder"].speed = animSpeed[43];
   }
   
   /// <summary>
   /// Clip names in the same index order that PauseRobot and UnpauseRobot use for animSpeed.
   /// </summary>
   public virtual void AddAnimNames ()
   {
      animNames[0] = "robotIdle";
      animNames[1] = "robotWalking";
      animNames[2] = "robotPushingCrate";
      animNames[3] = "robotCollapsing";
      animNames[4] = "robotClimbing";
      animNames[5] = "robotWalkingWithCrate";
      animNames[6] = "robotPickUpCrateRight";
      animNames[7] = "robotPickUpCrateLeft";
      animNames[8] = "robotWalkingSilent";
      animNames[9] = "robotSliding";
      animNames[10] = "lookAtPlayerCaught_Left";
      animNames[11] = "lookAtPlayerCaught_Right";
      animNames[12] = "lookAtPlayerCaught_UpLeft";
      animNames[13] = "lookAtPlayerCaught_UpRight";
      animNames[14] = "lookAtPlayerCaughtDownLeft";
      animNames[15] = "lookAtPlayerCaughtDownRight";
      animNames[16] = "playerSlammedAndKickedAway";
      animNames[17] = "celebrate_cabbagePatch";
      animNames[18] = "celebrate_runningMan";
      animNames[19] = "celebrate_sprinkler";
      animNames[20] = "downTube";
      animNames[21] = "downTubeWithCrate";
      animNames[22] = "upTube";
      animNames[23] = "upTubeWithCrate";
      animNames[24] = "lookAtPlayerCaughtLadderLeft";
      animNames[25] = "lookAtPlayerCaughtLadderRight";
      animNames[26] = "ladderDanceLeft";
      animNames[27] = "ladderDanceRight";
      animNames[28] = "tubeDance";
      animNames[29] = "lookAtPlayerCaughtTubeLeft";
      animNames[30] = "lookAtPlayerCaughtTubeRight";
      animNames[31] = "lookAtPlayerCaughtTubeIdleLeft";
      animNames[32] = "lookAtPlayerCaughtTubeIdleRight";
      animNames[33] = "playerCaughtOnLadderFromAbove";
      animNames[34] = "playerCaughtOnLadderFromBelow";
      animNames[35] = "cradleIdle";
      animNames[36] = "cradleSwing";
      animNames[37] = "cradleSwingSlow";
      animNames[38] = "pulledToMagnet";
      animNames[39] = "pullRobotDown_goingLeft";
      animNames[40] = "magnetIdle";
      animNames[41] = "hitByHammer";
      animNames[42] = "magnetCollapse";
      animNames[43] = "collapseOnLadder";
   }
   
   /* CELEBRATES */
   
   public virtual void Celebrate ()
   {
	   // Called from FixedUpdate when gc.gameStatus is -1. A capturing robot keeps its capture.
	   // Otherwise the robot drops any crate and, unless it caught the player, looks toward the
	   // player by column and row; on a ladder or pole it then dances there, and elsewhere it
	   // turns to heading 0 and dances after a delay.
	   if(robotStatus == capturing)
		   return;
		
		bool animationPlaying = false;
      // Delay before the dance: 2 seconds, or 1 when gc.failOnLadder is 1.
      float theTime = 2;
      
      if(gc.failOnLadder == 1)
         theTime = 1;
      
      if(crateOwned)
         DroppingCrate();
      
      if(caughtPlayer == false)
      {
         // Compares tile columns; the same column counts as right, so the right-facing look is
         // used.
         if(playerController.playerX >= robotX)
         {
            if(robotStatus == sliding) //on a pole
            {
               animationPlaying = true;
               animation.CrossFade("lookAtPlayerCaughtTubeRight", 0.1f);
               // The 0-to-1 value tween serves only as a timer: DelayUpdate does nothing with the
               // value, and oncomplete starts the dance after theTime seconds.
               iTween.ValueTo(gameObject, iTween.Hash( "from", 0, "to", 1, "time", theTime, "onupdate", "DelayUpdate", "oncomplete", "PlayCelebrationTubeAnim"));
            }
            else if(robotStatus == climbing) //climbing up or down a ladder
            {
               animationPlaying = true;
               animation.CrossFade("lookAtPlayerCaughtLadderRight", 0.1f);
               iTween.ValueTo(gameObject, iTween.Hash( "from", 0, "to", 1, "time", theTime, "onupdate", "DelayUpdate", "oncomplete", "PlayCelebrationLadderAnimRight"));
            }
            else if(playerController.playerY > robotY)
               animation.CrossFade("lookAtPlayerCaught_UpRight", 0.1f);
            else if(playerController.playerY < robotY)
               animation.CrossFade("lookAtPlayerCaughtDownRight", 0.1f);
            else
               animation.CrossFade("lookAtPlayerCaught_Right", 0.1f);
         }
         else
         {
            if(robotStatus == sliding) //on a pole
            {
               animationPlaying = true;
               animation.CrossFade("lookAtPlayerCaughtTubeLeft", 0.1f);
               iTween.ValueTo(gameObject, iTween.Hash( "from", 0, "to", 1, "time", theTime, "onupdate", "DelayUpdate", "oncomplete", "PlayCelebrationTubeAnim"));
            }
            else if(robotStatus == climbing) //climbing up or down a ladder
            {
               animationPlaying = true;
               animation.CrossFade("lookAtPlayerCaughtLadderLeft", 0.1f);
               iTween.ValueTo(gameObject, iTween.Hash( "from", 0, "to", 1, "time", theTime, "onupdate", "DelayUpdate", "oncomplete", "PlayCelebrationLadderAnimLeft"));
            }
            else if(playerController.playerY > robotY)
               animation.CrossFade("lookAtPlayerCaught_UpLeft", 0.1f);
            else if(playerController.playerY < robotY)
               animation.CrossFade("lookAtPlayerCaughtDownLeft", 0.1f);
            else
               animation.CrossFade("lookAtPlayerCaught_Left", 0.1f);
         }
         // Off ladders and poles, the robot turns to heading 0 and starts the timed dance; on them
         // the dance was already chosen above.
         if(!animationPlaying)
         {
            StartCoroutine(TurnRobotTo0(600));
            iTween.ValueTo(gameObject, iTween.Hash( "from", 0, "to", 1, "time", theTime, "onupdate", "DelayUpdate", "oncomplete", "PlayCelebrationAnim"));
         }
      }
      // The status becomes celebrating even when the look-at was skipped because the robot had
      // already caught the player.
      robotStatus = celebrating;
   }
   
   public virtual void PlayCelebrationLadderAnimRight()
   {
      animation.Play("ladderDanceRight");
   }
   
   public virtual void PlayCelebrationLadderAnimLeft()
   {
      animation.Play("ladderDanceLeft");
   }
   
   public virtual void PlayCelebrationTubeAnim ()
   {
      animation.Play("tubeDance");
   }
   
   /// <summary>
   /// Random.Range with ints excludes the upper bound, so chooseCelebrate is 0, 1 or 2, one per
   /// dance; the robot also turns to a random heading between -60 and 60 degrees.
   /// </summary>
   public virtual void PlayCelebrationAnim ()
   {
      int chooseCelebrate = Random.Range(0,3);
      StartCoroutine(TurnRobot(90, Random.Range(-60f,60f)));
      switch (chooseCelebrate) 
      {
         case 0:
            animation.CrossFade("celebrate_cabbagePatch", 0.3f);
            break;
         case 1:
            animation.CrossFade("celebrate_sprinkler", 0.3f);
            break;
         case 2:
            animation.CrossFade("celebrate_runningMan", 0.3f);
            break;
      }
   }
   
   /* CRATE CODE */
   
   public virtual void PermissionToOwnCrate (GameObject theCrate)
   {
      // The crate's reply to RobotWantsToOwn: plays the pick-up toward the crate's side, takes
      // ownership and forgets the available crate. The crate is parented to the robot only later,
      // in StartPickUpOfCrate.
      if(transform.position.x < theCrate.transform.position.x)
         animation.CrossFade("robotPickUpCrateRight", 0.3f);
      else
         animation.CrossFade("robotPickUpCrateLeft", 0.3f);
      crateOwned = theCrate;
      crateAvailable = null;
   }
   
   public virtual void UpdateCrateGroup (int group)
   {
         crateGroup = group;
   }
   
   /// <summary>
   /// Attaches the owned crate so it moves with the robot, then tells the crate; it does nothing
   /// without a crate.
   /// </summary>
   public virtual void StartPickUpOfCrate ()
   {
      if(crateOwned)
      {
         crateOwned.transform.parent = gameObject.transform;
         crateOwned.BroadcastMessage("RobotPickedUpCrate", gameObject);
      }
   }
   
   /// <summary>
   /// Switches to the carrying walk and tells the crate, only when one is owned.
   /// </summary>
   public virtual void TransitionToCarryCrate ()
   {
      if(crateOwned)
      {
         animation.CrossFade("robotWalkingWithCrate", 0.3f);
         crateOwned.BroadcastMessage("TransitionToCarryCrate", gameObject);
      }
   }
   
   /// <summary>
   /// If another crate is available or the robot has collapsed, the carried crate falls through
   /// CrateFalling. Otherwise it is set down with RobotDroppedCrate and becomes crateAvailable, so
   /// the robot can ask for it again on its next walk. Either way it is unparented, set to heading
   /// 0 and released. crateOwned is read without a null test, so callers check it first.
   /// </summary>
   public virtual void DroppingCrate ()
   {
      if((crateAvailable && crateAvailable.GetInstanceID() != crateOwned.GetInstanceID()) || robotStatus == collapsed)
      {
         crateOwned.transform.parent = null;
         crateOwned.transform.eulerAngles = new Vector3(0,0,0);
         crateOwned.BroadcastMessage("CrateFalling");
         crateOwned = null;
      }
      else
      {
         crateAvailable = crateOwned;
         crateAvailable.transform.parent = null;
         crateAvailable.transform.eulerAngles = new Vector3(0,0,0);
         crateAvailable.BroadcastMessage("RobotDroppedCrate", gameObject);
         crateOwned = null;
      }
   }
   
   public virtual void CrateNotAvailable ()
   {
      crateAvailable = null;
   }
   
   /// <summary>
   /// Forgets the crate and swaps the carrying walk for the plain one at the same cycle time.
   /// </summary>
   public virtual void LostCrate ()
   {
      animation["robotWalking"].time = animation["robotWalkingWithCrate"].time;
      animation.CrossFade("robotWalking", 0.3f);
      crateOwned = null;
   }
   
   /// <summary>
   /// Runs once: removes the collider, drops any crate and plays a capture. On a ladder
   /// (gc.robotOnLadder nonzero) it faces 180 and moves along its column to the player's height in
   /// 0.75 seconds, or to 3 units below the player in 0.3 seconds when the player is above.
   /// Elsewhere a sliding robot moves onto the player in 0.5 seconds, and every robot turns to 0
   /// and plays the slam.
   /// </summary>
   public virtual void CaughtPlayer (Vector3 playerPosition)
   {
	   if(!caughtPlayer)
	   {
		   Destroy(gameObject.collider);
		   if(crateOwned)
			   DroppingCrate();
		   caughtPlayer = true;
		   if(gc.robotOnLadder != 0)
		   {
			   int newRobotRotY = 180;
			   Vector3 currentRobotRot = transform.eulerAngles;
			   currentRobotRot.y = newRobotRotY;
			   transform.eulerAngles = currentRobotRot;
            if(playerPosition.y < transform.position.y)
            {
   			   // The tween is skipped when the robot is already exactly at the player's position.
   			   if(playerPosition != transform.position)
                  iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(robotX * 4,playerPosition.y,0), "time", 0.75f, "islocal", true));
               animation.CrossFade("playerCaughtOnLadderFromAbove", 0.3f);
            }
            else
            {
   			   if(playerPosition != transform.position)
                  iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(robotX * 4,playerPosition.y - 3,0), "time", 0.3f, "islocal", true));
               animation.CrossFade("playerCaughtOnLadderFromBelow", 0.3f);
            }
		   }
		   else
		   {
              if(robotStatus == sliding)
              {
   			   iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(playerPosition.x, playerPosition.y, 0), "time", 0.5f, "islocal", true));
              }
			   StartCoroutine(TurnRobotTo0(600));
			   animation.CrossFade("playerSlammedAndKickedAway", 0.3f);
         }
	   }
   }
   
   /// <summary>
   /// Target of the onupdate callback in Celebrate's timer tweens; it ignores the value.
   /// </summary>
   public virtual void DelayUpdate (float theValue)
   {
   }
   
   /// <summary>
   /// location holds tile coordinates, compared directly with robotX and robotY; a match releases
   /// any crate and explodes the robot.
   /// </summary>
   public virtual void CheckForZapping (Vector3 location)
   {
      if(robotX == location.x && robotY == location.y)
      {
         if(crateOwned)
            DroppingCrate();
         RobotExplodes();
      }
   }
   
   /// <summary>
   /// Explodes the robot when it stands on the crushed row less than one column away, e.g. robotX 5
   /// against location.x 5.5. Otherwise it also explodes when it is right of its column centre
   /// beside a tile of type 16 on the right whose crusher is active.
   /// </summary>
   public virtual void CheckForCrushing (Vector3 location)
   {
      if(Mathf.Abs(robotX - location.x) < 1 && robotY == location.y)
      {
         robotStatus = crushed;
         if(crateOwned)
            DroppingCrate();
         RobotExplodes();
      }
      else
      {
         // The robotX < gc.maxX - 1 test keeps robotX + 1 inside tileData before it is read.
         if(transform.position.x > robotX * 4 && robotX < gc.maxX-1 && gc.tileData[robotX+1, robotY, 0] == 16)
         {
            // gc.tileObject holds the scene object for each tile; the crusher component on the
            // neighbouring tile reports whether it is active.
            crusher crusherScript = gc.tileObject[robotX + 1, robotY].GetComponent<crusher>();
            if(crusherScript.crusherActive)
            {
               robotStatus = crushed;
               if(crateOwned)
                  DroppingCrate();
               RobotExplodes();
            }
         }
      }
   }
   
   public virtual void StuckOnTreadmill ()
   {
   }
   
   /// <summary>
   /// Brings the robot back into play with collider and shadow; if it reappears on the player's
   /// tile while no decoy is active, it catches the player at once.
   /// </summary>
   public virtual void TurnOnCollider ()
   {
      shadow.active = true;
      collider.enabled = true;
      if(!gc.decoyActive && playerController.playerX == robotX && playerController.playerY == robotY) 
      {
         CaughtPlayer(player.transform.position);
         playerScript.PlayerFailed(transform.position);
         gc.PlayerFailed();      
      }
   }
   
   /// <summary>
   /// With a decoy active the robot always starts walking toward it. Otherwise it walks toward the
   /// player unless it has caught the player, is celebrating or has collapsed. Tile columns are
   /// turned into world x: playerX 3 gives 12, so a robot at x = 12 goes right.
   /// </summary>
   public virtual void StartWalking ()
   {
      if(gc.decoyActive)
      {
         robotStatus = walking;
         if(gc.decoyX * 4 >= transform.position.x)
            directionHoriz = right;
         else
            directionHoriz = left;
         animation.CrossFade("robotWalking", 0.3f);
      }
      else if(caughtPlayer == false && robotStatus != celebrating && robotStatus != collapsed)
      {
         robotStatus = walking;
         if(playerController.playerX * 4 >= transform.position.x)
            directionHoriz = right;
         else
            directionHoriz = left;
         animation.CrossFade("robotWalking", 0.3f);
      }
   }
   
   /// <summary>
   /// Clears an edge flag when the reported x is on that side: a robot right of objectX clears its
   /// left edge, one left of it clears its right edge. contactLeft and contactRight are not changed
   /// here.
   /// </summary>
   public virtual void CollisionCleared (int objectX)
   {
      if(transform.position.x > objectX && touchingLeftEdge == true)
      {
         touchingLeftEdge = false;
      }
      if(transform.position.x < objectX && touchingRightEdge == true)
      {
         touchingRightEdge = false;
      }
   }
   
   /// <summary>
   /// Sent by another robot on contact; only an armed crate here matters, and it blows up both
   /// robots.
   /// </summary>
   public virtual void ContactingRobot (GameObject theContact)
   {
      if(crateOwned && crateOwned.name == "crateArmed")
      {
         crateOwned.SendMessage("PlayerSetOffCrate");
         theContact.gameObject.SendMessage("RobotExplodes");
         RobotExplodes();
      }            
   }
   
   /// <summary>
   /// After 0.2 seconds the robot drops its crate, loses collider and shadow, becomes hammered,
   /// turns to 0 and plays the hammer animation; the explosion effect is spawned, but the robot is
   /// not destroyed and totalRobots is unchanged.
   /// </summary>
   public virtual IEnumerator HitByHammer ()
   {
      yield return new WaitForSeconds(0.2f);
      if(crateOwned)
         DroppingCrate();
      Destroy(gameObject.collider);
      shadow.active = false;
      robotStatus = hammered;
      StartCoroutine(TurnRobotTo0(900));
      Instantiate(robotExplodes, new Vector3(transform.position.x, transform.position.y + 2.5f, 0), Quaternion.identity);
      animation.CrossFade("hitByHammer", 0.05f);
   }
   
   /*  ROBOT AI */
   
   public virtual void ScareRobot ()
   {
      // A scared robot flees the player and never catches it, until UnscareRobot clears the flag.
      scared = true;
      GoAwayFromPlayer();
   }
   
   /// <summary>
   /// Reverses only when moving toward the player: walking right with the player farther right, or
   /// left with the player farther left; climbing up with the player above, or down with the player
   /// below. Other statuses, sliding included, are left unchanged.
   /// </summary>
   public virtual void GoAwayFromPlayer ()
   {
      if(robotStatus == walking)
      {
         if(directionHoriz == right)
         {
            if(transform.position.x < playerScript.transform.position.x)
            {
               ReverseDirection(gameObject);
            }
         }
         else if(directionHoriz == left)
         {
            if(transform.position.x > playerScript.transform.position.x)
            {
               ReverseDirection(gameObject);
            }
         }
      }
      else if(robotStatus == climbing)
      {
         if(directionVert == up)
         {
            if(transform.position.y < playerScript.transform.position.y)
            {
               directionVert = down;
               // The sign of the climb animation speed follows directionVert: -1 plays the clip
               // backward while the robot goes down.
               animation["robotClimbing"].speed = -1;
            }
         }
         else if(directionVert == down)
         {
            if(transform.position.y > playerScript.transform.position.y)
            {
               directionVert = up;
               animation["robotClimbing"].speed = 1;
            }
         }
      }
   }
   
   public virtual void UnscareRobot ()
   {
      scared = false;
   }
   
   /// <summary>
   /// Chooses a walking direction after the robot leaves a column or a magnet: a scared robot goes
   /// away from the player's column, otherwise it goes toward the decoy or the player. A tie in
   /// column sends a scared robot right and any other robot left.
   /// </summary>
   public virtual void FindHorizontalDirection ()
   {
      if(scared)
      {
         if(playerController.playerX <= robotX)
            directionHoriz = right;
         else
            directionHoriz = left;		
      }
      else if(gc.decoyActive)
      {
         print("decoy:" + gc.decoyX + " robot:" + robotX);
         if(gc.decoyX <= robotX)
            directionHoriz = left;
         else
            directionHoriz = right;
      }
      else
      {
         if(playerController.playerX <= robotX)
            directionHoriz = left;
         else
            directionHoriz = right;
      }
   }
   
   public virtual void Main ()
   {
   }
}
