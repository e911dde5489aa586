/*
 * Drives the player's movement, facing, animation and sound on a tile grid, and handles failure.
 * It covers running left with stepwise turning, sliding or climbing on vertical tiles, idling,
 * ladder direction choice, input-direction bookkeeping, manual animation cross-fades, the failure
 * reactions and disabling. The methods share state through playerStatus, currentAnim, crateOwned,
 * the autopilot fields and the treadmill fields, so the status or animation one method sets
 * decides what the next one does. GoIdle is also the way out of RunLeft while a transporter is
 * being selected. ConnectToTarget must run before any method that calls
 * cameraTargetScript.UpdateTarget.
 */
using System;
using UnityEngine;

public partial class playerController : MonoBehaviour
{
    public virtual void RunLeft()
    {
        // While a transporter is being selected, a left request idles the player instead of moving
        // it.
        if (selectingTransporter)
        {
            GoIdle();
        }
        else
        {
            // A yaw of about 270 (within 0.2) is snapped to 0 first. Later calls then step from 0
            // toward 90, so a turn from 270 passes through 0 rather than through 180.
            if (Mathf.Abs(transform.eulerAngles.y - 270) < 0.2f)
            {
                Vector3 angles = transform.eulerAngles;
                angles.y = 0;
                transform.eulerAngles = angles;
            }
            else if (transform.eulerAngles.y != 90)
            {
                // Each call turns the yaw 20 degrees toward 90 and clamps any overshoot. From 0 it
                // goes 20, 40, 60, 80, then 100, which is clamped to 90. From 180 it goes 160 down
                // to 100, then 80, which is clamped to 90.
                if (transform.eulerAngles.y > 90)
                {
                    Vector3 angles = transform.eulerAngles;
                    angles.y = transform.eulerAngles.y - 20;
                    transform.eulerAngles = angles;
                    if (transform.eulerAngles.y < 90)
                    {
                        Vector3 clampedAngles = transform.eulerAngles;
                        clampedAngles.y = 90;
                        transform.eulerAngles = clampedAngles;
                    }
                }
                else
                {
                    Vector3 angles = transform.eulerAngles;
                    angles.y = transform.eulerAngles.y + 20;
                    transform.eulerAngles = angles;
                    if (transform.eulerAngles.y > 90)
                    {
                        Vector3 clampedAngles = transform.eulerAngles;
                        clampedAngles.y = 90;
                        transform.eulerAngles = clampedAngles;
                    }
                }
            }
            // These steps run only on entering the running state. The audio source is stopped only
            // when the previous state was sliding. The constraints leave X as the only free axis.
            if (playerStatus != running)
            {
                shadow.active = true;
                if (playerStatus == sliding)
                {
                    this.audio.Stop();
                }
                this.rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                playerStatus = running;
            }
            if (crateOwned != null)
            {
                if (currentAnim != "runningWithCrate")
                {
                    // If a pickup tween is still moving the crate, it is cancelled and the crate
                    // is snapped onto the player, so the carry animation starts from a settled
                    // crate.
                    if (pickingUpCrate)
                    {
                        iTween.Stop(crateOwned);
                        crateOwned.transform.position = transform.position;
                        crateOwned.BroadcastMessage("DisableShadowNow");
                    }
                    animation.Play("runningWithCrate");
                    currentAnim = "runningWithCrate";
                    if (crateOwned != null)
                    {
                        crateOwned.BroadcastMessage("RunWithCrate");
                    }
                }
            }
            else if (currentAnim != "running")
            {
                animation.Play("running");
                currentAnim = "running";
            }
            // Each step is a fixed amount per call and is not scaled by Time.deltaTime. Off a
            // treadmill it is 0.02 × playerMoveDistance. On a treadmill it is 0.03 ×
            // playerMoveDistance, taken only when the treadmill tile's layer-3 value is -1.
            if (onTreadmill == 0)
            {
                Vector3 position = this.rigidbody.transform.position;
                position.x = this.rigidbody.transform.position.x - playerMoveDistance * 0.02f;
                this.rigidbody.transform.position = position;
            }
            else if (onTreadmill == 1)
            {
                // Treadmill world positions become grid indices by dividing x by 4 and y by 7 and
                // rounding. For example, x 8.1 and y 13.8 give column 2 and row 2.
                if (global::gc.tileData[(int)Mathf.Round(treadmillLocation[0].x / 4), (int)Mathf.Round(treadmillLocation[0].y / 7), 3] == -1)
                {
                    Vector3 position = this.rigidbody.transform.position;
                    position.x = this.rigidbody.transform.position.x - playerMoveDistance * 0.03f;
                    this.rigidbody.transform.position = position;
                }
            }
            else if (global::gc.tileData[(int)Mathf.Round(treadmillLocation[0].x / 4), (int)Mathf.Round(treadmillLocation[0].y / 7), 3] == global::gc.tileData[(int)Mathf.Round(treadmillLocation[1].x / 4), (int)Mathf.Round(treadmillLocation[1].y / 7), 3]
                && global::gc.tileData[(int)Mathf.Round(treadmillLocation[0].x / 4), (int)Mathf.Round(treadmillLocation[0].y / 7), 3] == -1)
            {
                Vector3 position = this.rigidbody.transform.position;
                position.x = this.rigidbody.transform.position.x - playerMoveDistance * 0.03f;
                this.rigidbody.transform.position = position;
            }
            cameraTargetScript.UpdateTarget(3);
        }
    }

