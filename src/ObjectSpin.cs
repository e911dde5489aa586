/*
 * Resets the local rotation at start, then turns the object each frame by the per-second degrees
 * given for each axis, scaled by frame time.
 */
using UnityEngine;

[System.Serializable]
public class ObjectSpin : MonoBehaviour
{
	public float DegreesX;
	public float DegreesY;
	public float DegreesZ;
	
	// Start is called before the frame update
	void Start()
	{
		transform.localRotation = Quaternion.identity;
	}
	
	// Update is called once per frame
	void Update()
	{
		transform.Rotate(	DegreesX * Time.deltaTime,
						 	DegreesY * Time.deltaTime,
						 	DegreesZ * Time.deltaTime);
	}
}
