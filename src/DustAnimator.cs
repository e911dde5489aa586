/*
 * Sets this object's main texture offset each frame to elapsed time times xSpeed and ySpeed,
 * giving a steady scroll.
 */
using UnityEngine;

[System.Serializable]
public class DustAnimator : MonoBehaviour
{
	public float xSpeed;
	public float ySpeed;
	
	
	// Update is called once per frame
	void Update ()
	{
		float _offsetX = Time.time * xSpeed;
		float _offsetY = Time.time * ySpeed;
		
		renderer.material.mainTextureOffset = new Vector2(_offsetX, _offsetY);
	}
	
}
