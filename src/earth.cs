/*
 * Turns the object -0.1 degrees about its local y axis each fixed step and adds 0.01 to rot.
 */
using UnityEngine;

[System.Serializable]
public class earth : MonoBehaviour {

	public float rot;
		
	public gc gc;
	
	public void  Start (){

	}

	public void  FixedUpdate (){
		rot = rot + 0.01f;
		this.transform.Rotate(new Vector3(0,-0.1f,0),  Space.Self);
	}
}