    /// <summary>
    /// Called once per update while on a vertical tile. Each call either moves the player half of
    /// playerMoveDistance per second or plays the climbing animation, depending on the tile and on
    /// climbingPole.
    /// </summary>
    public virtual void GoSliding()
    {
        shadow.active = false;
        cameraTargetScript.UpdateTarget(0);
        if (gameObject.transform.eulerAngles.y != 0)
        {
            // The yaw turns 30 degrees toward 0 on the shorter side and snaps to 0 once it is
            // within 30. For example, 90 goes to 60, then to 30, then to 0.
            if (gameObject.transform.eulerAngles.y > 0)
            {
                if (gameObject.transform.eulerAngles.y >= 180)
                {
                    Vector3 angles = gameObject.transform.eulerAngles;
                    angles.y = gameObject.transform.eulerAngles.y + 30;
                    gameObject.transform.eulerAngles = angles;
                }
                else
                {
                    Vector3 angles = gameObject.transform.eulerAngles;
                    angles.y = gameObject.transform.eulerAngles.y - 30;
                    gameObject.transform.eulerAngles = angles;
                }
            }
            if (gameObject.transform.eulerAngles.y < 0)
            {
                Vector3 angles = gameObject.transform.eulerAngles;
                angles.y = gameObject.transform.eulerAngles.y + 30;
                gameObject.transform.eulerAngles = angles;
            }
            if (Mathf.Abs(gameObject.transform.eulerAngles.y) < 30)
            {
                Vector3 angles = gameObject.transform.eulerAngles;
                angles.y = 0;
                gameObject.transform.eulerAngles = angles;
            }
        }
        if (global::gc.tileData[playerX, playerY, 3] == goingUp)
        {
            // Here the climbing clip is played in reverse (speed -1), while the climbingPole 1
            // branch below plays it forward.
            if (climbingPole == -1)
            {
                if (!animation.IsPlaying("climbing"))
                {
                    animation["climbing"].speed = -1f;
                    animation.CrossFade("climbing", 0.1f);
                    currentAnim = "climbing";
                    UpdateDirectionFound(2);
                }
            }
            else
            {
                // GoIntoTube and UpdateDirectionFound(2) run on every call until currentAnim reads
                // "sliding". The position change on the next lines happens on every call.
                if (currentAnim != "sliding")
                {
                    UpdateDirectionFound(2);
                    GoIntoTube();
                }
                Vector3 position = this.rigidbody.transform.position;
                position.y = this.rigidbody.transform.position.y + playerMoveDistance * 0.5f * Time.deltaTime;
                this.rigidbody.transform.position = position;
            }
        }
        else if (climbingPole == 1)
        {
            if (!animation.IsPlaying("climbing"))
            {
                animation["climbing"].speed = 1f;
                animation.CrossFade("climbing", 0.1f);
                currentAnim = "climbing";
                UpdateDirectionFound(2);
            }
        }
        else
        {
            if (currentAnim != "sliding")
            {
                UpdateDirectionFound(2);
                GoIntoTube();
            }
            Vector3 position = this.rigidbody.transform.position;
            position.y = this.rigidbody.transform.position.y - playerMoveDistance * 0.5f * Time.deltaTime;
            this.rigidbody.transform.position = position;
        }
    }

