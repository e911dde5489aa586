/*
 * CrusherReady restarts the linked demo crusher's crush when it is active and logs a message
 * otherwise.
 */
using UnityEngine;

[System.Serializable]
public class crusherObject : MonoBehaviour {

	public crusherDemoVersion crusher;
	
	public void  CrusherReady (){
		if(crusher.crusherActive)
			crusher.CrushNow();
		else
			Debug.Log("Crush Now is NOT Active");
		
	}
}
