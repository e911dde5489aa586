/*
 * Starts one of three clamp clips at twice normal speed, chosen by clampPosition 1, 0 or -1; any
 * other value plays nothing.
 */
using UnityEngine;

public class crateClamps : MonoBehaviour {

	public int clampPosition;
	public int clampAnim;

	public void Start () {

		switch (clampPosition) {
		case 1: GetComponent<Animation>().Play("clampTop");
				// clampAnim sets the start time in seconds, so 2 begins the clip two seconds in.
				GetComponent<Animation>()["clampTop"].time = 1 * clampAnim;
				GetComponent<Animation>()["clampTop"].speed = 2;
				break;
		case 0: GetComponent<Animation>().Play("clampMiddle");
				GetComponent<Animation>()["clampMiddle"].time = 1 * clampAnim;
				GetComponent<Animation>()["clampMiddle"].speed = 2;
				break;
		case -1: GetComponent<Animation>().Play("clampBottom");
				GetComponent<Animation>()["clampBottom"].time = 1 * clampAnim;
				GetComponent<Animation>()["clampBottom"].speed = 2;
				break;
		}

	}
	public void Update () {

	}
}
