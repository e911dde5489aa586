/*
 * Gives each ship a random starting orientation, then alternates two tween phases without end:
 * RunBeam shows the beam and re-rolls its yaw on every update for 1 to 3 seconds, and RotateShip
 * hides the beam and turns the ship before calling RunBeam again.
 */
using UnityEngine;

public class spaceship : MonoBehaviour {
	public GameObject beam;
	
	public spaceship ()
	{
	}
	
	public void Awake () {
		transform.eulerAngles = new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360)); 
	}

	public void Start () {
		RunBeam();
	}
	
	public void RotateShip () {
		beam.active = false;
		// Integer Random.Range excludes its maximum, so each added turn is 30 to 179 degrees,
		// spread over 4 seconds.
		iTween.RotateAdd(gameObject, iTween.Hash("x", Random.Range(30, 180), "y", Random.Range(30, 180), "time", 4, "easetype", "easeinoutsine", "oncomplete", "RunBeam"));
	}
	
	public void RunBeam () {
		beam.active = true;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", Random.Range(1f, 3f), "onUpdate", "UpdateBeam", "oncomplete", "RotateShip"));
	}
	
	public void UpdateBeam (float theVal) {
		beam.transform.localEulerAngles = new Vector3(beam.transform.localEulerAngles.x, Random.Range(0, 360), beam.transform.localEulerAngles.z);
	}
}
