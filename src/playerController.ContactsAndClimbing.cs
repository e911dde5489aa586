/*
 * Handles the player's physics contacts and ladder, pole and rightward movement on a grid whose
 * cells are 4 units wide and 7 units tall, so row playerY sits at height playerY * 7. Collision
 * callbacks switch the rigidbody from climbing mode (X frozen) back to running mode (Y frozen),
 * mark blocked edges and resolve robot contacts. Trigger callbacks register crates, computers,
 * treadmills, gaps and pickups. Contact counters are raised on enter and lowered and clamped at
 * zero on exit, so overlapping pieces of the same kind keep the flag alive until the last one is
 * left. ClimbUp, ClimbDown and RunRight are called once per input step and read the same status,
 * crate and autopilot fields and the layers of gc.tileData.
 */
using UnityEngine;

public partial class playerController : MonoBehaviour 
{
    /// <summary>
    /// Dispatches on the name of the touched object. Several branches end climbing or sliding as
    /// soon as the player meets a top or floor piece, and each such piece also bumps its own
    /// counter, which OnCollisionExit lowers again.
    /// </summary>
    public void OnCollisionEnter(Collision collision)
    {
        // Set when a carried armed crate goes off on a robot, so the later checks skip both the
        // robot's retreat and the player's death for that same contact.
        bool bCrateSetOffByRobot = false;
        switch (collision.gameObject.name)
        {
            case "robot": // ROBOT APPROACHING OR TOUCHING THE PLAYER
                if (gc.robotsScared || gc.decoyActive) // IF THE ROBOTS ARE SCARED, "RUN AWAY"
                {
                    if (crateOwned && crateOwned.name == "crateArmed") // IF THE PLAYER IS CARRYING AN ARMED CRATE, THE ROBOT IS DESTROYED (TWO ROBOTS ARE DESTROYED IF THEY ARE OVERLAPPING)
                    {
                        // The crate is set off first, then the player turns toward the robot's
                        // side, the robot is told to explode and PlayerBombed runs, all in this
                        // order within the one contact.
                        crateOwned.SendMessage ("PlayerSetOffCrate");
                        bCrateSetOffByRobot = true;
                        // With scared robots, a robot to the right turns the player to 270,
                        // toward it.
                        if (collision.gameObject.transform.position.x > transform.position.x)
                            transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 270, transform.eulerAngles.z);
                        else
                            transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 90, transform.eulerAngles.z);
                        collision.gameObject.SendMessage ("RobotExplodes");
                        PlayerBombed ();
                    }
                    // Without an armed crate, a scared robot or an active decoy only sends the
                    // robot away and the player is unharmed.
                    if (!bCrateSetOffByRobot)
                        collision.gameObject.SendMessage ("GoAwayFromPlayer");
                }
                else // PLAYER DIES
                {
                    // ARMED CRATE EXPLODES
                    if (crateOwned && crateOwned.name == "crateArmed") // IF THE PLAYER IS CARRYING AN ARMED CRATE, THE ROBOT IS DESTROYED (TWO ROBOTS ARE DESTROYED IF THEY ARE OVERLAPPING)
                    {
                        crateOwned.SendMessage ("PlayerSetOffCrate");
                        bCrateSetOffByRobot = true;
                        // With robots not scared, a robot to the right turns the player to 270 too.
                        if (collision.gameObject.transform.position.x > transform.position.x)
                            transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 270, transform.eulerAngles.z);
                        else
                            transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 90, transform.eulerAngles.z);
                        collision.gameObject.SendMessage ("RobotExplodes");
                        PlayerBombed ();
                    }
                    if (!bCrateSetOffByRobot) // OTHERWISE, THE PLAYER VISIBLY FALLS TO THEIR DEATH
                    {
                        // The ladder check reads layer 0 of the player's current cell, not the
                        // robot's cell.
                        if (gc.tileData [playerX, playerY, 0] == ladder)
                        {
                            // A vertical gap above 0.5 means the robot came along the ladder
                            // rather than along the floor. Example: robot at y 24.0 and player at
                            // y 23.2 gives 0.8, so gc.failOnLadder becomes 1 because the robot is
                            // above; with the robot at y 22.4 it becomes -1.
                            if (Mathf.Abs (collision.gameObject.transform.position.y - transform.position.y) > 0.5f)
                            {
                                if (collision.gameObject.transform.position.y > transform.position.y)
                                    gc.failOnLadder = 1;
                                else
                                    gc.failOnLadder = -1;
                            }
                        }
                        // The local failure handling runs before the collider is removed and
                        // before the robot and gc are told, so the robot receives the position the
                        // player died at.
                        PlayerFailed (transform.position);
                        // Removing the collider stops any further contact callbacks for the dead
                        // player, so a second robot cannot trigger this death path again.
                        Destroy (gameObject.collider);
                        collision.gameObject.SendMessage ("CaughtPlayer", transform.position); // SEND A MESSAGE TO MOVE THE ROBOT TO THE PLAYER FOR PLAYER DEATH
                        gc.PlayerFailed ();
                    }
                }
                break;
            // A pole top ends a climb or slide. The status is compared through Mathf.Abs, so a
            // negative status of the same size counts as well.
            case "tubeBaseUpper":
            case "poleHalf":
                if (Mathf.Abs (playerStatus) == climbing || Mathf.Abs (playerStatus) == sliding)
                {
                    // Back to running mode: Y is frozen and X freed, the reverse of the
                    // constraints set by ClimbUp and ClimbDown.
                    rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
                    shadow.active = true;
                    if (playerStatus == sliding)
                        audio.Stop ();
                    playerStatus = running;
                    // Snaps the player onto the exact row height. Example: playerY 3 gives y = 21,
                    // which removes any overshoot left by the climb step.
                    rigidbody.transform.position = new Vector3 (rigidbody.transform.position.x, playerY * 7, rigidbody.transform.position.z);
                    // The player stays in the running state only while a direction is held or the
                    // autopilot is steering; otherwise the landing ends in idle.
                    if (!autoPilotActive && !leftPressed && !rightPressed)
                        GoIdle ();
                }
                // The counter goes up on every contact, even when the player was not climbing, so
                // it tracks how many pole-top pieces are being touched.
                touchingPoleTop++;
                break;
            case "ladderHalf":
                if (Mathf.Abs (playerStatus) == climbing || Mathf.Abs (playerStatus) == sliding)
                {
                    rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
                    shadow.active = true;
                    playerStatus = running;
                    rigidbody.transform.position = new Vector3 (rigidbody.transform.position.x, playerY * 7, rigidbody.transform.position.z);
                    if (!autoPilotActive && !leftPressed && !rightPressed)
                        GoIdle ();
                }
                touchingLadderTop++;
                break;
            case "floorTube":
            case "floorPole":
                if (Mathf.Abs (playerStatus) == sliding) // SLIDING ON THE FLOOR
                {
                    rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
                    shadow.active = true;
                    // Because this block is only entered while sliding, the slide sound is stopped
                    // here on landing, unlike the ladder-top case, which leaves the audio alone.
                    if (playerStatus == sliding)
                        audio.Stop ();
                    playerStatus = running;
                    rigidbody.transform.position = new Vector3 (rigidbody.transform.position.x, playerY * 7, rigidbody.transform.position.z);
                    if (!autoPilotActive && !leftPressed && !rightPressed)
                        GoIdle ();
                }
                touchingPoleBottom++;
                break;
            case "floorLadder":
                // The shadow is switched on for any contact with a ladder foot, even when the
                // player was not climbing.
                shadow.active = true;
                if (Mathf.Abs (playerStatus) == climbing) // CLIMBING
                {
                    rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
                    playerStatus = running;
                    rigidbody.transform.position = new Vector3 (rigidbody.transform.position.x, playerY * 7, rigidbody.transform.position.z);
                    if (!autoPilotActive && !leftPressed && !rightPressed)
                        GoIdle ();
                    else if (targetX == playerX && playerX == targetX)
                        GoIdle ();
                }
                // After any mode change, the height is snapped to the ladder foot's own y rather
                // than to playerY * 7, and this also happens when the player was not climbing.
                rigidbody.transform.position = new Vector3 (rigidbody.transform.position.x, collision.gameObject.transform.position.y, rigidbody.transform.position.z);
                touchingLadderBottom++;
                break;
            case "door":
            case "wall":
            case "crusher":
                if (crateOwned && crateOwned.name == "crateArmed") // AN ARMED CRATE CARRIED INTO AN OBSTACLE EXPLODES
                {
                    crateOwned.SendMessage ("PlayerSetOffCrate");
                    PlayerBombed ();
                }
                // The obstacle's side is judged by comparing its x with the player's x. The
                // matching edge flag blocks that direction, and the autopilot is cancelled so it
                // does not keep pushing into the obstacle.
                if (collision.gameObject.transform.position.x > transform.position.x)
                {
                    touchingRightEdge = true;
                    autoPilotActive = false;
                }
                else
                {
                    touchingLeftEdge = true;
                    autoPilotActive = false;
                }
                UpdateDirectionFound (2);
                break;
            // Floor side pieces carry their side in their name, so no position comparison is
            // needed.
            case "floorSideRight":
                UpdateDirectionFound (2);
                touchingRightEdge = true;
                autoPilotActive = false;
                break;
            case "floorSideLeft":
                UpdateDirectionFound (2);
                touchingLeftEdge = true;
                autoPilotActive = false;
                break;
        }
    }

    public void OnCollisionStay(Collision collision)
    {

    }


    /// <summary>
    /// Undoes what the enter callbacks counted. Every decrement is clamped back into 0 to 1000 so
    /// an exit that has no matching enter cannot drive a counter negative.
    /// </summary>
    public void OnCollisionExit(Collision collision)
    {
        // Any object whose name contains "crate" is handled here, so crate names never reach the
        // switch below.
        if (collision.gameObject.name.Contains("crate"))
        {
            if (collision.gameObject.name != "crateLocked")
            {
                // The crate count is clamped the same way, and crateLocationY is reset only once
                // no crate is touched at all.
                touchingCrates--;
                touchingCrates = Mathf.Clamp(touchingCrates, 0, 1000);
                if (touchingCrates == 0)
                    crateLocationY = 0;
            }
            else
            {
                // A locked crate acts like a wall: leaving it clears the edge flag on its side,
                // worked out with the same x comparison used on entry.
                if (collision.gameObject.transform.position.x > transform.position.x)
                    touchingRightEdge = false;
                else
                    touchingLeftEdge = false;
                // A locked crate that is the owned crate also gives up ownership and its
                // robot-contact flag, and takes one off the crate count.
                if (ownedCrate == collision.gameObject)
                {
                    ownedCrate = null;
                    robotTouchingOwnedCrate = false;
                    touchingCrates--;
                    touchingCrates = Mathf.Clamp(touchingCrates, 0, 1000);
                }
                // Reset straight to 0 rather than decremented, so leaving any locked crate clears
                // this value.
                touchingLockedCrate = 0;
            }
        }
        else
        {
            // Each case mirrors an increment or edge flag set in OnCollisionEnter for the same
            // names.
            switch (collision.gameObject.name)
            {
                case "ladderHalf":
                    touchingLadderTop--;
                    touchingLadderTop = Mathf.Clamp (touchingLadderTop, 0, 1000);
                    break;
                case "tubeBaseUpper":
                case "poleHalf":
                    touchingPoleTop--;
                    touchingPoleTop = Mathf.Clamp (touchingPoleTop, 0, 1000);
                    break;
                case "floorTube":
                case "floorPole":
                    touchingPoleBottom--;
                    touchingPoleBottom = Mathf.Clamp (touchingPoleBottom, 0, 1000);
                    break;
                case "floorLadder":
                    touchingLadderBottom--;
                    touchingLadderBottom = Mathf.Clamp (touchingLadderBottom, 0, 1000);
                    break;
                case "door":
                case "wall":
                case "crusher":
                    if (collision.gameObject.transform.position.x > transform.position.x)
                        touchingRightEdge = false;
                    else
                        touchingLeftEdge = false;
                    break;
                case "floorSideRight":
                    touchingRightEdge = false;
                    break;
                case "floorSideLeft":
                    touchingLeftEdge = false;
                    break;
            }
        }
    }

    // ACTIONS WHEN THE PLAYER TOUCHES A TRIGGER
    public void OnTriggerEnter(Collider other)
    {
        // Converts the trigger's world position to grid cell indices. Example: x 10.2 / 4 = 2.55
        // rounds to 3, and y 14 / 7 = 2.
        float gridX = Mathf.Round (other.gameObject.transform.position.x / 4); // THE OBJECT'S GRID POSITION
        float gridY = Mathf.Round (other.gameObject.transform.position.y / 7);
        switch (other.gameObject.name)
        {
            case "cursorGroup":
                // CURSOR DELETES TIMERS
                other.gameObject.SetActiveRecursively (false);
                break;
            // A crate is offered for pickup only when the player is running or stands within 0.2
            // of row height, so passing a crate mid-climb does not register it; OnTriggerStay can
            // register it later.
            case "crateArmed":
            case "crateGroup":
                // SET THE CRATE INSTANCE FIELD TO ACCESS ANIMATION STATES
                if (Mathf.Abs (playerStatus) == running || Mathf.Abs (transform.position.y - playerY * 7) <= 0.2f)
                {
                    crateAvailable = other.gameObject;
                    other.SendMessage ("PlayerInRangeTrue");
                    // The pickup flare shows only while the player is not already carrying a
                    // crate.
                    if (!crateOwned)
                        other.SendMessage ("TurnFlareOn");
                }
                break;
            case "ladderMidwayGap": // THE PLAYER CLIMBED UP RIGHT INTO A MIDWAY GAP
                // Counted rather than flagged, so overlapping gap triggers are handled;
                // OnTriggerExit lowers it and clamps it at 0.
                touchingLadderMiddle++;
                break;
            case "computer":
                computerContact1 = other.gameObject;
                touchingComputer++;
                // The computer's cell is stored because OnTriggerExit reads the colour from this
                // cell and not from the player's position.
                touchingComputerX = (int)gridX;
                touchingComputerY = (int)gridY;
                // The computer gets a reference to the player, and the colour indicator flashes
                // the value in layer 1 of the computer's cell.
                computerContact1.BroadcastMessage ("AddPlayerObject", gameObject);
                colorIndicatorGroup.BroadcastMessage ("FlashColorStart", gc.tileData [(int)gridX, (int)gridY, 1]);
                computerContact1.BroadcastMessage ("TurnOnFlare");
                break;
            case "powerUp":
                // When layer 0 of the power-up's cell holds 21, the flare is lit only while a
                // crate is carried; on any other tile it always lights.
                if (gc.tileData [(int)gridX, (int)gridY, 0] == 21) {
                    if (crateOwned) {
                        other.gameObject.BroadcastMessage ("TurnOnFlare"); // POWER UPS ONLY FLARE IF THE PLAYER HAS THE ARMED CRATE
                    }
                } else
                    other.gameObject.BroadcastMessage ("TurnOnFlare"); // TURN THE POWER UP FLARE ON
                break;
            case "gapBeam":
                currentGap = other.gameObject;
                other.gameObject.BroadcastMessage ("AddContact");
                break;
            case "trigger": 
                // The colour is read from layer 1 of the player's own cell, not from the trigger's
                // cell.
                gc.ProcessComputerPress (gc.tileData [playerX, playerY, 1]); // CORRESPONDS TO THE COMPUTER COLOR
                other.gameObject.SendMessage ("ActivateTrigger");
                break;
            case "zapper":
                PlayerZapped ();
                break;
            case "treadmill":

                // Each time a treadmill is entered, its clip is restarted at pitch 1, which undoes
                // the random pitch a coin pickup may have left.
                audio.clip = sidewalkSound;
                audio.pitch = 1;
                audio.Play ();
                onTreadmill++;
                // Positions are stored in order of entry, so the first treadmill is in slot 0 and
                // a second overlapping one is in slot 1; RunRight reads these slots.
                treadmillLocation [onTreadmill - 1] = other.gameObject.transform.position;
                break;
            case "crateCage0":
            case "crateCage1":
            case "crateCage2":
            case "crateCage3":
            case "crateCage4":
            case "crateCage5":
            case "crateCage6":
            case "crateCage7":
            case "crateCage8":
                // The cage is remembered while the player is inside it, and a carried crate is
                // told which cage it is over.
                crateCageObject = other.gameObject;
                if (crateOwned)
                    crateOwned.SendMessage ("CrateCageFlareOn", other.gameObject);
                break;
            case "coin":
                // Each coin plays at a pitch picked between 0.95 and 1.05, so repeated pickups do
                // not sound the same.
                audio.pitch = Random.Range (0.95f, 1.05f);
                audio.PlayOneShot (coinSound);
                gc.coinsCollected++;
                other.gameObject.SendMessage ("CollectCoin");
                break;
        }
    }
    // ACTIONS WHEN THE PLAYER CONTINUES TO BE IN A TRIGGER
    public void OnTriggerStay(Collider other)
    {
        switch (other.gameObject.name)
        {
            // Runs every physics step while inside the crate trigger. It uses idle where the enter
            // check uses running, so a crate can be registered once the player stops or settles at
            // row height.
            case "crateArmed":
            case "crateGroup":
                // SET THE CRATE INSTANCE FIELD TO ACCESS ANIMATION STATES
                if (Mathf.Abs (playerStatus) == idle || Mathf.Abs (transform.position.y - playerY * 7) <= 0.2f)
                {
                    crateAvailable = other.gameObject;
                }
                break;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        switch (other.gameObject.name)
        {
            case "crateArmed":
            case "crateGroup":
                // The crate is released only if it is the one currently offered, so leaving one
                // crate does not clear another registered after it. The flare is turned off either
                // way.
                if (crateAvailable == other.gameObject)
                {
                    crateAvailable = null;
                    other.SendMessage ("PlayerInRangeFalse");
                }
                other.SendMessage ("TurnFlareOff");
                break;
            case "ladderMidwayGap":
                touchingLadderMiddle--;
                // Clamped to 0 to 100, a different upper bound from the collision counters' 1000.
                touchingLadderMiddle = Mathf.Clamp (touchingLadderMiddle, 0, 100);
                break;
            case "computer":
                other.gameObject.BroadcastMessage ("TurnOffFlare");
                touchingComputer--;
                touchingComputer = Mathf.Clamp (touchingComputer, 0, 100);
                // The colour to stop is read from the computer's cell kept on entry.
                colorIndicatorGroup.BroadcastMessage ("FlashColorStop", gc.tileData [touchingComputerX, touchingComputerY, 1]);
                break;
            case "powerUp":
                other.gameObject.BroadcastMessage ("TurnOffFlare");
                break;
            case "gapBeam":
                currentGap = null;
                other.gameObject.BroadcastMessage ("RemoveContact");
                break;
            case "treadmill":
                // With a treadmill still underfoot, slot 1 is copied into slot 0 so RunRight's
                // single-treadmill branch reads slot 0. When none are left, the sidewalk sound
                // stops.
                onTreadmill--;
                if (onTreadmill != 0)
                    treadmillLocation [0] = treadmillLocation [1];
                else
                    audio.Stop ();
                break;
            case "crateCage0":
            case "crateCage1":
            case "crateCage2":
            case "crateCage3":
            case "crateCage4":
            case "crateCage5":
            case "crateCage6":
            case "crateCage7":
            case "crateCage8":
                crateCageObject = null;
                other.gameObject.SendMessage ("TurnFlareOff");
                break;
        }
    }

    // COMPUTER BECOMES DISABLED
    public void UpdateDisabledComputer(GameObject computer)
    {
        // Works from the disabled computer's own cell, so its colour flash stops even if the
        // player is touching another computer.
        float gridX = Mathf.Round (computer.transform.position.x / 4); // THE OBJECT'S GRID POSITION
        float gridY = Mathf.Round (computer.transform.position.y / 7);
        colorIndicatorGroup.BroadcastMessage ("FlashColorStop", gc.tileData [(int)gridX, (int)gridY, 1]);
        // Either contact slot that refers to this computer is cleared; a slot holding a different
        // computer is kept.
        if (computer == computerContact1)
            computerContact1 = null;
        if (computer == computerContact2)
            computerContact2 = null;
        // Lowered as if the player had left the computer's trigger, and clamped at 0 the same way
        // as in OnTriggerExit.
        touchingComputer--;
        touchingComputer = Mathf.Clamp (touchingComputer, 0, 100);
    }

    /// <summary>
    /// Called once per step while up is held. The first call switches into climbing mode; every
    /// call then moves the player up and checks whether it has reached a row where climbing ends.
    /// </summary>
    public void ClimbUp() // PRESSING UP ON THE CONTROLLER OR KEYBOARD
    {
        if (playerStatus != climbing) // CHANGING TO CLIMBING
        {
            // Climbing mode freezes X instead of Y, then snaps x to climbingLocationX so the
            // player lines up with the ladder before moving.
            rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX;
            playerStatus = climbing;
            transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 180, transform.eulerAngles.z);
            rigidbody.transform.position = new Vector3 (climbingLocationX, rigidbody.transform.position.y, rigidbody.transform.position.z);
            animation.CrossFade ("climbing", 0.1f);
            currentAnim = "climbing";
            shadow.active = false;
            // A carried crate is dropped when a climb starts.
            if (crateOwned)
                DropCrate ();
        }
        lastVertical = 1;
        // The climb step is scaled by frame time. Example: playerMoveDistance 10 and deltaTime
        // 0.02 give 10 * 0.5 * 0.02 = 0.1 units per call.
        rigidbody.transform.position = new Vector3 (rigidbody.transform.position.x, rigidbody.transform.position.y + (playerMoveDistance * 0.5f) * Time.deltaTime, rigidbody.transform.position.z);
        animation ["climbing"].speed = 1.5f;
        // Layer 2 value 1 in the current cell marks where an upward climb ends. The player leaves
        // the ladder only when within 0.2 of the row height in either direction.
        if (gc.tileData [playerX, playerY, 2] == 1)
        {
            if (Mathf.Abs (playerY * 7 - transform.position.y) < 0.2f)
            {
                // Under autopilot, the climb ends only at the target column; otherwise the player
                // keeps climbing past this row. Manual climbing stops at the first such row.
                if (autoPilotActive)
                {
                    if (playerX == targetX)
                    {
                        rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
                        playerStatus = running;
                        rigidbody.transform.position = new Vector3 (rigidbody.transform.position.x, playerY * 7, rigidbody.transform.position.z);
                        GoIdle ();
                    }

                }
                else
                {
                    rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
                    playerStatus = running;
                    rigidbody.transform.position = new Vector3 (rigidbody.transform.position.x, playerY * 7, rigidbody.transform.position.z);
                    GoIdle ();
                }
            }
        }
        // The camera target is updated on every call, whether or not the climb ended.
        cameraTargetScript.UpdateTarget (1);

    }

    /// <summary>
    /// Mirrors ClimbUp for downward movement, with the same switch into climbing mode and the same
    /// dismount rules.
    /// </summary>
    public void ClimbDown() // PRESSING DOWN ON THE CONTROLLER OR KEYBOARD
    {
        if (playerStatus != climbing) // CHANGING TO CLIMBING
        {
            rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX;
            playerStatus = climbing;
            transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 180, transform.eulerAngles.z);
            rigidbody.transform.position = new Vector3 (climbingLocationX, rigidbody.transform.position.y, rigidbody.transform.position.z);
            animation.CrossFade ("climbing", 0.1f);
            currentAnim = "climbing";
            shadow.active = false;
            if (crateOwned)
                DropCrate ();
        }

        lastVertical = 1;
        // Moves down by the same frame-scaled amount ClimbUp moves up.
        rigidbody.transform.position = new Vector3 (rigidbody.transform.position.x, rigidbody.transform.position.y - (playerMoveDistance * 0.5f) * Time.deltaTime, rigidbody.transform.position.z);
        // A negative speed plays the climbing clip backwards while descending.
        animation ["climbing"].speed = -1.5f;
        // Layer 2 value -1 marks where a downward climb ends.
        if (gc.tileData [playerX, playerY, 2] == -1)
        {
            // The test is one-sided: any height below row height + 0.2 passes, including positions
            // below the row. Example: row 14, y 13.5 gives -0.5, which is under 0.2, so the player
            // is snapped back up to 14.
            if (transform.position.y - playerY * 7 < 0.2f)
            {
                if (autoPilotActive)
                {
                    if (playerX == targetX)
                    {
                        rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
                        playerStatus = running;
                        rigidbody.transform.position = new Vector3 (rigidbody.transform.position.x, playerY * 7, rigidbody.transform.position.z);
                        GoIdle ();
                    }
                }
                else
                {
                    rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
                    playerStatus = running;
                    rigidbody.transform.position = new Vector3 (rigidbody.transform.position.x, playerY * 7, rigidbody.transform.position.z);
                    GoIdle ();
                }
            }
        }
        cameraTargetScript.UpdateTarget (2);
    }

    /// <summary>
    /// Called once per step while right is held. It turns the model, leaves any climb or slide,
    /// picks the run animation and moves the player right, adjusted for treadmills.
    /// </summary>
    public void RunRight()
    {
        if (selectingTransporter)
        {
            GoIdle ();
            return; // DON'T MOVE THE PLAYER NORTHBOUND WHEN TRYING TO SELECT A TRANSPORTER  
        }
        // FACE  RIGHT
        if (Mathf.Abs (transform.eulerAngles.y - 90) < 0.2f)
        {
            // A model facing 90 is turned straight to 0 in one step.
            transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 0, transform.eulerAngles.z);

        } 
        else if (transform.eulerAngles.y != 270)
        {
            // Otherwise the facing moves toward 270 by 20 degrees per call and is clamped there.
            // Example: 0 jumps to 350, then 330, 310, 290, 270; starting from 180, it goes 200,
            // 220, 240, 260, then 280, which is clamped to 270.
            if (transform.eulerAngles.y == 0)
            {
                transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 350, transform.eulerAngles.z);
            }
            else if (transform.eulerAngles.y > 270)
            {
                transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y - 20, transform.eulerAngles.z);
                if (transform.eulerAngles.y < 270)
                    transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 270, transform.eulerAngles.z);
            }
            else
            {
                transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y + 20, transform.eulerAngles.z);
                if (transform.eulerAngles.y > 270)
                    transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 270, transform.eulerAngles.z);
            }


        }
        
        // FIND OUT IF PLAYER BECAME IDLE FROM CLIMB
        if (playerStatus != running)
        {
            // Any other status is turned back into running mode: the shadow shows, the slide sound
            // stops, and Y is frozen again with X freed.
            shadow.active = true;
            if (playerStatus == sliding)
                audio.Stop ();
            rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
            playerStatus = running;
        }
            
        // Uses the run-with-crate animation while a crate is carried, and switches only when the
        // current animation differs, so the clip is not restarted on every call.
        if (crateOwned != null)
        {
            if (currentAnim != "runningWithCrate")
            {
                // If a pickup tween is still running, it is cut short and the crate is placed on
                // the player at once before the carrying animation starts.
                if (pickingUpCrate)
                {
                    iTween.Stop (crateOwned);
                    crateOwned.transform.position = transform.position;
                    crateOwned.BroadcastMessage ("DisableShadowNow");
                }
                animation.Play ("runningWithCrate");
                currentAnim = "runningWithCrate";
                if (crateOwned != null)
                {
                    crateOwned.BroadcastMessage ("RunWithCrate");
                }
            }
        }
        else
        {
            if (currentAnim != "running")
            {
                animation.Play ("running");
                currentAnim = "running";
            }
        }
        // The move depends on how many treadmills are underfoot. The step here is not scaled by
        // frame time. Example: playerMoveDistance 10 moves 0.2 units per call off a treadmill, and
        // 0.3 units on one whose cell has layer 3 equal to 1.
        switch (onTreadmill)
        {
            case 0:
                rigidbody.transform.position = new Vector3 (rigidbody.transform.position.x + (playerMoveDistance * 0.02f), rigidbody.transform.position.y, rigidbody.transform.position.z);
                break;
            case 1:
                // On one treadmill, the player moves only if layer 3 of that treadmill's cell is
                // 1; any other value gives no step from this call.
                if (gc.tileData [(int)Mathf.Round (treadmillLocation [0].x / 4), (int)Mathf.Round (treadmillLocation [0].y / 7), 3] == 1)
                    rigidbody.transform.position = new Vector3 (rigidbody.transform.position.x + (playerMoveDistance * 0.03f), rigidbody.transform.position.y, rigidbody.transform.position.z);

                break;
            default:
                // On two treadmills, the player moves only when both cells hold the same layer 3
                // value and that value is 1.
                if (gc.tileData [(int)Mathf.Round (treadmillLocation [0].x / 4), (int)Mathf.Round (treadmillLocation [0].y / 7), 3] == gc.tileData [(int)Mathf.Round (treadmillLocation [1].x / 4), (int)Mathf.Round (treadmillLocation [1].y / 7), 3])
                {
                    if (gc.tileData [(int)Mathf.Round (treadmillLocation [0].x / 4), (int)Mathf.Round (treadmillLocation [0].y / 7), 3] == 1)
                        rigidbody.transform.position = new Vector3 (rigidbody.transform.position.x + (playerMoveDistance * 0.03f), rigidbody.transform.position.y, rigidbody.transform.position.z);
                }
                break;
        }
        // The camera target is updated even when the step did not move the player.
        cameraTargetScript.UpdateTarget (4);

    }
}
