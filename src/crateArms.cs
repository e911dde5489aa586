/*
 * Animates one core material. Each physics step it scrolls the texture vertically with a random
 * phase, UpdateColor tints it by group index, and the flare renderer is shown or hidden on
 * request. While gc reports gameplay paused, scrolling stops and an active flare is asked once to
 * pause, then once to resume.
 */
using UnityEngine;

public class crateArms : MonoBehaviour {

	private Material coreMaterial;
	public float offset;
	public int group;
	public GameObject flare;
	public gc gc;
	public bool cagePaused;

	public void Awake () {

		// Requires a material whose name contains core; the last match is used.
		foreach (Material newMaterial in GetComponent<Renderer>().materials) {
			if (newMaterial.name.Contains("core")) {
				coreMaterial = newMaterial;
				}
			}
		coreMaterial.color = new Color(0.8f,0,0);

	}


	public void Start () {

		cagePaused = false;
		offset = Random.Range(1.0f,1000.0f);

	}
	public void FixedUpdate () {

		if (gc.gameplayPaused) {
			if (!cagePaused) {
				cagePaused = true;
				if (flare.active) flare.SendMessage("PauseFlare");
				}
			} else {
				if (cagePaused) {
					cagePaused = false;
					if (flare.active) flare.SendMessage("UnpauseFlare");
					}
				// With offset 10 at time 1, (11) * -2 % 10 = -2, so the texture moves at 2 units
				// per second and wraps at -10.
				coreMaterial.SetTextureOffset ("_MainTex", new Vector2(0, (Time.time+offset)*-2 % 10));
			}
		
	}

	public void UpdateColor (int newGroup) {

		group = newGroup;
		switch (group) {
		case 0: coreMaterial.color = new Color(0.8f,0,0);
		break;
		case 1: coreMaterial.color = new Color(0,0.84f,0);
		break;
		case 2: coreMaterial.color = new Color(0.05f,0,1);
		break;
		case 3: coreMaterial.color = new Color(0.86f,0.89f,0);
		break;
		case 4: coreMaterial.color = new Color(0.64f,0,0.84f);
		break;
		case 5: coreMaterial.color = new Color(0,0.8f,0.84f);
		break;
		case 6: coreMaterial.color = new Color(0.82f,0.82f,0.82f);
		break;
		case 7: coreMaterial.color = new Color(0.39f,0.39f,0.39f);
		break;
		case 8: coreMaterial.color = new Color(1,0.6f,0);
		break;

		}


	}

	public void TurnFlareOn() {

		flare.GetComponent<Renderer>().enabled = true;
		
	}

	public void TurnFlareOff() {

		flare.GetComponent<Renderer>().enabled = false;

	}
}
