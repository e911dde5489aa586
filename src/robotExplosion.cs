/*
 * Pauses and resumes four particle systems so an explosion effect follows the pause flag on gc,
 * checked once per physics step.
 */
using UnityEngine;

public class robotExplosion : MonoBehaviour {
	public gc gc;
	public bool explosionPaused;
	public ParticleSystem element1;
	public ParticleSystem element2;
	public ParticleSystem element3;
	public ParticleSystem element4;
	
	public robotExplosion()
	{
	}
	
	public void Start () {
		explosionPaused = false;
	}
	
	public void FixedUpdate () {
		// Update the game pause state
		if (gc.gameplayPaused) {
			// explosionPaused remembers the last state applied, so Pause or Play is sent once per
			// change rather than every step; passing true also reaches each system's children.
			if (!explosionPaused) {
				explosionPaused = true;
				element1.Pause(true);
				element2.Pause(true);
				element3.Pause(true);
				element4.Pause(true);
			}
		} else {
			if (explosionPaused) {
				explosionPaused = false;
				element1.Play(true);
				element2.Play(true);
				element3.Play(true);
				element4.Play(true);
			}
		}
	}
}
