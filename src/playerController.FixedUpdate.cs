/*
 * Runs the player's control for each physics step. While gameplay is paused it only pauses the
 * player. Otherwise it turns the world position into a grid cell and gathers directional and
 * button input from the joystick, the pressed flags or a recorded solution string, then chooses
 * one movement direction. That direction drives running, climbing, pole sliding or idling, and the
 * player is snapped to cell centres before switching between vertical and horizontal movement. The
 * button works on the press edge and goes either to crate pick-up and drop or to the current
 * tile's action. Each step's input is also encoded as a bitmask and appended to playbackRecording,
 * in the same comma-separated form that playback reads.
 */
using UnityEngine;

public partial class playerController : MonoBehaviour {
 public void FixedUpdate () {
// Scan index into gameplaySolution. It is declared at this level so the decode step after the scan
// can read where the scan stopped.
var newCursorPos= 0;
// PausePlayer runs only on the first paused step, because playerPaused stops it from repeating.
if (gc.gameplayPaused == true) {if (playerPaused == false) {PausePlayer();
}
} else {GameObject smoke = null;
// Bitmask of this step's input: up 1, down 2, left 4, right 8, button 16. It is recorded near the
// end of the step.
var newCommand= 0;
var playbackCommand= 0;
if (playerPaused == true) {UnpausePlayer();
}
// Cells are 4 units wide and 7 tall, so x = 10.3 gives round(2.575) = 3.
if (playerIsActive == true) {playerX = (int)Mathf.Round(transform.position.x / 4);
playerY = (int)Mathf.Round(transform.position.y / 7);
if (playerStatus == sliding) {GoSliding();
}
climbingPole = 0;
// Direction requests are rebuilt from nothing every step. Only the previous* edge flags carry
// over.
requestedDirection = 0;
requestedHoriz = 0;
requestedVert = 0;
// The playback flags are cleared first, so a step with no decoded command carries no input.
if (playingSolution == true) {upPB = false;
downPB= false;
leftPB= false;
rightPB= false;
buttonPB= false;
// Any stick movement past the deadzone, a d-pad press or button1 ends playback and hands control
// back to live input.
if (Mathf.Abs(joystick.joystick1.x) > Mathf.Abs(joystick.deadzone) || Mathf.Abs(joystick.dPad.x) == 1) {playingSolution= false;
}
if (Mathf.Abs(joystick.joystick1.y) > Mathf.Abs(joystick.deadzone) || Mathf.Abs(joystick.dPad.y) == 1) {playingSolution= false;
}
if (joystick.button1 == true) {playingSolution= false;
}
if (playingSolution == false) {gc.playbackMessage.active = false;
}
// The solution is a list of comma-separated integers. A plain value is one step's bitmask, and a
// negative value -n followed by v means apply v for n steps. This scan runs only when no repeat is
// in progress, and it stops at the first comma after the cursor.
if (playingSolution == true) {if (repeatPlayback == 0) {newCursorPos= gameplaySolutionCursor;
for (; newCursorPos < gameplaySolution.Length; newCursorPos++) {if (gameplaySolution.Substring(newCursorPos, 1) == ",") {if (int.Parse(gameplaySolution.Substring(gameplaySolutionCursor, newCursorPos - gameplaySolutionCursor)) < 0) {repeatPlayback = -int.Parse(gameplaySolution.Substring(gameplaySolutionCursor, newCursorPos - gameplaySolutionCursor));
var secondCursorPos = newCursorPos+1;
for (; secondCursorPos < gameplaySolution.Length; secondCursorPos++) {if (gameplaySolution.Substring(secondCursorPos, 1) == ",") {break;
}
}

// The token after a negative count is the repeated bitmask, and the cursor skips past both tokens.
// For example, "-3,5," sets repeatPlayback to 3 and repeatValue to 5.
repeatValue = int.Parse(gameplaySolution.Substring(newCursorPos + 1, secondCursorPos - newCursorPos - 1));
currentRepeat = 0;
newCursorPos = secondCursorPos;
gameplaySolutionCursor = newCursorPos + 1;
break;
} else {repeatPlayback = 0;
break;
}
}
}
}
// If no comma is found, the scan ends at the string length and the last token is still parsed.
// Once the cursor is past the end, nothing is decoded and the step has no playback input.
if (repeatPlayback == 0) {if (newCursorPos > gameplaySolutionCursor) {playbackCommand = int.Parse(gameplaySolution.Substring(gameplaySolutionCursor, newCursorPos - gameplaySolutionCursor));
// Decodes the bitmask. For 5: up is set (5%2 = 1) and left is set (5%8 = 5 > 3), but down is not
// (5%4 = 1) and neither is right (5%16 = 5).
if (playbackCommand % 2 == 1) {upPB= true;
}
if (playbackCommand % 4 > 1) {downPB= true;
}
if (playbackCommand % 8 > 3) {leftPB= true;
}
if (playbackCommand % 16 > 7) {rightPB= true;
}
if (playbackCommand > 15) {buttonPB= true;
}
}
gameplaySolutionCursor = newCursorPos + 1;
} else {currentRepeat++;
if (currentRepeat <= repeatPlayback) {if (repeatValue % 2 == 1) {upPB= true;
}
if (repeatValue % 4 > 1) {downPB= true;
}
if (repeatValue % 8 > 3) {leftPB= true;
}
if (repeatValue % 16 > 7) {rightPB= true;
}
if (repeatValue > 15) {buttonPB= true;
}
if (currentRepeat == repeatPlayback) {repeatPlayback = 0;
}
}
}
}
}
// A key pressed this step gives a negative code. A held key gives a positive code only if its
// direction was chosen last step. Keys are checked up, down, left, right, and later ones override
// earlier ones, but a held key never overrides a fresh press (the > -1 checks). So the most
// recently pressed key wins for as long as it is held.
if (joystickUp || upPB == true || upPressed == true) {newCommand = 1;
if (previousUp == false) {requestedDirection = -1;
previousUp = true;
} else {if (previousDirection == 1) {requestedDirection = 1;
previousUp = true;
}
}
requestedVert = 1;
lastUpDownPressed = 1;
} else {previousUp = false;
}
if (joystickDown || downPB || downPressed) {newCommand += 2;
ProcessDown();
if (previousDown == false) {requestedDirection = -2;
previousDown = true;
} else {if (previousDirection == 2 && requestedDirection > -1) {requestedDirection = 2;
previousDown = true;
}
}
requestedVert = 2;
lastUpDownPressed = 2;
} else {previousDown = false;
}
if (joystickLeft || leftPB || leftPressed) {newCommand += 4;
if (upPressed || autoPilotVert == 1) {gc.controllerVisible= true;
}
else {gc.controllerVisible= false;
}
if (leftPressed || autoPilotHoriz == -1) {gc.controllerVisible= true;
}
else {gc.controllerVisible= false;
}
ProcessLeft();
if (previousLeft == false) {requestedDirection = -3;
previousLeft = true;
} else {if (previousDirection == 3 && requestedDirection > -1) {requestedDirection = 3;
previousLeft = true;
}
}
requestedHoriz = 3;
} else {previousLeft = false;
}
if (joystickRight || rightPB || rightPressed) {newCommand += 8;
if (upPressed || autoPilotVert == 1) {gc.controllerVisible= true;
}
else {gc.controllerVisible= false;
}
if (rightPressed || autoPilotHoriz == 1) {gc.controllerVisible= true;
}
else {gc.controllerVisible= false;
}
ProcessRight();
if (previousRight == false) {requestedDirection = -4;
previousRight = true;
} else {if (previousDirection == 4 && requestedDirection > -1) {requestedDirection = 4;
previousRight = true;
}
}
requestedHoriz = 4;
} else {previousRight = false;
}
// The sign only marked a fresh press. After this line the value is 0 to 4, and it is kept for next
// step's held-key test.
requestedDirection = Mathf.Abs(requestedDirection);
previousDirection = requestedDirection;
var pseudoStatus= 0;
// playerStatus can be negative, so status checks compare its absolute value.
pseudoStatus = Mathf.Abs(playerStatus);
if (pseudoStatus == running) {if (upPressed == true) {if (gc.tileData[playerX, playerY, 0] == ladder || gc.tileData[playerX, playerY, 0] == pole) {if(Mathf.Abs(transform.position.x - playerX * 4) < 0.4) {if (gc.tileData[playerX, playerY, 0] == ladder && gc.tileData[playerX, playerY, 2] != atTop || gc.tileData[playerX, playerY, 0] == pole && gc.tileData[playerX, playerY, 2] != atTop && gc.tileData[playerX, playerY, 3] == goingUp) {requestedDirection = 1;
}
}
}
}
// The down case mirrors the up case, using atBottom and goingDown.
if (downPressed == true) {if (gc.tileData[playerX, playerY, 0] == ladder || gc.tileData[playerX, playerY, 0] == pole) {if(Mathf.Abs(transform.position.x - playerX * 4) < 0.4) {if (gc.tileData[playerX, playerY, 0] == ladder && gc.tileData[playerX, playerY, 2] != atBottom || gc.tileData[playerX, playerY, 0] == pole && gc.tileData[playerX, playerY, 2] != atBottom && gc.tileData[playerX, playerY, 3] == goingDown) {requestedDirection = 2;
}
}
}
}
} else {if (pseudoStatus == climbing) {if (leftPressed || rightPressed) {if (requestedVert == 1) {if ((transform.position.y - playerY * 7) < 0.2) {if (leftPressed) {requestedDirection = 3;
}
// While climbing, a sideways press turns the player only within 0.2 of the cell's floor height
// (playerY*7). Otherwise the vertical direction stands.
if (rightPressed) {requestedDirection = 4;
}
}
} else {if (requestedVert == 2) {if ((playerY * 7 - transform.position.y) < 0.2) {if (leftPressed) {requestedDirection = 3;
}
if (rightPressed) {requestedDirection = 4;
}
}
}
}
}
} else {if (pseudoStatus == sliding) {if (leftPressed || rightPressed) {if (Mathf.Abs(transform.position.y - playerY * 7) < 0.2) {if (leftPressed) {requestedDirection = 3;
}
// Leaving a pole sideways uses the same 0.2 vertical window.
if (rightPressed) {requestedDirection = 4;
}
}
}
}}}
// With no direction, the edge and transporter flags reset, so the next press counts as fresh and
// transporters can be checked again.
if (requestedDirection == 0) {previousUp = false;
previousDown = false;
previousLeft = false;
previousRight = false;
transporterUp = false;
transporterDown = false;
transporterLeft = false;
transporterRight = false;
GoIdle();
} else {if (requestedDirection == 1) {var upGoingToClimb= false;
// Already climbing: the climb continues until touchingLadderTop is nonzero. At the top the player
// idles unless a sideways key is held.
if (Mathf.Abs(playerStatus) == climbing) {if (touchingLadderTop == 0) {upGoingToClimb = true;
ClimbUp();
} else {if (leftPressed == false && rightPressed == false ) {GoIdle();
}
}
} else {if (gc.tileData[playerX, playerY, 2] != atTop) {climbingLocationX = playerX * 4;
var tileType = gc.tileData[playerX, playerY, 0];
if (tileType == ladder) {upGoingToClimb = true;
if(Mathf.Abs(transform.position.x - climbingLocationX) < 0.4) {UpdateDirectionFound(2);
ClimbUp();
} else {if(transform.position.x <= climbingLocationX) {RunRight();
} else {RunLeft();
}
}
} else {if (tileType == pole) {if (gc.tileData[playerX, playerY, 3] == goingUp) {if (Mathf.Abs(playerStatus) != sliding) {if(Mathf.Abs(transform.position.x - climbingLocationX) < 0.4) {upGoingToClimb = true;
// Mounting a pole snaps x to the column and freezes X, Z and rotation, so physics moves the player
// only vertically while sliding.
playerStatus = sliding;
var slidePosition = rigidbody.transform.position;
slidePosition.x = climbingLocationX;
rigidbody.transform.position = slidePosition;
UpdateDirectionFound(2);
rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
GoIntoTube();
} else {upGoingToClimb = true;
if(transform.position.x <= climbingLocationX) {RunRight();
} else {RunLeft();
}
}
}
}
}}
}
}
// Nothing vertical started, so the up press falls back to the held horizontal key, stopping at
// edges.
if (upGoingToClimb == false && Mathf.Abs(playerStatus) != climbing && Mathf.Abs(playerStatus) != sliding) {if (requestedHoriz == 3) {if (touchingLeftEdge) {GoIdle();
} else {RunLeft();
}
} else {if (requestedHoriz == 4) {if (touchingRightEdge) {GoIdle();
} else {RunRight();
}
} else {GoIdle();
}
}
}
// While choosing a transporter, each direction is checked once per hold. Its flag clears only when
// no direction is requested.
if (selectingTransporter == true && transporterUp == false) {CheckUpForTransporter();
}
} else {if (requestedDirection == 2) {var downGoingToClimb= false;
if (Mathf.Abs(playerStatus) == climbing) {if (touchingLadderBottom == 0) {downGoingToClimb = true;
// When already climbing down, ClimbDown is called only while crateLocationY is not -1.
if (crateLocationY != -1) {ClimbDown();
}
} else {if (leftPressed == false && rightPressed == false ) {GoIdle();
}
}
} else {if (gc.tileData[playerX, playerY, 2] != atBottom) {climbingLocationX = playerX * 4;
var tileType = gc.tileData[playerX, playerY, 0];
if (tileType == ladder) {downGoingToClimb = true;
if(Mathf.Abs(transform.position.x - climbingLocationX) < 0.4) {UpdateDirectionFound(2);
ClimbDown();
} else {if(transform.position.x <= climbingLocationX) {RunRight();
} else {RunLeft();
}
}
} else {if (tileType == pole) {if (gc.tileData[playerX, playerY, 3] == goingDown) {if (Mathf.Abs(playerStatus) != sliding) {downGoingToClimb = true;
if(Mathf.Abs(transform.position.x - climbingLocationX) < 0.4) {playerStatus = sliding;
var slidePosition = rigidbody.transform.position;
slidePosition.x = climbingLocationX;
rigidbody.transform.position = slidePosition;
rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
UpdateDirectionFound(2);
GoIntoTube();
} else {if(transform.position.x <= climbingLocationX) {RunRight();
} else {RunLeft();
}
}
}
}
}}
}
}
if (downGoingToClimb == false && Mathf.Abs(playerStatus) != climbing && Mathf.Abs(playerStatus) != sliding) {if (requestedHoriz == 3) {if (touchingLeftEdge) {GoIdle();
} else {RunLeft();
}
} else {if (requestedHoriz == 4) {if (touchingRightEdge) {GoIdle();
} else {RunRight();
}
} else {GoIdle();
}
}
}
if (selectingTransporter == true && transporterDown == false) {CheckDownForTransporter();
}
} else {if (requestedDirection == 3) {if (playerStatus == idle || Mathf.Abs(playerStatus) == running) {if (touchingLeftEdge) {GoIdle();
} else {RunLeft();
}
} else {if (Mathf.Abs(playerStatus) != hiding) {if (Mathf.Abs(playerStatus) == sliding) {climbingLocationX = playerX * 4;
climbingLocationY = playerY * 7;
if (Mathf.Abs(climbingLocationY - transform.position.y) < 0.2) {var snapPosition = rigidbody.transform.position;
snapPosition.x = climbingLocationX;
rigidbody.transform.position = snapPosition;
snapPosition = rigidbody.transform.position;
snapPosition.y = climbingLocationY;
rigidbody.transform.position = snapPosition;
UpdateDirectionFound(1);
RunLeft();
}
} else {if (Mathf.Abs(playerStatus) == climbing) {climbingLocationX = playerX * 4;
climbingLocationY = playerY * 7;
if (Mathf.Abs(climbingLocationY - transform.position.y) < 0.2) {var snapPosition = rigidbody.transform.position;
snapPosition.x = climbingLocationX;
rigidbody.transform.position = snapPosition;
snapPosition = rigidbody.transform.position;
snapPosition.y = climbingLocationY;
rigidbody.transform.position = snapPosition;
UpdateDirectionFound(1);
RunLeft();
} else {if (requestedVert != 0) {if (requestedVert == 1) {if (touchingLadderTop == 0) {ClimbUp();
}
} else {if (touchingLadderBottom == 0) {ClimbDown();
}
}
} else {if (lastUpDownPressed == 1) {ClimbUp();
} else {if (lastUpDownPressed == 2) {ClimbDown();
} else {ChooseUpDown();
}
}
}
}
}}
}
}
if (selectingTransporter == true && transporterLeft == false) {CheckLeftForTransporter();
}
} else {if (requestedDirection == 4) {if (playerStatus == idle || Mathf.Abs(playerStatus) == running) {if (touchingRightEdge) {GoIdle();
} else {RunRight();
}
} else {if (Mathf.Abs(playerStatus) != hiding) {if (Mathf.Abs(playerStatus) == sliding) {climbingLocationX = playerX * 4;
climbingLocationY = playerY * 7;
if (Mathf.Abs(climbingLocationY - transform.position.y) < 0.2) {var snapPosition = rigidbody.transform.position;
snapPosition.x = climbingLocationX;
rigidbody.transform.position = snapPosition;
snapPosition = rigidbody.transform.position;
snapPosition.y = climbingLocationY;
rigidbody.transform.position = snapPosition;
UpdateDirectionFound(1);
RunRight();
}
} else {if (Mathf.Abs(playerStatus) == climbing) {climbingLocationX = playerX * 4;
climbingLocationY = playerY * 7;
if (Mathf.Abs(climbingLocationY - transform.position.y) < 0.2) {var snapPosition = rigidbody.transform.position;
snapPosition.x = climbingLocationX;
rigidbody.transform.position = snapPosition;
snapPosition = rigidbody.transform.position;
snapPosition.y = climbingLocationY;
rigidbody.transform.position = snapPosition;
UpdateDirectionFound(1);
RunRight();
} else {if (requestedVert != 0) {if (requestedVert == 1) {ClimbUp();
} else {ClimbDown();
}
} else {if (lastUpDownPressed == 1) {ClimbUp();
} else {if (lastUpDownPressed == 2) {ClimbDown();
} else {ChooseUpDown();
}
}
}
}
}}
}
}
if (selectingTransporter == true && transporterRight == false) {CheckRightForTransporter();
}
}}}}}
// The button acts only on the press edge (buttonDown). A crate press comes first when a crate is
// free, none is owned and the tile type is not 20. Otherwise the tile type picks an action. With
// an owned crate and no action tile, the press drops the crate, except on type 10, or type 15 when
// layer 3 is 1.
if (joystickButton || buttonPB == true) {newCommand += 16;
buttonPressed = false;
if (buttonDown == false) {buttonDown = true;
if (crateAvailable && crateOwned == null && gc.tileData[playerX, playerY, 0] != 20) {crateButtonPressed = true;
} else {if (gc.tileData[playerX, playerY, 0] == computer) {actionButtonPressed = true;
} else {if (gc.tileData[playerX, playerY, 0] == 12) {actionButtonPressed = true;
} else {if (gc.tileData[playerX, playerY, 0] == 20) {actionButtonPressed = true;
} else {if (gc.tileData[playerX, playerY, 0] == 21 && crateOwned) {actionButtonPressed = true;
} else {if (gc.tileData[playerX, playerY, 0] > 21 && gc.tileData[playerX, playerY, 0] < 28) {actionButtonPressed = true;
} else {if (crateOwned != null) {if (gc.tileData[playerX, playerY, 0] != 10 && gc.tileData[playerX, playerY, 0] != 15 || gc.tileData[playerX, playerY, 0] == 15 && gc.tileData[playerX, playerY, 3] != 1) {crateButtonPressed = true;
}
}}}}}}
}
}
} else {if (selectingTransporter == true) {selectingTransporter= false;
if (gc.totalTransporters == 2) {if (gc.transporterList[0].transform.position != gc.tileObject[playerX, playerY].transform.position) {gc.destinationTransporter = gc.transporterList[0];
} else {gc.destinationTransporter = gc.transporterList[1];
}
}
if (gc.destinationTransporter.transform.position != gc.tileObject[playerX, playerY].transform.position) {StartCoroutine(EnterTransporter());
} else {cursor.SetActiveRecursively(false);
if (crateOwned) {crateButtonPressed= true;
} else {if (crateAvailable) {crateButtonPressed= true;
}
}}
}
// These flags reset on release so the next press is treated as new.
buttonDown = false;
crateButtonDown = false;
actionButtonDown = false;
}
// The recording uses the playback bitmask format without repeat compression. For example, up plus
// right held gives "9,".
playbackRecording += ("" + newCommand + ",");
if (crateButtonPressed == true ) {crateButtonPressed= false;
// Crate handling works only while running or within 0.2 of floor height. A player who is not
// running is first forced onto the floor: Y is frozen, the shadow is shown, status is set to
// running and y is snapped to playerY*7.
if (Mathf.Abs(playerStatus) == running || Mathf.Abs(transform.position.y - playerY * 7) <= 0.2) {if (crateButtonDown == false) {if (Mathf.Abs(playerStatus) != running) {rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
shadow.active= true;
playerStatus = running;
var groundPosition = rigidbody.transform.position;
groundPosition.y = playerY * 7;
rigidbody.transform.position = groundPosition;
}
crateButtonDown = true;
// A free crate is sent PlayerWantsToOwn. crateOwned is not set by this method.
if (crateAvailable && crateOwned == null) {crateAvailable.BroadcastMessage("PlayerWantsToOwn");
} else {if (crateOwned != null) {if (crateAvailable == null) {if (pickingUpCrate == true) {iTween.Stop(crateOwned);
crateOwned.transform.position = transform.position;
crateOwned.BroadcastMessage("DisableShadowNow");
}
animation.Play("droppingCrate");
crateAvailable = crateOwned;
crateX = (int)Mathf.Round(crateAvailable.transform.position.x / 4);
crateY = (int)Mathf.Round(crateAvailable.transform.position.y / 7);
crateAvailable.transform.parent = null;
crateAvailable.transform.eulerAngles = new Vector3(0, 0, 0);
crateAvailable.BroadcastMessage("PlayerDroppedCrate", gameObject);
crateOwned = null;
} else {animation.Play("idle");
crateOwned.transform.parent = null;
crateOwned.transform.eulerAngles = new Vector3(0, 0, 0);
crateOwned.BroadcastMessage("CrateFalling");
crateOwned = null;
crateAvailable.SendMessage("TurnFlareOn");
}
}
}
}
}
} else {crateButtonDown= false;
}
if (actionButtonPressed == true) {actionButtonPressed = false;
// Using a computer needs the player within 2 units of the column centre. A positive layer 2 value
// is sent as a timer to the contact standing on this cell, checking contact1 first. Otherwise the
// tile's layer 1 value goes to ProcessComputerPress.
if (actionButtonDown == false) {if (gc.tileData[playerX, playerY, 0] == computer) {float distanceFromCentre= 0;
var withinReach= false;
if (playerX * 4 < transform.position.x) {distanceFromCentre = transform.position.x - playerX * 4;
} else {distanceFromCentre = playerX * 4 - transform.position.x;
}
if (Mathf.Abs(distanceFromCentre) < 2) {withinReach = true;
}
if (withinReach == true) {if (gc.tileData[playerX, playerY, 2] > 0) {var usedTimer1 = false;
if (computerContact1 != null) {var contact1X= Mathf.Round(computerContact1.transform.position.x/4);
var contact1Y= Mathf.Round(computerContact1.transform.position.y/7);
if (contact1X == playerX) {if (contact1Y == playerY) {usedTimer1 = true;
computerContact1.BroadcastMessage("StartTimer", gc.tileData[playerX, playerY, 2]);
}
}}
if (computerContact2 != null && !usedTimer1) {var contact2X= Mathf.Round(computerContact2.transform.position.x/4);
var contact2Y= Mathf.Round(computerContact2.transform.position.y/7);
if (contact2X == playerX && contact2Y == playerY) {computerContact2.BroadcastMessage("StartTimer", gc.tileData[playerX, playerY, 2]);
}
}} else {gc.ProcessComputerPress(gc.tileData[playerX, playerY, 1]);
}
if (gc.tileData[playerX, playerY, 0] == computer) {actionButtonDown = true;
// No smoke is spawned when layer 3 is 1.
if (gc.tileData[playerX, playerY, 3] != 1) {smoke = CFX_SpawnSystem.GetNextObject(keyboardSmoke, true);
smoke.transform.position = new Vector3(playerX * 4, playerY * 7 + 2.2f, 1);
}
// Standing still plays a button-press animation and queues idle, using the crate variants when a
// crate is owned. While moving, only the running press is replayed, and only if the running
// animation is playing.
if (requestedDirection == 0) {if (crateOwned != null) {animation.Rewind("idleButtonPressWithCrate");
animation.Play("idleButtonPressWithCrate");
currentAnim = "idleButtonPress";
animation.PlayQueued("idleWithCrate", QueueMode.CompleteOthers);
crateOwned.BroadcastMessage("PlayerButtonPressAnim");
} else {animation.Rewind("idleButtonPress");
animation.Play("idleButtonPress");
currentAnim = "idleButtonPress";
animation.PlayQueued("idle", QueueMode.CompleteOthers);
}
} else {if (animation.IsPlaying("running")) {animation.Rewind("runningButtonPress");
animation.Play("runningButtonPress");
}
}
if (computerContact1 != null) {computerContact1.BroadcastMessage("PlayHitAnimation");
}
}
}
} else {if (gc.tileData[playerX, playerY, 0] == 12) {if (playerStatus != hiding) {StartCoroutine (EnterHiding(playerX));
} else {StartCoroutine(ExitHiding());
}
} else {if (gc.tileData[playerX, playerY, 0] == 20) {StartCoroutine (EnterTransporter());
} else {if (gc.tileData[playerX, playerY, 0] >= 21 && gc.tileData[playerX, playerY, 0] <= 27) {var pickup = false;
if (gc.tileData[playerX, playerY, 0] == 21) {if (crateOwned) {pickup = true;
}
crateOwned.SendMessage("ArmCrate");
} else {pickup = true;
}
if (pickup == true) {switch (gc.tileData[playerX, playerY, 0]) {case 22:
gc.tileObject[playerX, playerY].BroadcastMessage("ShowHammer");
break;
case 25:
gc.tileObject[playerX, playerY].BroadcastMessage("ShowMagnet");
break;
case 26:
gc.tileObject[playerX, playerY].BroadcastMessage("ShowDecoy", transform.position.x);
break;
}
actionButtonDown = true;
smoke = CFX_SpawnSystem.GetNextObject(keyboardSmoke, true);
smoke.transform.position = new Vector3(playerX * 4, playerY * 7 + 2.2f, 1);
if (requestedDirection == 0) {if (crateOwned != null) {animation.Rewind("idleButtonPressWithCrate");
animation.Play("idleButtonPressWithCrate");
currentAnim = "idleButtonPress";
animation.PlayQueued("idleWithCrate", QueueMode.CompleteOthers);
crateOwned.BroadcastMessage("PlayerButtonPressAnim");
} else {animation.Rewind("idleButtonPress");
animation.Play("idleButtonPress");
currentAnim = "idleButtonPress";
animation.PlayQueued("idle", QueueMode.CompleteOthers);
}
} else {if (animation.IsPlaying("running")) {animation.Rewind("runningButtonPress");
animation.Play("runningButtonPress");
}
}
gc.tileObject[playerX, playerY].SendMessage("PlayAnim");
// Once used, the pickup tile is changed to floor, so it cannot be collected again.
gc.tileData[playerX, playerY, 0] = floor;
}
}}}
}
}
}
}
}
}
}