    /// <summary>
    /// Any autopilot move and pending horizontal or vertical request is cancelled before the idle
    /// state is chosen.
    /// </summary>
    public virtual void GoIdle()
    {
        cameraTargetScript.UpdateTarget(0);
        if (autoPilotActive)
        {
            autoPilotActive = false;
        }
        autoPilotHoriz = 0;
        autoPilotVert = 0;
        if (onTreadmill != 0)
        {
            Vector3 position = this.rigidbody.transform.position;
            // On a treadmill the player drifts by 0.01 × playerMoveDistance × the treadmill tile's
            // value per call. A value of -1 moves left and a value of 0 does not move the player.
            position.x = this.rigidbody.transform.position.x + playerMoveDistance * 0.01f * global::gc.tileData[(int)Mathf.Round(treadmillLocation[0].x / 4), (int)Mathf.Round(treadmillLocation[0].y / 7), 3];
            this.rigidbody.transform.position = position;
            if (transform.eulerAngles.y != 0)
            {
                Vector3 angles = transform.eulerAngles;
                angles.y = 0;
                transform.eulerAngles = angles;
            }
            playerStatus = idleRunning;
            // The cross-fade starts only if no idle or pickup clip is already playing. This keeps
            // repeated calls from restarting the fade each frame. currentAnim is set to "idle"
            // even when the crate variant plays.
            if (!animation.IsPlaying("idle") && !animation.IsPlaying("idleWithCrate") && !animation.IsPlaying("pickUpCrate"))
            {
                if (crateOwned != null)
                {
                    animation.CrossFade("idleWithCrate", 0.1f);
                    crateOwned.BroadcastMessage("PlayerIdleAnim");
                }
                else
                {
                    animation.CrossFade("idle", 0.1f);
                }
                currentAnim = "idle";
            }
        }
        else
        {
            int status = playerStatus;
            // Failed, hiding and transporting states are left untouched, so idling can never
            // cancel them.
            if (status == failed || status == hiding || status == transporting)
            {
                return;
            }
            if (status == running || status == idleRunning)
            {
                // A yaw of exactly 180 is kept. Any other yaw is reset to 0.
                if (transform.eulerAngles.y != 180)
                {
                    Vector3 angles = transform.eulerAngles;
                    angles.y = 0;
                    transform.eulerAngles = angles;
                }
                playerStatus = idleRunning;
                if (!animation.IsPlaying("idleButtonPress") && !animation.IsPlaying("placingCrateInHolder") && !animation.IsPlaying("idle") && !animation.IsPlaying("idleWithCrate") && !animation.IsPlaying("idleButtonPressWithCrate") && !animation.IsPlaying("pickUpCrate"))
                {
                    if (crateOwned != null)
                    {
                        animation.CrossFade("idleWithCrate", 0.1f);
                        crateOwned.BroadcastMessage("PlayerIdleAnim");
                    }
                    else
                    {
                        animation.CrossFade("idle", 0.1f);
                    }
                    currentAnim = "idle";
                }
            }
            else if (status == climbing || status == idleClimbing)
            {
                playerStatus = idleClimbing;
                // While climbing, idling freezes the climbing clip at its current pose by setting
                // its speed to 0, instead of switching clips.
                animation["climbing"].speed = 0;
            }
            else
            {
                // Sliding states keep their animation, and idling does not change their status.
                if (status == sliding || status == idleSliding)
                {
                    return;
                }
                if (!animation.IsPlaying("idleButtonPress") && !animation.IsPlaying("idle") && !animation.IsPlaying("idleWithCrate"))
                {
                    animation.CrossFade("idle", 0.1f);
                    currentAnim = "idle";
                }
            }
        }
    }

    public virtual void ChooseUpDown()
    {
        // rowHeight starts as the row's base height, with rows 7 units tall.
        float rowHeight = playerY * 7;
        if (this.rigidbody.transform.position.y - playerY >= 3.5f)
        {
            rowHeight += 7;
        }
        if (playerY - this.rigidbody.transform.position.y <= -3.5f)
        {
            rowHeight -= 7;
        }
        // For a rowHeight of 14: at y 17 (3 above) the player climbs up unless touchingLadderTop
        // is nonzero. At y 15 (1 above) the player climbs down unless touchingLadderBottom is
        // nonzero. At y 8 (6 below) the player climbs down unless touchingLadderTop is nonzero. At
        // y 12 the player climbs up unless touchingLadderBottom is nonzero.
        if (this.rigidbody.transform.position.y > rowHeight)
        {
            if (this.rigidbody.transform.position.y - rowHeight > 2)
            {
                if (touchingLadderTop == 0)
                {
                    ClimbUp();
                }
            }
            else if (touchingLadderBottom == 0)
            {
                ClimbDown();
            }
        }
        else if (rowHeight - this.rigidbody.transform.position.y > 5)
        {
            if (touchingLadderTop == 0)
            {
                ClimbDown();
            }
        }
        else if (touchingLadderBottom == 0)
        {
            ClimbUp();
        }
    }

