/*
 * Spins a coin model and its flare each physics step unless gameplay is paused, and destroys the
 * coin when CollectCoin is called.
 */
using UnityEngine;
[System.Serializable]
public class coin : MonoBehaviour {
	public GameObject coinGeo;
	public GameObject flare;
	
	public void Start () {
		// Sets z to 180 once; the per-step spin only changes y.
		int degrees = 180;
		Vector3 geoAngles = coinGeo.transform.eulerAngles;
		geoAngles.z = degrees;
		coinGeo.transform.eulerAngles = geoAngles;
	}
	
	public gc gc;
	
	public void FixedUpdate () {
		if (!gc.gameplayPaused)
		{
			Vector3 geoAngles = coinGeo.transform.eulerAngles;
			geoAngles.y += 10;
			coinGeo.transform.eulerAngles = geoAngles;
			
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
