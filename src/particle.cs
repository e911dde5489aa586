/*
 * Sets a scale once at start, then spins the object about z at 100 degrees per second unless
 * paused.
 */
using UnityEngine;

[System.Serializable]
public class particle : MonoBehaviour 
{	
	public float 	adjust;
	
	public bool 	flarePaused;
	
	public void  Start() 
	{ 
		flarePaused= false;
		
		Vector3 scale= transform.localScale;
		// Evaluated only in Start, so the sine term just varies the starting size: adjust plus
		// 1.25, give or take 0.06.
		scale.x= adjust + 1.25f + .06f * Mathf.Sin(5 * Time.time);
		scale.y= adjust + 1.25f + .06f * Mathf.Sin(5 * Time.time); 
		transform.localScale= scale;
	}

	public void  FixedUpdate() 
	{
		if (!flarePaused) 
		{	
			Vector3 angles= transform.eulerAngles;
			angles.z= 100 * Time.time;
			transform.eulerAngles= angles;
		}
	}
	
	public void PauseFlare() { flarePaused= true; }
	public void UnpauseFlare() { flarePaused= false; }
}