    public virtual void PlayFootStepSound()
    {
        // Pitch is varied by up to 5% either way so that repeated steps do not sound identical.
        // The pitch stays set on the shared audio source for anything it plays afterwards.
        this.audio.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
        this.audio.PlayOneShot(footstepSound);
    }

    public virtual void PlayScurrySound()
    {
        // Unlike the footstep and ladder sounds, the scurry pitch is only ever raised, by up to
        // 10%.
        this.audio.pitch = UnityEngine.Random.Range(1f, 1.1f);
        this.audio.PlayOneShot(scurrySound);
    }

    public virtual void PlayLadderSound()
    {
        this.audio.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
        this.audio.PlayOneShot(ladderSound);
    }

    /// <summary>
    /// Direction codes are 1 up, 2 down, 3 left and 4 right. The first call after previousUp is
    /// cleared stores the negated code (-1). The code turns positive once previousDirection matches
    /// it.
    /// </summary>
    public virtual void ProcessUp()
    {
        if (!(previousUp))
        {
            requestedDirection = -1;
            previousUp = true;
        }
        else if (this.previousDirection == 1)
        {
            requestedDirection = 1;
            previousUp = true;
        }
        requestedVert = 1;
    }

    /// <summary>
    /// Example: the first Down call stores -2. A later call stores 2 only when previousDirection is
    /// 2 and requestedDirection is above -1. So while it still holds -2, further calls leave it at
    /// -2.
    /// </summary>
    public virtual void ProcessDown()
    {
        if (!(previousDown))
        {
            requestedDirection = -2;
            previousDown = true;
        }
        else if (this.previousDirection == 2 && requestedDirection > -1)
        {
            requestedDirection = 2;
            previousDown = true;
        }
        requestedVert = 2;
    }

    /// <summary>
    /// Follows the same pattern as ProcessDown, using code 3 and requestedHoriz.
    /// </summary>
    public virtual void ProcessLeft()
    {
        if (!(previousLeft))
        {
            requestedDirection = -3;
            previousLeft = true;
        }
        else if (this.previousDirection == 3 && requestedDirection > -1)
        {
            requestedDirection = 3;
            previousLeft = true;
        }
        requestedHoriz = 3;
    }

    /// <summary>
    /// Follows the same pattern as ProcessDown, using code 4 and requestedHoriz.
    /// </summary>
    public virtual void ProcessRight()
    {
        if (!(previousRight))
        {
            requestedDirection = -4;
            previousRight = true;
        }
        else if (this.previousDirection == 4 && requestedDirection > -1)
        {
            requestedDirection = 4;
            previousRight = true;
        }
        requestedHoriz = 4;
    }

    /// <summary>
    /// theCrossFade is expected to run from 0 to 1, and the two weights always sum to 1. At 0.25
    /// the current clip gets weight 0.75 and newAnim gets 0.25. newAnim must name a clip before
    /// this is called.
    /// </summary>
    public virtual void CrossFadeUpdate(float theCrossFade)
    {
        animation[currentAnim].weight = 1 - theCrossFade;
        animation[newAnim].weight = theCrossFade;
    }

    /// <summary>
    /// Ends a manual fade by stopping and rewinding the old clip, making newAnim full weight and
    /// speed, and then adopting it as currentAnim.
    /// </summary>
    public virtual void CrossFadeComplete()
    {
        animation[currentAnim].weight = 0;
        animation[currentAnim].speed = 0;
        animation[currentAnim].time = 0;
        animation[newAnim].weight = 1;
        animation[newAnim].speed = 1;
        currentAnim = newAnim;
        fadingAnim = false;
    }

    public virtual void ConnectToTarget()
    {
        // GameObject.Find returns null when no active object has this name. In that case the next
        // line throws.
        GameObject targetObject = GameObject.Find("cameraTarget");
        cameraTargetScript = (cameraTarget)targetObject.GetComponent("cameraTarget");
    }

