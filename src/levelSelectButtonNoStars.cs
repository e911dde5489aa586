/*
 * Fades a button's background in and out with a coroutine until StopFlashing clears the flag.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class levelSelectButtonNoStars : MonoBehaviour {
	public GameObject backgroundObject;
	public bool flashBackground = false;
	
	public void Start () {
		if (flashBackground) StartCoroutine(StartFlashing());
	}
	
	public void Update () {
	}
	
	public virtual IEnumerator StartFlashing () {
		
		flashBackground = true;
		
		float newColor = 0;
		while(flashBackground) {
			// The alpha is sin(time × 10) + 0.5, so it swings between -0.5 and 1.5 about every
			// 0.63 seconds.
			newColor = Mathf.Sin(Time.time * 10) + 0.5F;
			backgroundObject.renderer.material.color = new Color(1,1,1,newColor);
			yield return null;
		}
		backgroundObject.renderer.material.color = new Color(1,1,1,0);
	}
	
	public virtual void StopFlashing () {
		flashBackground = false;
	}
}
