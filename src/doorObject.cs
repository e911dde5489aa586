/*
 * Switches a linked door's collider. Turning it on also asks the game controller to check this
 * cell with the value 15, and turning it off makes the door clear its tracked contacts.
 */
using UnityEngine;

[System.Serializable]
public class doorObject : MonoBehaviour {

	public GameObject door;
	public gc gc;
	
	public void  Start (){
			GameObject g;
        g = GameObject.Find("gameController");
        if (g != null)
            this.gc = (gc)g.GetComponent("gc");
	}

	public void  Update (){
	}
	
	public void  TurnOnCollision (){
		door.collider.enabled = true;
		gc.CheckForCollision(15, (int)Mathf.Round(this.transform.position.x / 4), (int)Mathf.Round(this.transform.position.y / 7));
	}
	
	public void  TurnOffCollision (){
		door.collider.enabled = false;
		door.SendMessage("ClearContacts");
	}
}
