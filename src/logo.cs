/*
 * Moves the logo around the screen and turns it back near the edges. Each physics step projects
 * the logo into screen space. Within 90 pixels of the left or right edge, or 70 pixels of the top
 * or bottom edge, that axis gets a new random step of 0.01 to 0.03 world units pointing back
 * inward.
 */
using UnityEngine;

public class logo : MonoBehaviour {
	
	private float xDir;
	private float yDir;
	private Camera mainCamera;
	private Vector3 logoPosition;

	public float initialDirection;
	
	// Use this for initialization
	void Start () {
		mainCamera = Camera.main;
		// Starting steps scale with initialDirection. For example, 1 gives 0.01 to 0.03 per step
		// and -2 gives -0.02 to -0.06.
		xDir = Random.Range(initialDirection * .01f, initialDirection * .03f);
		yDir = Random.Range(initialDirection * .01f, initialDirection * .03f);
	}
	
	void FixedUpdate () {
		logoPosition = mainCamera.WorldToScreenPoint(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -mainCamera.transform.position.z));
		
		if(logoPosition.x <= 90)
			xDir = Random.Range(0.01f, 0.03f);
		if(logoPosition.x >= Screen.width - 90)
			xDir = Random.Range(-0.01f, -0.03f);
		
		if(logoPosition.y <= 70)
			yDir = Random.Range(0.01f, 0.03f);
		if(logoPosition.y >= Screen.height - 70)
			yDir = Random.Range(-0.01f, -0.03f);
		
		transform.position = new Vector3(transform.position.x + xDir, transform.position.y, transform.position.z);
		
		transform.position = new Vector3(transform.position.x, transform.position.y + yDir, transform.position.z);
	}
}