    public virtual void PlayerFailed(Vector3 robotPosition)
    {
        // currentAnim becomes "failed" on every call, even when no branch below applies.
        currentAnim = "failed";
        if (leavingTransporter)
        {
            leavingTransporter = false;
        }
        // Cause flags are checked in this order: crated, zapped, crushed, meteored, bombed. Each
        // applies only while the player is active. Every branch stops autopilot and hiding
        // transitions and sets the failed status.
        if (crated && playerIsActive)
        {
            autoPilotActive = false;
            playerIsActive = false;
            enteringHiding = false;
            leavingHiding = false;
            playerStatus = failed;
            // The fall clip is started 0.15 seconds in, which only the crated and zapped branches
            // do.
            animation["fallingBackward"].time = 0.15f;
            animation.CrossFade("fallingBackward", 0.3f);
            Vector3 angles = transform.eulerAngles;
            angles.y = 180;
            transform.eulerAngles = angles;
            shadow.active = false;
        }
        else if (zapped && playerIsActive)
        {
            autoPilotActive = false;
            playerIsActive = false;
            enteringHiding = false;
            leavingHiding = false;
            playerStatus = failed;
            animation["fallingBackward"].time = 0.15f;
            animation.CrossFade("fallingBackward", 0.3f);
            // A player facing about 90 (within 1 degree) is turned to 135. Any other facing is
            // turned to 225.
            if (Mathf.Abs(transform.eulerAngles.y - 90) < 1)
            {
                Vector3 angles = transform.eulerAngles;
                angles.y = 135;
                transform.eulerAngles = angles;
            }
            else
            {
                Vector3 angles = transform.eulerAngles;
                angles.y = 225;
                transform.eulerAngles = angles;
            }
            shadow.active = false;
        }
        else if (crushed && playerIsActive)
        {
            autoPilotActive = false;
            playerIsActive = false;
            enteringHiding = false;
            leavingHiding = false;
            playerStatus = failed;
            animation.CrossFade("fallingBackward", 0.3f);
            Vector3 angles = transform.eulerAngles;
            angles.y = 180;
            transform.eulerAngles = angles;
            shadow.active = false;
        }
        else if (meteored && playerIsActive)
        {
            autoPilotActive = false;
            playerIsActive = false;
            enteringHiding = false;
            leavingHiding = false;
            playerStatus = failed;
            animation.CrossFade("fallingBackward", 0.3f);
            if (Mathf.Abs(transform.eulerAngles.y - 90) < 1)
            {
                Vector3 angles = transform.eulerAngles;
                angles.y = 135;
                transform.eulerAngles = angles;
            }
            else
            {
                Vector3 angles = transform.eulerAngles;
                angles.y = 225;
                transform.eulerAngles = angles;
            }
            shadow.active = false;
        }
        else if (bombed && playerIsActive)
        {
            autoPilotActive = false;
            playerIsActive = false;
            enteringHiding = false;
            leavingHiding = false;
            playerStatus = failed;
            animation.CrossFade("fallingBackward", 0.3f);
            if (Mathf.Abs(transform.eulerAngles.y - 90) < 1)
            {
                Vector3 angles = transform.eulerAngles;
                angles.y = 135;
                transform.eulerAngles = angles;
            }
            else
            {
                Vector3 angles = transform.eulerAngles;
                angles.y = 225;
                transform.eulerAngles = angles;
            }
            shadow.active = false;
        }
        else if (playerIsActive || playerIsStarting)
        {
            autoPilotActive = false;
            playerIsActive = false;
            enteringHiding = false;
            leavingHiding = false;
            playerStatus = failed;
            if (this.gc.failOnLadder != 0 || this.gc.robotOnLadder != 0)
            {
                if (this.gc.failOnLadder == 1)
                {
                    // The player's x is tweened onto its column centre, playerX × 4, over 0.3
                    // seconds.
                    iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(playerX * 4, transform.position.y, 0), "time", 0.3f, "islocal", true));
                    animation.CrossFade("playerCaughtOnLadderFromAbove", 0.3f);
                    audio.PlayOneShot(playerCaughtFromAboveSound);
                }
                else if (this.gc.failOnLadder == -1)
                {
                    iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(playerX * 4, transform.position.y, 0), "time", 0.3f, "islocal", true));
                    animation.CrossFade("playerCaughtOnLadderFromBelow", 0.3f);
                    audio.PlayOneShot(playerCaughtFromBelowSound);
                }
                else
                {
                    if (crateOwned)
                    {
                        DropCrate();
                    }
                    if (this.gc.robotOnLadder == 1)
                    {
                        // The player moves part of the way toward the robot's x. With the player
                        // at 10 and the robot at 14, a factor of 0.5 ends at 12 and a factor of
                        // 0.75 ends at 13.
                        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.position.x + (robotPosition.x - transform.position.x) * 0.5f, transform.position.y, 0), "time", 0.3f, "islocal", true));
                        animation.CrossFade("playerCaughtStandingFromAbove", 0.3f);
                        audio.PlayOneShot(playerCaughtFromAboveSound);
                    }
                    else
                    {
                        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.position.x + (robotPosition.x - transform.position.x) * 0.75f, transform.position.y, 0), "time", 0.3f, "islocal", true));
                        animation.CrossFade("playerCaughtOnLadderFromBelow", 0.3f);
                        audio.PlayOneShot(playerCaughtFromBelowSound);
                    }
                }
                // The free-fall clip is queued behind the caught clip, so it starts only when the
                // other clips finish.
                animation.PlayQueued("playerCaughtOnLadderFreefall", QueueMode.CompleteOthers);
                Vector3 angles = transform.eulerAngles;
                angles.y = 180;
                transform.eulerAngles = angles;
                shadow.active = false;
            }
            else
            {
                StartCoroutine_Auto(TurnPlayerToZero(30));
                animation.CrossFade("playerSlammedAndKickedAway", 0.3f);
                audio.PlayOneShot(playerCaughtSound);
                shadow.active = false;
                animation.PlayQueued("playerSlammedAndKickedAway_freeFalling", QueueMode.CompleteOthers);
                // No tween is started when the robot position equals the player's own position.
                if (robotPosition != transform.position)
                {
                    iTween.MoveTo(gameObject, iTween.Hash("position", robotPosition, "time", 0.3f, "islocal", true));
                }
            }
        }
        // These last steps run on every call, whichever branch was taken or none.
        this.cursor.SetActiveRecursively(false);
        if (crateOwned)
        {
            DropCrate();
        }
    }

    public virtual void DisablePlayer()
    {
        // The solution is printed and compressed only when the stored "editorInUse" preference is
        // the string "true".
        if (PlayerPrefs.GetString("editorInUse", "false") == "true")
        {
            print("Solution:" + this.playbackRecording);
            CompressSolution();
        }
        // playerStatus is compared by absolute value, so a negated status code counts as the same
        // state.
        if (Mathf.Abs(playerStatus) == sliding)
        {
            StartCoroutine_Auto(FadeVolume());
        }
        // Players neither climbing nor sliding are reset to the idle pose facing 0. Climbing
        // players have all animation stopped. Sliding players keep their animation while the
        // volume fades.
        if (Mathf.Abs(playerStatus) != climbing && Mathf.Abs(playerStatus) != sliding)
        {
            animation.Play("idle");
            Vector3 angles = transform.eulerAngles;
            angles.y = 0;
            transform.eulerAngles = angles;
        }
        else if (Mathf.Abs(playerStatus) == climbing)
        {
            animation.Stop();
        }
        autoPilotActive = false;
        playerIsActive = false;
    }

    public virtual System.Collections.IEnumerator FadeVolume()
    {
        // fadeEnd is the end time, one second from now. Volume falls linearly from 1 to 0
        // over that second.
        float fadeEnd = Time.time+1;
        // The fade starts from 1 whatever the current volume is.
        while (fadeEnd >= Time.time)
        {
            this.audio.volume = Mathf.Clamp(fadeEnd - Time.time, 0, 1);
            yield return null;
        }
        // The last frame in the loop can leave a small volume such as 0.02, so the volume is set
        // to exactly 0 after the loop.
        this.audio.volume = 0;
    }

    public virtual System.Collections.IEnumerator DoFreeFall()
    {
        // inFreeFall is set here and never cleared, so only the first call on an object makes it
        // fall.
        if (!inFreeFall)
        {
            inFreeFall = true;
            // The fall runs at 30 units per second until y drops to -30, taking about one second
            // from y 0. While gameplay is paused the player holds position but the loop keeps
            // waiting.
            while (transform.position.y > -30)
            {
                if (!global::gc.gameplayPaused)
                {
                    Vector3 position = transform.position;
                    position.y = transform.position.y - 30 * Time.deltaTime;
                    transform.position = position;
                }
                yield return null;
            }
        }
    }

    public virtual void MovePlayerTo(float x, float y)
    {
        exactX = x;
        exactY = y;
        autoPilotActive = true;
        // commandMove is incremented before being passed in, so the coroutine started here
        // receives a count unique to this request. Coroutines from earlier requests still hold
        // older counts.
        commandMove++;
        autoPilotVertPrevious = 0;
        StartCoroutine_Auto(MovingPlayerTo(commandMove));
    }
}
