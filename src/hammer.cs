/*
 * Drives a hammer that pops into view, swings once, then shrinks away and destroys itself.
 * ShowHammer tweens it in, and the rotation tween's completion calls HammerReady to enable the
 * collider. SwingHammer plays the head animation, disables the collider and starts two value
 * tweens: the short one ends in PlaySound, the longer one in RemoveHammer, which tweens the object
 * out and ends in KillSelf. FixedUpdate freezes the head animation while gc.gameplayPaused is set.
 */
using UnityEngine;

[System.Serializable]
public class hammer : MonoBehaviour {
	
public GameObject hammerHead;
public GameObject hammerBase;
public gc gc;

/// <summary>
/// Marks that the current pause has been handled, so the speed is saved only on the first paused
/// frame and restored only on the first unpaused one.
/// </summary>
public bool hammerPaused;
public float hammerSpeed;

	// Use this for initialization
	public virtual void Start () {
		hammerPaused = false;
		hammerSpeed = 0;
	}
	
	public virtual void FixedUpdate () {
		if (gc.gameplayPaused) {
			if (!hammerPaused) {
				hammerPaused = true;
				// Saving only a nonzero speed keeps an already stopped animation from overwriting
				// hammerSpeed with 0, and the restore skips a zero speed.
				if (hammerHead.animation["Take 1"].speed != 0) {
					hammerSpeed = hammerHead.animation["Take 1"].speed;
					hammerHead.animation["Take 1"].speed = 0;
				}
			}
		} else {
			if (hammerPaused) {
				hammerPaused = false;
				if (hammerSpeed != 0) {
				hammerHead.animation["Take 1"].speed = hammerSpeed;
				}
			}
		}
		
	}
	
	public virtual void ShowHammer () {
		hammerHead.active = true;
		hammerBase.active = true;
		iTween.RotateTo(gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 0), "time", 0.5f, "islocal", true, "easetype", "easeoutback", "oncomplete", "HammerReady", "delay", 0.25f));
		iTween.ScaleTo(gameObject, iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 0.3f, "easetype", "easeoutback", "delay", 0.25f));
	}
	
	public virtual void HideHammer () {
		hammerHead.active = false;
		hammerBase.active = false;
		// The collider stays off until HammerReady runs again after the next show tween.
		collider.enabled = false;
	}
	
	public virtual void HammerReady () {
		collider.enabled = true;
	}
	
	public virtual void SwingHammer() {
		hammerHead.animation.Play();
		collider.enabled = false;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to",1, "time", 0.75f, "onupdate", "HammerUpdate", "oncomplete", "RemoveHammer"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to",1, "time", 0.1f, "onupdate", "HammerUpdate", "oncomplete", "PlaySound"));
	}
	
	public virtual void HammerUpdate(float theVal) {
	}
	
	public virtual void PlaySound() {
		// Each swing varies the pitch by up to 5% either way, e.g. 0.97 plays slightly lower.
		audio.pitch = Random.Range(0.95f, 1.05f);
		audio.Play();
	}
	
	public virtual void RemoveHammer() {
		iTween.RotateTo(gameObject, iTween.Hash ("rotation", new Vector3 (90, 0, 0), "time", 0.4f, "islocal", true, "easetype", "easeinback"));
		iTween.ScaleTo(gameObject, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", 0.45f, "easetype", "easeinback", "oncomplete", "KillSelf"));
	}
	
	public virtual void TEST(float theVal) {
		print("crusing " + theVal);
	}
	
	public virtual void KillSelf() {
		iTween.Stop(gameObject);
		Destroy(gameObject);
	}
	
	public virtual void Main () {
	}
}
