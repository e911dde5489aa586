/*
 * Steers the player toward the world point (exactX, exactY) as a Unity coroutine that makes one
 * decision per frame. It sets autoPilotVert and autoPilotHoriz as input, and moves the transform
 * directly only to snap it into place when it is close. Each frame it checks the tile under the
 * player (ladder, pole or other) to choose between climbing, descending and walking, then sets the
 * input for that mode. Runs share commandMoveCompleted: each run raises it to its own
 * commandOrder, and a run stops once the field exceeds its order, so a newer command cancels an
 * older one. Arrival clears autoPilotActive, which ends the loop and hides the cursor.
 */
using UnityEngine;
using System.Collections;

public partial class playerController : MonoBehaviour
{

        /// <summary>
        /// A run ends as soon as commandMoveCompleted exceeds its commandOrder, so starting a run
        /// with a larger order cancels every older run still looping.
        /// </summary>
        public IEnumerator AutoMove(int commandOrder)
        {

            // Clears any input left from a previous run before the first decision.
            autoPilotVert = 0;
            autoPilotHoriz = 0;
            // Converts the target to grid cells: columns are 4 units wide, rows are 7 units tall,
            // and the target point sits 2.5 units above its row's base. For example, exactX = 21
            // gives 21 / 4 = 5.25, so targetX = 5, and exactY = 37.5 gives (37.5 - 2.5) / 7 = 5,
            // so targetY = 5.
            targetX = (int)Mathf.Round(exactX / 4);
            targetY = (int)Mathf.Round((exactY - 2.5f) / 7);
            // Declared outside the loop so that a frame which assigns neither flag keeps the
            // previous frame's choice.
            bool goUp = true;
            bool goDown = true;
            bool commandActive = true;


            // Each pass is one frame. The loop ends when a newer command cancels this one or when
            // autoPilotActive is cleared, which arrival does below.
            while (commandActive && autoPilotActive) {

                bool completed = false;

                // A newer run has already raised commandMoveCompleted past this order. The rest of
                // the body still runs once more this frame, without the input reset, before the
                // loop condition ends it.
                if (commandMoveCompleted > commandOrder) {
                    completed = true;
                    commandActive = false;
                }
                else {
                    // Input is rebuilt each frame, so any axis that no branch sets this frame
                    // stays at rest.
                    autoPilotVert = 0;
                    autoPilotHoriz = 0;
                }

                // goUp means climb (autoPilotVert = 1) and goDown means descend (autoPilotVert
                // = -1). When both are false the character walks horizontally to exactX. The
                // branches below only choose among these three modes.
                if (gc.tileData[playerX, playerY, 0] == ladder) {
                    // On the target row only the offset from the row base (playerY * 7) matters.
                    // Within 0.2 units counts as level and switches to walking; otherwise the
                    // character climbs or descends back to the row.
                    if (playerY == targetY) {
                        if (Mathf.Abs(transform.position.y - playerY * 7) < 0.2f) {
                            goUp = false;
                            goDown = false;
                        }
                        else if (transform.position.y > playerY * 7) {
                            goUp = false;
                            goDown = true;
                        }
                        else {
                            goUp = true;
                            goDown = false;
                        }
                    }
                    else if (playerStatus == climbing) {
                        // Keeps moving toward the target row's height unless the ladder ends here
                        // (layer 2 equals atBottom or atTop) and the character is within 0.2 units
                        // of this row. In that case it stops vertically and walks.
                        if (transform.position.y > (targetY * 7) && (gc.tileData[playerX, playerY, 2] != atBottom || Mathf.Abs(transform.position.y - playerY * 7) > 0.2f)) {
                            goUp = false;
                            goDown = true;
                        }
                        else if (transform.position.y < (targetY * 7) && (gc.tileData[playerX, playerY, 2] != atTop || (playerY * 7) - transform.position.y > 0.2f)) {
                            goUp = true;
                            goDown = false;
                        }
                        else {
                            goUp = false;
                            goDown = false;
                        }
                    }
                    else {
                        // On a ladder tile but not climbing: this decides whether to walk along
                        // the row to the target column instead of climbing.
                        bool targetXReachable = true;
                        if (targetX > playerX) {
                            // Walking is allowed only if the target column, or its neighbour on
                            // the player's side, holds a ladder or pole whose layer-2 value is not
                            // 1 when the target is above, or not -1 when it is below. Because &&
                            // binds tighter than ||, each tile test pairs with its own direction
                            // test.
                            if ((gc.tileData[targetX, playerY, 0] == ladder || gc.tileData[targetX, playerY, 0] == pole) && (targetY > playerY && gc.tileData[targetX, playerY, 2] != 1 || targetY < playerY && gc.tileData[targetX, playerY, 2] != -1)
                            || (gc.tileData[targetX - 1, playerY, 0] == ladder || gc.tileData[targetX - 1, playerY, 0] == pole) && (targetY > playerY && gc.tileData[targetX - 1, playerY, 2] != 1 || targetY < playerY && gc.tileData[targetX - 1, playerY, 2] != -1)) {
                                // Scans from the player's column up to but not including targetX.
                                // The first empty tile (layer 0 equal to 0) rules walking out.
                                for (int i = playerX; i < targetX; i++) {
                                    if (gc.tileData[i, playerY, 0] == 0) {
                                        targetXReachable = false;
                                        break;
                                    }
                                }
                            }
                            else
                                targetXReachable = false;
                        }
                        else if (targetX < playerX) {
                            // Mirror of the rightward test, using targetX + 1 as the neighbouring
                            // column.
                            if ((gc.tileData[targetX, playerY, 0] == ladder || gc.tileData[targetX, playerY, 0] == pole) && (targetY > playerY && gc.tileData[targetX, playerY, 2] != 1 || targetY < playerY && gc.tileData[targetX, playerY, 2] != -1)
                            || (gc.tileData[targetX + 1, playerY, 0] == ladder || gc.tileData[targetX + 1, playerY, 0] == pole) && (targetY > playerY && gc.tileData[targetX + 1, playerY, 2] != 1 || targetY < playerY && gc.tileData[targetX + 1, playerY, 2] != -1)) {
                                for (int i = playerX; i > targetX; i--) {
                                    if (gc.tileData[i, playerY, 0] == 0) {
                                        targetXReachable = false;
                                        break;
                                    }
                                }
                            }
                            else
                                targetXReachable = false;
                        }
                        else
                            targetXReachable = false;

                        // Climbing or descending is chosen only when walking was ruled out. If the
                        // target column is reachable, the character walks instead.
                        if (transform.position.y > (targetY * 7) && (gc.tileData[playerX, playerY, 2] != atBottom || Mathf.Abs(transform.position.y - playerY * 7) > 0.2f) && targetXReachable == false) {
                            goUp = false;
                            goDown = true;
                        }
                        else if (transform.position.y < (targetY * 7) && (gc.tileData[playerX, playerY, 2] != atTop || (playerY * 7) - transform.position.y > 0.2f) && targetXReachable == false) {
                            goUp = true;
                            goDown = false;
                        }
                        else {
                            goUp = false;
                            goDown = false;
                        }

                    }

                }
                else if (gc.tileData[playerX, playerY, 0] == pole) {
                    // Vertical movement on a pole is settled here when the player is on the target
                    // row or when the pole's layer-3 direction points away from the target (1 with
                    // the target below, -1 with it above).
                    if (playerY == targetY || (gc.tileData[playerX, playerY, 3] == 1 && targetY < playerY || gc.tileData[playerX, playerY, 3] == -1 && targetY > playerY)) {
                        // Counts as level only within 0.2 units of the row base and within 3.5
                        // units (half a row) of exactY.
                        if (Mathf.Abs(transform.position.y - playerY * 7) < 0.2f && Mathf.Abs(transform.position.y - exactY) <= 3.5f) {
                            goUp = false;
                            goDown = false;
                        }
                        else if (transform.position.y > (targetY * 7) && (gc.tileData[playerX, playerY, 2] != atBottom || transform.position.y - playerY * 7 > 0.2f) && (playerStatus == climbing || gc.tileData[playerX, playerY, 3] == goingDown)) {
                            // Reached only when above the target, not resting at the pole's bottom
                            // end, and either climbing or on a tile marked goingDown.
                            goUp = false;
                            goDown = true;
                        }
                        else if (transform.position.y < (targetY * 7) && (gc.tileData[playerX, playerY, 2] != atTop || (playerY * 7) - transform.position.y > 0.2f) && (playerStatus == climbing || gc.tileData[playerX, playerY, 3] == goingUp)) {
                            goUp = true;
                            goDown = false;
                        }
                        else {
                            goUp = false;
                            goDown = false;
                        }
                    }
                    else {
                        bool targetXReachable = true;
                        // While sliding, goUp and goDown are not changed here. They keep the
                        // values from the previous frame.
                        if (playerStatus != sliding) {
                            // Same reachability test as on a ladder, except that the direction
                            // check is against 1 whichever side the target row is on.
                            if (targetX > playerX) {
                                if ((gc.tileData[targetX, playerY, 0] == ladder || gc.tileData[targetX, playerY, 0] == pole) && gc.tileData[targetX, playerY, 2] != 1
                                || (gc.tileData[targetX - 1, playerY, 0] == ladder || gc.tileData[targetX - 1, playerY, 0] == pole) && gc.tileData[targetX - 1, playerY, 2] != 1) {
                                    for (int i = playerX; i < targetX; i++) {
                                        if (gc.tileData[i, playerY, 0] == 0) {
                                            targetXReachable = false;
                                            break;
                                        }
                                    }
                                }
                                else
                                    targetXReachable = false;
                            }
                            else if (targetX < playerX) {
                                if ((gc.tileData[targetX, playerY, 0] == ladder || gc.tileData[targetX, playerY, 0] == pole) && gc.tileData[targetX, playerY, 2] != 1
                                || (gc.tileData[targetX + 1, playerY, 0] == ladder || gc.tileData[targetX + 1, playerY, 0] == pole) && gc.tileData[targetX + 1, playerY, 2] != 1) {
                                    for (int i = playerX; i > targetX; i--) {
                                        if (gc.tileData[i, playerY, 0] == 0) {
                                            targetXReachable = false;
                                            break;
                                        }
                                    }
                                }
                                else
                                    targetXReachable = false;
                            }
                            else
                                targetXReachable = false;

                            // Moves only along the pole's own layer-3 direction (-1 down, 1 up),
                            // and only when walking to the target column was ruled out.
                            if (transform.position.y > (targetY * 7) && gc.tileData[playerX, playerY, 2] != atBottom && gc.tileData[playerX, playerY, 3] == -1 && targetXReachable == false) {
                                goUp = false;
                                goDown = true;
                            }
                            else if (transform.position.y < (targetY * 7) && gc.tileData[playerX, playerY, 2] != atTop && gc.tileData[playerX, playerY, 3] == 1 && targetXReachable == false) {
                                goUp = true;
                                goDown = false;
                            }
                            else {
                                goUp = false;
                                goDown = false;
                            }
                        }
                    }
                }

                else {
                    // Any other tile always means walking toward exactX.
                    goUp = false;
                    goDown = false;
                }

                if (goUp)
                {
                    // Arrived vertically: within 0.2 units of exactY and standing in targetX's
                    // column.
                    if (Mathf.Abs(exactY - transform.position.y) <= 0.2f && playerX == targetX)
                    {
                            if (playerStatus == sliding) {
                                // When sliding, the input follows the pole's layer-3 direction
                                // instead of stopping.
                                autoPilotVert = gc.tileData[playerX, playerY, 3];
                                completed = true;
                        }
                            else {
                                // Snaps y to exactY, clears input, goes idle and clears
                                // autoPilotActive. This ends the loop, after which the cursor is
                                // hidden.
                                Vector3 arrivedPos = transform.position;
                                arrivedPos.y = exactY;
                                transform.position = arrivedPos;
                                autoPilotVert = 0;
                                autoPilotHoriz = 0;
                                GoIdle();
                                autoPilotActive = false;
                                completed = true;

                            }
                        }
                    else
                    {
                        if (playerStatus == sliding)
                        {
                            // When sliding, the character keeps pushing up without centring on the
                            // column.
                            autoPilotVert = 1;
                            completed = true;
                        }
                        else if (Mathf.Abs((playerX * 4) - transform.position.x) <= 0.24f)
                        {
                            // Within 0.24 units of the column centre playerX * 4, x is snapped
                            // onto it before climbing. For example, with playerX = 3, x = 11.9
                            // snaps to 12 and autoPilotVert becomes 1, while x = 11.5 walks right
                            // first.
                            Vector3 alignedPos = transform.position;
                            alignedPos.x = playerX * 4;
                            transform.position = alignedPos;
                            autoPilotVert = 1;
                            completed = true;
                        }
                        else if (transform.position.x < playerX * 4)
                        {
                            // Not centred yet, so the character walks toward the column centre
                            // before climbing.
                            autoPilotHoriz = 1;
                            completed = true;
                        }
                        else
                        {
                            autoPilotHoriz = -1;
                            completed = true;
                        }
                    }
                }
                else  if (goDown)
                {
                    // Same arrival test as for climbing.
                    if (Mathf.Abs(exactY - transform.position.y ) <= 0.2f && playerX == targetX)
                    {
                            if (playerStatus == sliding) {
                                autoPilotVert = gc.tileData[playerX, playerY, 3];
                                completed = true;
                            }
                        else {
                            Vector3 arrivedPos = transform.position;
                            arrivedPos.y = exactY;
                            transform.position = arrivedPos;
                            autoPilotVert = 0;
                            autoPilotHoriz = 0;
                            GoIdle();
                            autoPilotActive = false;
                            completed = true;
                        }
                    }
                    else
                    {
                        // Descending sets only the vertical axis and does not first centre the
                        // character on the column.
                        autoPilotVert = -1;
                        completed = true;
                    }
                }
                else
                {
                    // In walking mode, arrival is judged on x alone, within 0.24 units of exactX.
                    if (Mathf.Abs(exactX - transform.position.x) < 0.24f)
                    {
                        Vector3 arrivedPos = transform.position;
                        arrivedPos.x = exactX;
                        transform.position = arrivedPos;
                        autoPilotVert = 0;
                        autoPilotHoriz = 0;
                        GoIdle();
                        autoPilotActive = false;
                        completed = true;
                    }
                    else if(exactX > transform.position.x)
                    {
                        // Walk toward exactX; the sign of the difference picks the direction.
                        autoPilotHoriz = 1;
                        completed = true;
                    }
                    else
                    {
                        autoPilotHoriz = -1;
                        completed = true;
                    }
                }
                // Marks this run as the newest one to have acted, so any older run with a lower
                // order stops on its next pass.
                if(commandOrder > commandMoveCompleted)
                        commandMoveCompleted = commandOrder;
                // Waits one frame; the inputs set above stay as they are until the next pass
                // rebuilds them.
                yield return null;

            }

            // The cursor is hidden only when autopilot ended; a run cancelled by a newer command
            // leaves it shown for that command.
            if(autoPilotActive == false)
                cursor.SetActiveRecursively(false);
        }
}
