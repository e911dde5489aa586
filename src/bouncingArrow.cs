/*
 * Bobs an arrow back and forth along one local axis. Setup picks the axis and facing and has to
 * run after the arrow is placed.
 */
using System;
using UnityEngine;

[Serializable]
public class bouncingArrow : MonoBehaviour {
	public float startingX;
	public float startingY;
	public int direction;
	public gc gameControl;
	
	public void Start () {
	}
	
	public void FixedUpdate () {
		if (!gc.gameplayPaused) {
			// Moves one unit either side of the position Setup recorded, about 1.6 cycles a
			// second, and holds still while gc.gameplayPaused is true.
			if (direction == 1) transform.localPosition = new Vector3(transform.localPosition.x, startingY + Mathf.Sin (Time.time * 10), transform.localPosition.z);
			else if (direction == 2) transform.localPosition = new Vector3(startingX + Mathf.Sin (Time.time * 10), transform.localPosition.y, transform.localPosition.z);
		}
	}
	
	public void Setup (int dir) {
		// The sign of dir sets the X rotation, which picks the way the arrow points. Magnitude 1
		// bobs it vertically and 2 horizontally; other values leave direction unchanged.
		switch (dir) {
			case -1:
				direction = 1;
				transform.eulerAngles = new Vector3(180, transform.eulerAngles.y, transform.eulerAngles.z);
				break;
			case 1:
				direction = 1;
				break;
			case -2:
				direction = 2;
				transform.eulerAngles = new Vector3(-90, transform.eulerAngles.y, transform.eulerAngles.z);
				break;
			case 2:
				direction = 2;
				transform.eulerAngles = new Vector3(90, transform.eulerAngles.y, transform.eulerAngles.z);
				break;
		}
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, 180, transform.eulerAngles.z);
		startingX = transform.localPosition.x;
		startingY = transform.localPosition.y;
	}
}
