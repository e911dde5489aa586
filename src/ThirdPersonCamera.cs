/*
 * Orbits the camera around a target, using the horizontal and vertical input axes for yaw and
 * pitch and the scroll wheel for distance. Start seeds yaw and pitch from the camera's current
 * angles and starts at minDistance. LateUpdate rebuilds the rotation and position from these each
 * frame, and target must be assigned before it first runs.
 */
using UnityEngine;

[System.Serializable]
public class ThirdPersonCamera : MonoBehaviour
{
	public Transform target;
		
	// the height we want the camera to be above the target
	public float targetHeight = 12.0f;
		
	// distance from the target
	public float distance = 5.0f;
	public float maxDistance = 20;
	public float minDistance = 2.5f;
		
	public float yawSpeed = 250;
	public float pitchSpeed = 120;
		
	public float pitchMinLimit = -20;
	public float pitchMaxLimit = 80;
	
	public float zoomRate = 20;
		
	private float yaw = 0.0f;
	private float pitch = 0.0f;
		
	//cache the transforms of the camera and target
	private Transform _transform;

	private Quaternion rotation;

	
	private Vector3 position;
	
	// Use this for initialization
	void Start ()
	{
		Application.targetFrameRate = 200;
		Vector3 angles = transform.eulerAngles;
		yaw = angles.y;
		pitch = angles.x;		
		_transform = transform;		
		distance = minDistance;
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		yaw += Input.GetAxis("Horizontal") * yawSpeed * Time.deltaTime;
		pitch -= Input.GetAxis("Vertical") * pitchSpeed * Time.deltaTime;
		pitch = ClampAngle(pitch, pitchMinLimit, pitchMaxLimit);
		
		// Zoom is scaled by the current distance. At distance 10, zoomRate 20 and a scroll of 0.1
		// over a 0.02 s frame, distance drops by 0.4.
		distance -= Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * zoomRate * Mathf.Abs(distance);
		distance = Mathf.Clamp(distance, minDistance, maxDistance);
		
		rotation = Quaternion.Euler(pitch, yaw, 0);
		// Places the camera distance units behind the target along its view direction and
		// targetHeight units above it.
		position = target.position - (rotation * Vector3.forward * distance + new Vector3(0, -targetHeight, 0));
		
		_transform.rotation = rotation;
		_transform.position = position;
	}
		
	static public float ClampAngle(float angle, float min, float max)
	{
		// Wraps only once by 360 before clamping, so -370 becomes -10 and is then clamped to the
		// limits.
		if(angle < -360)angle += 360;
		if(angle > 360)angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
	   
}
