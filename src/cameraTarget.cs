/*
 * Places this object 4 units above the player plus an offset that, each physics step while
 * tracking, is pushed along the direction set by UpdateTarget (0 neutral, 1 up, 2 down, 3 left, 4
 * right, per the case comments) and decays toward zero on the other axis. Start finds the object
 * named player and broadcasts ConnectToTarget to it; StopTracking freezes the position.
 */
using UnityEngine;
[System.Serializable]
public class cameraTarget : MonoBehaviour {
	public GameObject player;
	public int targetDirection;
	public Vector3 targetOffset;
	public bool tracking;
	
	// Use this for initialization
	public void Start () {
		tracking = true;
		player = GameObject.Find ("player");
		player.BroadcastMessage ("ConnectToTarget");
	}
	
	public void FixedUpdate () {
		if (tracking) {
			// Direction values other than 0 to 4 leave the offset unchanged.
			switch (targetDirection) {
			case 0: //neutral
				// Decay moves toward zero by 3.75% of the value per step, e.g. x 4 becomes 3.85; x
				// stays within ±4 and y within ±3.
				if (targetOffset.x > 0)
					targetOffset.x = Mathf.Clamp(targetOffset.x - 0.15f * (Mathf.Abs(targetOffset.x) / 4),-4,4);
				else if (targetOffset.x < 0)
					targetOffset.x = Mathf.Clamp(targetOffset.x + 0.15f * (Mathf.Abs(targetOffset.x) / 4),-4,4);
				
				if (targetOffset.y > 0)
					targetOffset.y = Mathf.Clamp(targetOffset.y - 0.15f * (Mathf.Abs(targetOffset.y) / 3),-3,3);
				else if (targetOffset.y < 0)
					targetOffset.y = Mathf.Clamp(targetOffset.y + 0.15f * (Mathf.Abs(targetOffset.y) / 3),-3,3);
				
				break;
			case 1: //up
				if (targetOffset.x > 0)
					targetOffset.x = Mathf.Clamp(targetOffset.x - 0.15f * (Mathf.Abs(targetOffset.x) / 4),-4,4);
				else if (targetOffset.x < 0)
					targetOffset.x = Mathf.Clamp(targetOffset.x + 0.15f * (Mathf.Abs(targetOffset.x) / 4),-4,4);
				
				// The push first cancels an opposite offset by 0.4 per step, then rises by
				// 0.2*(1-|y|/3), which shrinks near the limit: y 0 gains 0.2, y 1.5 gains 0.1.
				if (targetOffset.y < 0)
					targetOffset.y += 0.4f;
				else
					targetOffset.y = Mathf.Clamp(targetOffset.y + 0.2f * (1 - Mathf.Abs(targetOffset.y) / 3),-3,3);
					
				break;
			case 2: //down
				if (targetOffset.x > 0)
					targetOffset.x = Mathf.Clamp(targetOffset.x - 0.15f * (Mathf.Abs(targetOffset.x) / 4),-4,4);
				else if (targetOffset.x < 0)
					targetOffset.x = Mathf.Clamp(targetOffset.x + 0.15f * (Mathf.Abs(targetOffset.x) / 4),-4,4);
				
				if (targetOffset.y > 0)
					targetOffset.y -= 0.4f;
				else
					targetOffset.y = Mathf.Clamp(targetOffset.y - 0.2f * (1 - Mathf.Abs(targetOffset.y) / 3),-3,3);
				
				break;
			case 3: //left
				if (targetOffset.y > 0)
					targetOffset.y = Mathf.Clamp(targetOffset.y - 0.15f * (Mathf.Abs(targetOffset.y) / 3),-3,3);
				else if (targetOffset.y < 0)
					targetOffset.y = Mathf.Clamp(targetOffset.y + 0.15f * (Mathf.Abs(targetOffset.y) / 3),-3,3);
				
				if (targetOffset.x > 0)
					targetOffset.x -= 0.4f;
				else
					targetOffset.x = Mathf.Clamp(targetOffset.x - 0.2f * (1 - Mathf.Abs(targetOffset.x) / 4),-4,4);
				
				break;
			case 4: //right
				if (targetOffset.y > 0)
					targetOffset.y = Mathf.Clamp(targetOffset.y - 0.15f * (Mathf.Abs(targetOffset.y) / 3),-3,3);
				else if (targetOffset.y < 0)
					targetOffset.y = Mathf.Clamp(targetOffset.y + 0.15f * (Mathf.Abs(targetOffset.y) / 3),-3,3);
					
				if (targetOffset.x < 0)
					targetOffset.x += 0.4f;
				else
					targetOffset.x = Mathf.Clamp(targetOffset.x + 0.2f * (1 - Mathf.Abs(targetOffset.x) / 4),-4,4);
				
				break;
			}
			
			// The offset is applied on top of the player's current position, then lifted 4 in y.
			gameObject.transform.position = player.transform.position + targetOffset;
			Vector3 targetPosition = gameObject.transform.position;
			targetPosition.y += 4;
			gameObject.transform.position = targetPosition;
		}
	}
	
	public void UpdateTarget (int newDirection)
	{
		targetDirection = newDirection;
	}
	
	public void StopTracking ()
	{
		tracking = false;
	}
}
