/*
 * Partial playerController members cover several player jobs: picking the next target tile to the
 * right, clearing and redrawing the on-screen direction arrow from the pressed flags, and freezing
 * and restoring the player's animation speeds. They also run-length encode the recorded playback
 * string into PlayerPrefs, stop solution playback, and wrap MovingPlayerTo in a generator class.
 * UpdateDirectionFound relies on UpdateDirectionArrow, which rebuilds the arrow from the up, down,
 * left and right flags. PausePlayer and UnpausePlayer share the animSpeed array and must use the
 * same index for each clip. CheckRightForTransporter reads and replaces gc.destinationTransporter
 * and moves the shared cursor object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class playerController : MonoBehaviour
{
	/// <summary>
	/// Searches for a tile whose layer 0 value is 20, starting from the current destination, in
	/// four passes that stop at the first hit: columns right of it within two rows, then the same
	/// columns at row distances of 3 and more, then columns from 0 up to it within two rows, then
	/// those columns at distances of 3 and more. At each distance the row above (lower index) is
	/// tested before the row below. A hit replaces gc.destinationTransporter and shows the cursor
	/// on it. With no hit both stay unchanged, but the four direction flags are still reset to
	/// right-only.
	/// </summary>
	public virtual void CheckRightForTransporter()
	{
		bool found = false;
		transporterUp = false;
		transporterDown = false;
		transporterLeft = false;
		transporterRight = true;
		// World position is turned into grid indices using the same 4-by-7 cell size that the
		// cursor placement uses. For example, x=20 and y=14 give tileX=5 and tileY=2.
		int tileX = (int)Mathf.Round(gc.destinationTransporter.transform.position.x / 4f);
		int tileY = (int)Mathf.Round(gc.destinationTransporter.transform.position.y / 7f);
		int xIndex = tileX + 1;
		// Only columns up to gc.maxX - 2 are scanned. With maxX=10 and tileX=5, columns 6, 7 and 8
		// are tested.
		while (xIndex < gc.maxX - 1)
		{
			if (found)
			{
				break;
			}
			int column = xIndex;
			if (column > gc.maxX - 1)
			{
				break;
			}
			// Column 0 never counts as a hit, and only layer 0 of the tile is compared.
			if (gc.tileData[column, tileY, 0] == 20 && column != 0)
			{
				found = true;
				gc.destinationTransporter = gc.tileObject[column, tileY];
				cursor.SetActiveRecursively(true);
				// The cursor sits 2.5 units above the base of the found cell. Column 6, row 2
				// gives (24, 16.5, 0).
				cursor.transform.position = new Vector3(column * 4, (tileY * 7) + 2.5f, 0f);
				break;
			}
			if (!found)
			{
				int rowOffset = 1;
				while (rowOffset <= 2)
				{
					// The tileY - rowOffset > 0 test keeps row 0 out of every search. The tileY +
					// rowOffset < maxY test keeps indices inside the array.
					if (!found && tileY - rowOffset > 0 && gc.tileData[column, tileY - rowOffset, 0] == 20 && column != 0)
					{
						found = true;
						gc.destinationTransporter = gc.tileObject[column, tileY - rowOffset];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3(column * 4, (tileY - rowOffset) * 7 + 2.5f, 0f);
						break;
					}
					if (!found && tileY + rowOffset < gc.maxY && gc.tileData[column, tileY + rowOffset, 0] == 20 && column != 0)
					{
						found = true;
						gc.destinationTransporter = gc.tileObject[column, tileY + rowOffset];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3(column * 4, (tileY + rowOffset) * 7 + 2.5f, 0f);
						break;
					}
					rowOffset++;
				}
			}
			xIndex++;
		}
		// This second rightward pass widens to every remaining row distance, so a tile on a nearby
		// row in any later column wins over a far row in a closer column.
		if (!found)
		{
			xIndex = tileX + 1;
			while (xIndex < gc.maxX - 1)
			{
				if (found)
				{
					break;
				}
				int column = xIndex;
				if (column > gc.maxX - 1)
				{
					break;
				}
				int rowOffset = 3;
				while (rowOffset < gc.maxY)
				{
					if (tileY - rowOffset > 0 && gc.tileData[column, tileY - rowOffset, 0] == 20 && column != 0)
					{
						found = true;
						gc.destinationTransporter = gc.tileObject[column, tileY - rowOffset];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3(column * 4, (tileY - rowOffset) * 7 + 2.5f, 0f);
						break;
					}
					if (tileY + rowOffset < gc.maxY && gc.tileData[column, tileY + rowOffset, 0] == 20 && column != 0)
					{
						found = true;
						gc.destinationTransporter = gc.tileObject[column, tileY + rowOffset];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3(column * 4, (tileY + rowOffset) * 7 + 2.5f, 0f);
						break;
					}
					rowOffset++;
				}
				xIndex++;
			}
		}
		// Wraps around to the left side, scanning columns 0 to tileX - 1. The found check at the
		// top skips this pass when an earlier pass already hit.
		xIndex = 0;
		while (xIndex < tileX)
		{
			if (found)
			{
				break;
			}
			int column = xIndex;
			if (column > gc.maxX - 1)
			{
				break;
			}
			if (gc.tileData[column, tileY, 0] == 20 && column != 0)
			{
				found = true;
				gc.destinationTransporter = gc.tileObject[column, tileY];
				cursor.SetActiveRecursively(true);
				cursor.transform.position = new Vector3(column * 4, (tileY * 7) + 2.5f, 0f);
				break;
			}
			if (!found)
			{
				int rowOffset = 1;
				while (rowOffset <= 2)
				{
					if (!found && tileY - rowOffset > 0 && gc.tileData[column, tileY - rowOffset, 0] == 20 && column != 0)
					{
						found = true;
						gc.destinationTransporter = gc.tileObject[column, tileY - rowOffset];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3(column * 4, (tileY - rowOffset) * 7 + 2.5f, 0f);
						break;
					}
					if (!found && tileY + rowOffset < gc.maxY && gc.tileData[column, tileY + rowOffset, 0] == 20 && column != 0)
					{
						found = true;
						gc.destinationTransporter = gc.tileObject[column, tileY + rowOffset];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3(column * 4, (tileY + rowOffset) * 7 + 2.5f, 0f);
						break;
					}
					rowOffset++;
				}
			}
			xIndex++;
		}
		// This last pass has no early break in its outer loop. The !found guards inside ensure
		// that the first hit is the only one applied.
		if (!found)
		{
			xIndex = 0;
			while (xIndex < tileX)
			{
				int column = xIndex;
				if (column > gc.maxX - 1)
				{
					break;
				}
				int rowOffset = 3;
				while (rowOffset < gc.maxY)
				{
					if (!found && tileY - rowOffset > 0 && gc.tileData[column, tileY - rowOffset, 0] == 20 && column != 0)
					{
						found = true;
						gc.destinationTransporter = gc.tileObject[column, tileY - rowOffset];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3(column * 4, (tileY - rowOffset) * 7 + 2.5f, 0f);
						break;
					}
					if (!found && tileY + rowOffset < gc.maxY && gc.tileData[column, tileY + rowOffset, 0] == 20 && column != 0)
					{
						found = true;
						gc.destinationTransporter = gc.tileObject[column, tileY + rowOffset];
						cursor.SetActiveRecursively(true);
						cursor.transform.position = new Vector3(column * 4, (tileY + rowOffset) * 7 + 2.5f, 0f);
						break;
					}
					rowOffset++;
				}
				xIndex++;
			}
		}
	}

	/// <summary>
	/// Removes one axis from touchInput.directionFound, treated as a two-bit mask where 3 means
	/// both. removeDir 1 turns 1 into 0 and 3 into 2, and removeDir 2 turns 2 into 0 and 3 into 1.
	/// The method then re-bases that axis of the drag start on the current drag point, clears the
	/// axis's pressed flags and redraws the arrow. Any other removeDir changes nothing.
	/// </summary>
	public virtual void UpdateDirectionFound(int removeDir)
	{
		// The value is read once before the switch, so each branch compares against the original
		// mask and not one already rewritten.
		int directionFound = touchInput.directionFound;
		switch (removeDir)
		{
		case 1:
			if (directionFound == 1)
			{
				touchInput.directionFound = 0;
			}
			if (directionFound == 3)
			{
				touchInput.directionFound = 2;
			}
			break;
		case 2:
			if (directionFound == 2)
			{
				touchInput.directionFound = 0;
			}
			if (directionFound == 3)
			{
				touchInput.directionFound = 1;
			}
			break;
		}
		switch (removeDir)
		{
		case 1:
			// Copying the drag position into the start point makes the drag offset on this axis
			// zero, so the gesture has to move again before it registers.
			touchInput.controllerStart.y = touchInput.controllerDrag.y;
			upPressed = false;
			downPressed = false;
			UpdateDirectionArrow();
			break;
		case 2:
			touchInput.controllerStart.x = touchInput.controllerDrag.x;
			rightPressed = false;
			leftPressed = false;
			UpdateDirectionArrow();
			break;
		}
	}

	/// <summary>
	/// Builds a bitmask from the pressed flags (up 1, down 2, left 4, right 8) and places, rotates
	/// and scales the arrow child to match. For example, up plus right gives 9, which puts the
	/// arrow at (1.3, 6, -1) turned -45 degrees. A mask of 0 hides the arrow. Combinations with no
	/// case, such as 3 (up and down) or 12, leave the arrow visible with its previous transform.
	/// </summary>
	public virtual void UpdateDirectionArrow()
	{
		int directionMask = 0;
		if (upPressed)
		{
			directionMask = 1;
		}
		if (downPressed)
		{
			directionMask += 2;
		}
		if (leftPressed)
		{
			directionMask += 4;
		}
		if (rightPressed)
		{
			directionMask += 8;
		}
		playerArrow.active = true;
		switch (directionMask)
		{
		case 0:
			playerArrow.active = false;
			break;
		case 1:
			playerArrow.active = true;
			playerArrow.transform.localPosition = new Vector3(0f, 6.75f, -1f);
			playerArrow.transform.localEulerAngles = new Vector3(0f, 180f, -90f);
			playerArrow.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			break;
		case 2:
			playerArrow.active = true;
			playerArrow.transform.localPosition = new Vector3(0f, -1.25f, -1f);
			playerArrow.transform.localEulerAngles = new Vector3(0f, 180f, 90f);
			playerArrow.transform.localScale = new Vector3(0.3f, -0.3f, 0.3f);
			break;
		case 4:
			playerArrow.active = true;
			playerArrow.transform.localPosition = new Vector3(-2.75f, 2.5f, -1f);
			playerArrow.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			// A negative x scale mirrors the arrow so it points left while sharing the right
			// arrow's rotation.
			playerArrow.transform.localScale = new Vector3(-0.3f, 0.3f, 0.3f);
			break;
		case 8:
			playerArrow.active = true;
			playerArrow.transform.localPosition = new Vector3(2.75f, 2.5f, -1f);
			playerArrow.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			playerArrow.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			break;
		case 5:
			playerArrow.active = true;
			playerArrow.transform.localPosition = new Vector3(-1.3f, 6f, -1f);
			playerArrow.transform.localEulerAngles = new Vector3(0f, 180f, 45f);
			playerArrow.transform.localScale = new Vector3(-0.3f, 0.3f, 0.3f);
			break;
		case 9:
			playerArrow.active = true;
			playerArrow.transform.localPosition = new Vector3(1.3f, 6f, -1f);
			playerArrow.transform.localEulerAngles = new Vector3(0f, 180f, -45f);
			playerArrow.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			break;
		case 6:
			playerArrow.active = true;
			playerArrow.transform.localPosition = new Vector3(-1.3f, 0f, -1f);
			playerArrow.transform.localEulerAngles = new Vector3(0f, 180f, -225f);
			playerArrow.transform.localScale = new Vector3(0.3f, -0.3f, 0.3f);
			break;
		case 10:
			playerArrow.active = true;
			playerArrow.transform.localPosition = new Vector3(1.3f, 0f, -1f);
			playerArrow.transform.localEulerAngles = new Vector3(0f, 180f, 45f);
			playerArrow.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			break;
		}
	}

	/// <summary>
	/// Records the speed of each listed clip that is currently playing into its own animSpeed slot,
	/// then sets that clip's speed to 0 so the pose holds. animSpeed must hold at least 28 entries,
	/// and UnpausePlayer depends on this same clip-to-index order.
	/// </summary>
	public virtual void PausePlayer()
	{
		playerPaused = true;
		// All slots are zeroed first. Otherwise a clip that is not playing now would keep a speed
		// from an earlier pause and have it restored on unpause.
		int i = 0;
		while (i < 28)
		{
			animSpeed[i] = 0f;
			i++;
		}
		if (animation.IsPlaying("idle"))
		{
			animSpeed[0] = animation["idle"].speed;
			animation["idle"].speed = 0f;
		}
		if (animation.IsPlaying("running"))
		{
			animSpeed[1] = animation["running"].speed;
			animation["running"].speed = 0f;
		}
		if (animation.IsPlaying("climbing"))
		{
			animSpeed[2] = animation["climbing"].speed;
			animation["climbing"].speed = 0f;
		}
		if (animation.IsPlaying("sliding"))
		{
			animSpeed[3] = animation["sliding"].speed;
			animation["sliding"].speed = 0f;
		}
		if (animation.IsPlaying("idleButtonPress"))
		{
			animSpeed[4] = animation["idleButtonPress"].speed;
			animation["idleButtonPress"].speed = 0f;
		}
		if (animation.IsPlaying("runningButtonPress"))
		{
			animSpeed[5] = animation["runningButtonPress"].speed;
			animation["runningButtonPress"].speed = 0f;
		}
		if (animation.IsPlaying("pushingCrateRight"))
		{
			animSpeed[6] = animation["pushingCrateRight"].speed;
			animation["pushingCrateRight"].speed = 0f;
		}
		if (animation.IsPlaying("pushingCrateRightIntro"))
		{
			animSpeed[7] = animation["pushingCrateRightIntro"].speed;
			animation["pushingCrateRightIntro"].speed = 0f;
		}
		if (animation.IsPlaying("draggingCrate"))
		{
			animSpeed[8] = animation["draggingCrate"].speed;
			animation["draggingCrate"].speed = 0f;
		}
		if (animation.IsPlaying("draggingCrateIntro"))
		{
			animSpeed[9] = animation["draggingCrateIntro"].speed;
			animation["draggingCrateIntro"].speed = 0f;
		}
		if (animation.IsPlaying("fallingBackward"))
		{
			animSpeed[10] = animation["fallingBackward"].speed;
			animation["fallingBackward"].speed = 0f;
		}
		if (animation.IsPlaying("enterLevel"))
		{
			animSpeed[11] = animation["enterLevel"].speed;
			animation["enterLevel"].speed = 0f;
		}
		if (animation.IsPlaying("runningWithCrate"))
		{
			animSpeed[12] = animation["runningWithCrate"].speed;
			animation["runningWithCrate"].speed = 0f;
		}
		if (animation.IsPlaying("idleWithCrate"))
		{
			animSpeed[13] = animation["idleWithCrate"].speed;
			animation["idleWithCrate"].speed = 0f;
		}
		if (animation.IsPlaying("droppingCrate"))
		{
			animSpeed[14] = animation["droppingCrate"].speed;
			animation["droppingCrate"].speed = 0f;
		}
		if (animation.IsPlaying("pickUpCrate"))
		{
			animSpeed[15] = animation["pickUpCrate"].speed;
			animation["pickUpCrate"].speed = 0f;
		}
		if (animation.IsPlaying("idleButtonPressWithCrate"))
		{
			animSpeed[16] = animation["idleButtonPressWithCrate"].speed;
			animation["idleButtonPressWithCrate"].speed = 0f;
		}
		if (animation.IsPlaying("placingCrateInHolder"))
		{
			animSpeed[17] = animation["placingCrateInHolder"].speed;
			animation["placingCrateInHolder"].speed = 0f;
		}
		if (animation.IsPlaying("playerSlammedAndKickedAway"))
		{
			animSpeed[18] = animation["playerSlammedAndKickedAway"].speed;
			animation["playerSlammedAndKickedAway"].speed = 0f;
		}
		if (animation.IsPlaying("playerSlammedAndKickedAway_freeFalling"))
		{
			animSpeed[19] = animation["playerSlammedAndKickedAway_freeFalling"].speed;
			animation["playerSlammedAndKickedAway_freeFalling"].speed = 0f;
		}
		if (animation.IsPlaying("upTube"))
		{
			animSpeed[20] = animation["upTube"].speed;
			animation["upTube"].speed = 0f;
		}
		if (animation.IsPlaying("upTubeWithCrate"))
		{
			animSpeed[21] = animation["upTubeWithCrate"].speed;
			animation["upTubeWithCrate"].speed = 0f;
		}
		if (animation.IsPlaying("downTube"))
		{
			animSpeed[22] = animation["downTube"].speed;
			animation["downTube"].speed = 0f;
		}
		if (animation.IsPlaying("downTubeWithCrate"))
		{
			animSpeed[23] = animation["downTubeWithCrate"].speed;
			animation["downTubeWithCrate"].speed = 0f;
		}
		if (animation.IsPlaying("playerCaughtOnLadderFromAbove"))
		{
			animSpeed[24] = animation["playerCaughtOnLadderFromAbove"].speed;
			animation["playerCaughtOnLadderFromAbove"].speed = 0f;
		}
		if (animation.IsPlaying("playerCaughtOnLadderFromBelow"))
		{
			animSpeed[25] = animation["playerCaughtOnLadderFromBelow"].speed;
			animation["playerCaughtOnLadderFromBelow"].speed = 0f;
		}
		if (animation.IsPlaying("playerCaughtOnLadderFreefall"))
		{
			animSpeed[26] = animation["playerCaughtOnLadderFreefall"].speed;
			animation["playerCaughtOnLadderFreefall"].speed = 0f;
		}
		if (animation.IsPlaying("playerCaughtStandingFromAbove"))
		{
			animSpeed[27] = animation["playerCaughtStandingFromAbove"].speed;
			animation["playerCaughtStandingFromAbove"].speed = 0f;
		}
	}

	/// <summary>
	/// Restores only the slots that PausePlayer filled with a non-zero speed. A clip that was
	/// paused while already at speed 0 stays at 0, and clips that were not playing are left alone.
	/// </summary>
	public virtual void UnpausePlayer()
	{
		playerPaused = false;
		if (animSpeed[0] != 0f)
		{
			animation["idle"].speed = animSpeed[0];
		}
		if (animSpeed[1] != 0f)
		{
			animation["running"].speed = animSpeed[1];
		}
		if (animSpeed[2] != 0f)
		{
			animation["climbing"].speed = animSpeed[2];
		}
		if (animSpeed[3] != 0f)
		{
			animation["sliding"].speed = animSpeed[3];
		}
		if (animSpeed[4] != 0f)
		{
			animation["idleButtonPress"].speed = animSpeed[4];
		}
		if (animSpeed[5] != 0f)
		{
			animation["runningButtonPress"].speed = animSpeed[5];
		}
		if (animSpeed[6] != 0f)
		{
			animation["pushingCrateRight"].speed = animSpeed[6];
		}
		if (animSpeed[7] != 0f)
		{
			animation["pushingCrateRightIntro"].speed = animSpeed[7];
		}
		if (animSpeed[8] != 0f)
		{
			animation["draggingCrate"].speed = animSpeed[8];
		}
		if (animSpeed[9] != 0f)
		{
			animation["draggingCrateIntro"].speed = animSpeed[9];
		}
		if (animSpeed[10] != 0f)
		{
			animation["fallingBackward"].speed = animSpeed[10];
		}
		if (animSpeed[11] != 0f)
		{
			animation["enterLevel"].speed = animSpeed[11];
		}
		if (animSpeed[12] != 0f)
		{
			animation["runningWithCrate"].speed = animSpeed[12];
		}
		if (animSpeed[13] != 0f)
		{
			animation["idleWithCrate"].speed = animSpeed[13];
		}
		if (animSpeed[14] != 0f)
		{
			animation["droppingCrate"].speed = animSpeed[14];
		}
		if (animSpeed[15] != 0f)
		{
			animation["pickUpCrate"].speed = animSpeed[15];
		}
		if (animSpeed[16] != 0f)
		{
			animation["idleButtonPressWithCrate"].speed = animSpeed[16];
		}
		if (animSpeed[17] != 0f)
		{
			animation["placingCrateInHolder"].speed = animSpeed[17];
		}
		if (animSpeed[18] != 0f)
		{
			animation["playerSlammedAndKickedAway"].speed = animSpeed[18];
		}
		if (animSpeed[19] != 0f)
		{
			animation["playerSlammedAndKickedAway_freeFalling"].speed = animSpeed[19];
		}
		if (animSpeed[20] != 0f)
		{
			animation["upTube"].speed = animSpeed[20];
		}
		if (animSpeed[21] != 0f)
		{
			animation["upTubeWithCrate"].speed = animSpeed[21];
		}
		if (animSpeed[22] != 0f)
		{
			animation["downTube"].speed = animSpeed[22];
		}
		if (animSpeed[23] != 0f)
		{
			animation["downTubeWithCrate"].speed = animSpeed[23];
		}
		if (animSpeed[24] != 0f)
		{
			animation["playerCaughtOnLadderFromAbove"].speed = animSpeed[24];
		}
		if (animSpeed[25] != 0f)
		{
			animation["playerCaughtOnLadderFromBelow"].speed = animSpeed[25];
		}
		if (animSpeed[26] != 0f)
		{
			animation["playerCaughtOnLadderFreefall"].speed = animSpeed[26];
		}
		if (animSpeed[27] != 0f)
		{
			animation["playerCaughtStandingFromAbove"].speed = animSpeed[27];
		}
	}

	/// <summary>
	/// Run-length encodes playbackRecording, where each integer must end in a comma. Runs longer
	/// than one become "-count,value," and single values are copied as "value,". For example,
	/// "5,5,5,2," traces as: 5 starts a run, two more 5s raise runLength to 3, then 2 flushes
	/// "-3,5," and, being last, adds "2,". The result is "-3,5,2,". Text after the final comma is
	/// never parsed, and an empty recording gives an empty string.
	/// </summary>
	public virtual void CompressSolution()
	{
		int entryStart = 0;
		// -1 marks that no value has been read yet, so the first entry is held rather than
		// written.
		int previousValue = -1;
		int runLength = 1;
		int value = 0;
		compressedGameplaySolution = string.Empty;
		int i = entryStart;
		while (i < playbackRecording.Length)
		{
			if (playbackRecording.Substring(i, 1) == ",")
			{
				// int.Parse throws if the text between commas is not an integer, which includes an
				// empty entry from two commas in a row.
				value = int.Parse(playbackRecording.Substring(entryStart, i - entryStart));
				if (previousValue == value)
				{
					runLength++;
					// A run still open at the last comma is flushed here, because no later
					// different value will arrive to close it. For example, "7,7," gives "-2,7,".
					if (i == playbackRecording.Length - 1)
					{
						compressedGameplaySolution = compressedGameplaySolution + "-" + runLength + "," + previousValue + ",";
					}
				}
				else
				{
					if (runLength == 1)
					{
						if (previousValue != -1)
						{
							compressedGameplaySolution = compressedGameplaySolution + previousValue + ",";
						}
						previousValue = value;
					}
					else
					{
						compressedGameplaySolution = compressedGameplaySolution + "-" + runLength + "," + previousValue + ",";
						runLength = 1;
						previousValue = value;
					}
					// The value that just started a new run is written directly when it is also
					// the last entry.
					if (i == playbackRecording.Length - 1 && previousValue != -1)
					{
						compressedGameplaySolution = compressedGameplaySolution + previousValue + ",";
					}
				}
				entryStart = i + 1;
			}
			i = i + 1;
		}
		MonoBehaviour.print("Compressed solution:" + compressedGameplaySolution);
		// The encoded string is stored under the "solution" key, replacing any earlier value.
		PlayerPrefs.SetString("solution", compressedGameplaySolution);
	}

	public virtual void RemoveCrateAvailable(GameObject crateObject)
	{
		// The reference is cleared only when it points at this exact object, so releasing a
		// different crate leaves the current one in place.
		if (crateObject == crateAvailable)
		{
			crateAvailable = null;
		}
	}

	/// <summary>
	/// Clears every playback input flag as well as the playing state, so no up, down, left, right
	/// or button press stays held after playback ends. The playback message is hidden and the
	/// joystick is turned off.
	/// </summary>
	public virtual void StopPlayingSolution()
	{
		gc.playbackMessage.active = false;
		upPB = false;
		downPB = false;
		leftPB = false;
		rightPB = false;
		buttonPB = false;
		gc.joystickActive = false;
		playingSolution = false;
	}

	public virtual void PlayExplosionSound(float theVolume)
	{
		// PlayOneShot uses theVolume as a scale on the AudioSource's own volume, and repeated
		// calls can overlap.
		audio.PlayOneShot(explosionSound, theVolume);
	}

	public virtual void Main()
	{
	}

	[Serializable]
	internal sealed partial class CommandGenerator : GenericGenerator<object>
	{
		/// <summary>
		/// The command value is passed to MovingPlayerTo when enumeration starts.
		/// </summary>
		internal int command;

		internal playerController self_;

		public CommandGenerator(int command, playerController self_)
		{
			this.command = command;
			this.self_ = self_;
		}

		/// <summary>
		/// Each call returns a new enumerator, so enumerating the generator again starts a fresh
		/// MovingPlayerTo run with the same command.
		/// </summary>
		public override IEnumerator<object> GetEnumerator()
		{
			return new CommandEnumerator(command, self_);
		}

		[Serializable]
		internal sealed partial class CommandEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal bool boolLocal1;

			internal bool boolLocal2;

			internal bool boolLocal3;

			internal bool boolLocal4;

			internal bool boolLocal5;

			internal int intLocal1;

			internal float floatLocal1;

			internal Vector3 vectorLocal1;

			internal int intLocal2;

			internal Vector3 vectorLocal2;

			internal float floatLocal2;

			internal Vector3 vectorLocal3;

			internal float floatLocal3;

			internal Vector3 vectorLocal4;

			internal int command;

			internal playerController self_;

			internal IEnumerator body;

			public CommandEnumerator(int command, playerController self_)
			{
				this.command = command;
				this.self_ = self_;
			}

			/// <summary>
			/// Runs the MovingPlayerTo(command) coroutine that this enumerator is the shell of.
			/// </summary>
			public override bool MoveNext()
			{
				// The inner coroutine is created lazily on the first step, so constructing the
				// enumerator does not start any movement.
				if (body == null)
				{
					body = self_.MovingPlayerTo(command);
				}
				// The && short-circuit ends iteration as soon as the inner coroutine finishes.
				// Otherwise each of its yielded values is passed out unchanged through Yield.
				return body.MoveNext() && Yield(1, body.Current);
			}
		}
	}
}
