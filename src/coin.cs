using UnityEngine;
[System.Serializable]
public class coin : MonoBehaviour {
	public GameObject ib;
	public GameObject flare;
	
	public void Start () {
		// Sets a starting z of 180 so the spin in FixedUpdate only turns y.
		int degrees = 180;
		Vector3 ibAngles = ib.transform.eulerAngles;
		ibAngles.z = degrees;
		ib.transform.eulerAngles = ibAngles;
	}
	
	public gc gc;
	
	public void FixedUpdate () {
		if (!gc.gameplayPaused)
		{
			Vector3 ibAngles = ib.transform.eulerAngles;
			ibAngles.y += 10;
			ib.transform.eulerAngles = ibAngles;
			
			// Based on Time.time, so after a pause the flare jumps to the current angle rather
			// than resuming.
			float newFlareAngle = Time.time * 100;
			
			Vector3 flareAngles = flare.transform.eulerAngles;
			flareAngles.z = newFlareAngle;
			flare.transform.eulerAngles = flareAngles;
		}
	}
	
	public void CollectCoin()
	{
		Destroy (gameObject);
	}
}
