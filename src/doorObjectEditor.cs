/*
 * Accepts TurnOnCollision and TurnOffCollision messages and does nothing with them.
 */
using UnityEngine;

[System.Serializable]
public class doorObjectEditor : MonoBehaviour {



	public void  Start (){

	}

	public void  Update (){

	}
	
	public void TurnOnCollision () {
	}
	
	public void TurnOffCollision () {
	}
}
