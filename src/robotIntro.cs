/*
 * Plays the march clip once per call at a pitch picked at random between 0.95 and 1.05.
 */
using UnityEngine;

public class robotIntro : MonoBehaviour {
	public AudioClip marchSound;
	public AudioClip collapseSound;
	
	public robotIntro()
	{
	}
	
	public void PlayMarchSound() {
		audio.pitch = Random.Range(0.95f, 1.05f);
		audio.PlayOneShot(marchSound);
	}
}
