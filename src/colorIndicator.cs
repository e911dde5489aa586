/*
 * Tints this renderer by a group index from 0 to 8 and, on request, pulses that tint until told to
 * stop. UpdateColor sets the group and base colour; FlashColorStart and FlashColorStop act only
 * when their group matches and share the continueFlashing flag with the FlashingColor coroutine,
 * which restores the base colour when the flag drops. KillSelf removes the object when a given
 * position falls in the same grid cell.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class colorIndicator : MonoBehaviour {
	public gc gc;
	private int myGroup;
	
	private bool continueFlashing;
	
	public void Awake()
	{
		continueFlashing = false;
	}
	
	public void FixedUpdate () {
	
	}
	
	public void UpdateColor(int group)
	{
		// Groups outside 0 to 8 are stored but leave the colour unchanged.
		myGroup = group;
		
		switch (group) 
		{
		case 0:
			renderer.material.color = new Color(0.5f,0,0);
			break;
		case 1:
			renderer.material.color = new Color(0,0.5f,0);
			break;
		case 2:
			renderer.material.color = new Color(0,0,0.5f);
			break;
		case 3:
			renderer.material.color = new Color(0.86f,0.89f,0.000f);
			break;
		case 4:
			renderer.material.color = new Color(0.64f,0,0.84f);
			break;
		case 5:
			renderer.material.color = new Color(0.000f,0.8f,0.84f);
			break;
		case 6:
			renderer.material.color = new Color(0.82f,0.82f,0.82f);
			break;
		case 7:
			renderer.material.color = new Color(0.39f,0.39f,0.39f);
			break;
		case 8:
			renderer.material.color = new Color(0.5f,0.32f,0.000f);
			break;
		}
	}
	
	public void FlashColorStart(int group)
	{
		if (group == myGroup) {
			// Each matching call starts another coroutine; one stop call ends all of them, since
			// they read the same flag.
			continueFlashing = true;
			StartCoroutine(FlashingColor());
		}
	}
	
	public void FlashColorStop(int group)
	{
		if (group == myGroup)
			continueFlashing = false;
	}
	
	public IEnumerator FlashingColor () {		
		// Without a renderer the coroutine ends at once and no colour is touched.
		if (!renderer)
			yield break;

		float colorAdjust;

		while(continueFlashing)
		{
			if (!gc.gameplayPaused)
			{
				// Brightness swings between 0.5 and 1 of the base colour, e.g. group 0 red ranges
				// from 0.25 to 0.5; while paused the colour holds but the loop keeps yielding.
				colorAdjust = 0.75f + Mathf.Sin(Time.time * 20) * 0.25f;
		
				switch (myGroup) 
				{
				case 0:
					renderer.material.color = new Color(colorAdjust * 0.5f,0,0);
					break;
				case 1:
					renderer.material.color = new Color(0,colorAdjust * 0.5f,0);
					break;
				case 2:
					renderer.material.color = new Color(0,0,colorAdjust * 0.5f);
					break;
				case 3:
					renderer.material.color = new Color(colorAdjust * 0.86f,colorAdjust * 0.89f,0.000f);
					break;
				case 4:
					renderer.material.color = new Color(colorAdjust * 0.64f,0,colorAdjust * 0.84f);
					break;
				case 5:
					renderer.material.color = new Color(0.000f,colorAdjust * 0.8f,colorAdjust * 0.84f);
					break;
				case 6:
					renderer.material.color = new Color(colorAdjust * 0.82f,colorAdjust * 0.82f,colorAdjust * 0.82f);
					break;
				case 7:
					renderer.material.color = new Color(colorAdjust * 0.39f,colorAdjust * 0.39f,colorAdjust * 0.39f);
					break;
				// Group 8 flashes on a brighter orange than its UpdateColor value.
				case 8:
					renderer.material.color = new Color(colorAdjust * 1,colorAdjust * 0.6f,0.000f);
					break;
				}
			}

			yield return null;
		}
		
		// Back to the base colour once flashing stops.
		switch (myGroup) 
		{
		case 0:
			renderer.material.color = new Color(0.5f,0,0);
			break;
		case 1:
			renderer.material.color = new Color(0,0.5f,0);
			break;
		case 2:
			renderer.material.color = new Color(0,0,0.5f);
			break;
		case 3:
			renderer.material.color = new Color(0.86f,0.89f,0.000f);
			break;
		case 4:
			renderer.material.color = new Color(0.64f,0,0.84f);
			break;
		case 5:
			renderer.material.color = new Color(0.000f,0.8f,0.84f);
			break;
		case 6:
			renderer.material.color = new Color(0.82f,0.82f,0.82f);
			break;
		case 7:
			renderer.material.color = new Color(0.39f,0.39f,0.39f);
			break;
		case 8:
			renderer.material.color = new Color(0.5f,0.32f,0.000f);
			break;
		}
	}
	
	public void KillSelf (Vector3 position)
	{
		// Same cell means equal rounded x/4 and y/7, e.g. x values 8.9 and 7.2 both round to 2.
		if (Mathf.Round(transform.position.x / 4) == Mathf.Round(position.x / 4))
			if (Mathf.Round(transform.position.y / 7) == Mathf.Round(position.y / 7))
				Destroy (gameObject);
	}
}
