/*
 * Freezes the computerHit and computerShaking clips while gc.gameplayPaused is set and restores
 * their speeds afterwards, checked each physics step.
 */
using UnityEngine;
[System.Serializable]
public class computerAnimation : MonoBehaviour {
	public gc gc;
	public bool computerPaused;
	public float hitSpeed;
	public float shakingSpeed;
	
	public void Start () {
		computerPaused = false;
	}
	
	public void FixedUpdate () {
		if (gc.gameplayPaused)
		{
			if (!computerPaused)
				PauseComputer();
		}
		else if (computerPaused)
		{
			UnpauseComputer();
		}
	}
	
	public void PlayHitAnimation()
	{
		// Rewind then Play restarts the default clip from the start.
		animation.Rewind();
		animation.Play();
	}
	
	public void PlayShakeAnim()
	{
		animation.Play("computerShaking");
	}
	
	public void PauseComputer()
	{
		computerPaused = true;
		// Only non-zero speeds are saved, so a clip already at 0 keeps its earlier saved speed.
		if (animation["computerHit"].speed != 0)
		{
			hitSpeed = animation["computerHit"].speed;
			animation["computerHit"].speed = 0;
		}
		if (animation["computerShaking"].speed != 0)
		{
			shakingSpeed = animation["computerShaking"].speed;
			animation["computerShaking"].speed = 0;
		}
	}
	
	public void UnpauseComputer()
	{
		computerPaused = false;
		// A saved speed of 0 means nothing was saved, so that clip is left alone.
		if (hitSpeed != 0)
			animation["computerHit"].speed = hitSpeed;
		if (shakingSpeed != 0)
			animation["computerShaking"].speed = shakingSpeed;
	}
}
