/*
 * Drives the screen material on this object. UpdateColor tints it by group index, and GoToSnow
 * swaps in the snow texture, after which each physics step jitters its texture offset at random.
 */
using UnityEngine;

public class computerScreen : MonoBehaviour {

	private Material screen;
	private bool broken;
	public Texture snowTexture;

	public void Awake () {
		
		foreach (Material newMaterial in gameObject.renderer.materials) {
			// Matches both the plain name and the name Unity gives per-renderer material copies;
			// the last match wins.
			if (newMaterial.name == "screen" || newMaterial.name == "screen (Instance)") {
				screen = newMaterial;
			}
		}
		broken = false;
		
	}

	public void FixedUpdate () {
		
		if (broken) {
			screen.mainTextureOffset = new Vector2(Random.Range(0.0f,1.0f), Random.Range(0.0f,1.0f));
			}
		
	}

	public void GoToSnow () {
		
		print ("GOING TO SNOW: " + screen.name);
		screen.mainTexture = snowTexture;
		screen.color = new Color(0.75f, 0.75f, 0.75f);
		screen.mainTextureScale = new Vector2(0.5f, 0.5f);
		broken = true;

	}

	public void UpdateColor (int group) {
		
		// Indices outside 0 to 8 leave the color unchanged.
		switch (group) {
		case 0: screen.color = new Color(0.5f,0,0);
		break;
		case 1: screen.color = new Color(0,0.5f,0);
		break;
		case 2: screen.color = new Color(0,0,0.5f);
		break;
		case 3: screen.color = new Color(0.86f,0.89f,0);
		break;
		case 4: screen.color = new Color(0.64f,0,0.84f);
		break;
		case 5: screen.color = new Color(0,0.8f,0.84f);
		break;
		case 6: screen.color = new Color(0.82f,0.82f,0.82f);
		break;
		case 7: screen.color = new Color(0.39f,0.39f,0.39f);
		break;
		case 8: screen.color = new Color(0.5f,0.32f,0);
		break;
		}
		
	}
}
