/*
 * Once per second, moves the buttons texture to a random cell of a five-by-five grid, with offsets
 * 0, 0.2, 0.4, 0.6 or 0.8 on each axis.
 */
using UnityEngine;

public class computerIntro : MonoBehaviour {

	public GameObject buttons;
	public float updateButtonsNow;
	public void Start () {
		
		updateButtonsNow = Time.time + 1;
		
	}
	public void FixedUpdate () {
		
		if (updateButtonsNow < Time.time) {
			updateButtonsNow = Time.time + 1;
		buttons.renderer.material.mainTextureOffset = new Vector2(Random.Range(0,5)*2.0f/10, Random.Range(0,5)*2.0f/10);
			}
		}
	
	}
