/*
 * Pulses the uniform scale between 0.013 and 0.017 following sin(10 t), one cycle about every 0.63
 * seconds.
 */
using UnityEngine;

[System.Serializable]
public class flarePulsing : MonoBehaviour {



	public void  Start (){

	}

	public void  FixedUpdate (){
		var newScale = 0.015f + (Mathf.Sin(Time.time * 10) * 0.002f);
		this.transform.localScale = new Vector3(newScale, newScale, newScale);
	}
}
