/*
 * Scrolls the ghost crate's texture vertically each physics step at a speed whose sign comes from
 * direction, but not while gameplay is paused.
 */
using UnityEngine;

[System.Serializable]
public class crateTube : MonoBehaviour
{
	public GameObject ghostCrate;
	public int direction;
	
	public gc gc;

	
	public void Start () 
	{
		// Start negates the serialized direction once, so a value of 1 becomes -1.
		ReverseDirection();
	}
	
	public void FixedUpdate () 
	{
		if(!gc.gameplayPaused){
			ghostCrate.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.462f, direction * Time.time * 1.5f % 10));
		}
	}

	public void ReverseDirection(){
		direction = -direction;
	}

	public void SetDirection(int newDirection){
		direction = newDirection;

	}

	public void AddGhostCrate(GameObject newGhostCrate){
		ghostCrate = newGhostCrate;
		ghostCrate.transform.position = transform.position;
	}
}
