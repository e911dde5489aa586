/*
 * Runs a door tile that plays open, close and broken clips on its panel and freezes them while the
 * game controller reports a pause. It also tracks up to three contacts so that ClearContacts can
 * notify them. Start finds the object named gameController and enables the collider unless the
 * tile data for its cell holds -1 in layer 3.
 */
using UnityEngine;

[System.Serializable]
public class door : MonoBehaviour {

	public GameObject doorPanel;
	public gc gc;
	
	public bool doorPaused;
	public float doorOpenSpeed;
	public float doorCloseSpeed;
	
	public AudioClip doorUpSound;
	public AudioClip doorDownSound;
	
	//Collision Tracking
	private GameObject contact1;
	/// <summary>
	/// contact1 holds the newest contact; a fourth contact drops the oldest.
	/// </summary>
	private GameObject contact2;
	private GameObject contact3;
	
	public void  Start (){
	
		GameObject g;
		g = GameObject.Find("gameController");
		if (g != null)
			this.gc = (gc)g.GetComponent("gc");
			
		// Cell indices come from the position divided by 4 and 7 and rounded, for example (12.2,
		// 14.1) gives (3, 2).
		if(gc.tileData[(int)Mathf.Round(this.transform.position.x / 4), (int)Mathf.Round(this.transform.position.y / 7), 3] == -1)
			this.collider.enabled = false;
		else
			this.collider.enabled = true;
			
			
		// Zero means no saved clip speed until the first pause.
		doorPaused = false;
		doorOpenSpeed = 0;
		doorCloseSpeed = 0;
	}

	public void  FixedUpdate (){
		
		if(gc.gameplayPaused){	
			// doorPaused makes the save-and-zero run once per pause; restoring only nonzero saved
			// speeds leaves clips that never ran untouched.
			if(!doorPaused){
				doorPaused = true;
				if(doorPanel.animation["doorOpen"].speed != 0){
					doorOpenSpeed = doorPanel.animation["doorOpen"].speed;
					doorPanel.animation["doorOpen"].speed = 0;
				}
				
				if(doorPanel.animation["doorClose"].speed != 0){
					doorCloseSpeed = doorPanel.animation["doorClose"].speed;
					doorPanel.animation["doorClose"].speed = 0;
				}
			}
		}else{
			if(doorPaused){
				doorPaused = false;
				if(doorOpenSpeed != 0)
					doorPanel.animation["doorOpen"].speed = doorOpenSpeed;
				
				if(doorCloseSpeed != 0)
					doorPanel.animation["doorClose"].speed = doorCloseSpeed;
			}	
		}
	}

	public void  OpenDoor (){
		audio.PlayOneShot(doorDownSound);
		doorPanel.animation.Play("doorOpen");
	}
	
	public void  CloseDoor (){
		audio.PlayOneShot(doorUpSound);
		doorPanel.animation.Play("doorClose");
	}
	
	/// <summary>
	/// Direction 1 picks the left break clip and any other value the right one, then 1 is written
	/// into layer 0 of the door's cell.
	/// </summary>
	public void  BreakDoor ( int direction  ){
		if(direction == 1)
			doorPanel.animation.CrossFade("doorBrokenLeft", 0.1f);
		else
			doorPanel.animation.CrossFade("doorBrokenRight", 0.1f);
		gc.tileData[(int)Mathf.Round(this.transform.position.x / 4), (int)Mathf.Round(this.transform.position.y / 7), 0] = 1;
	}
	
	public void  OnCollisionEnter ( Collision collision  ){
			//Tacky and Dirty Contact Point Tracking
		if(contact1 != null){
			contact3 = contact2;
			contact2 = contact1;
			contact1 = collision.gameObject;
		} else
			contact1 = collision.gameObject;	
	}
	
	public void  OnCollisionExit ( Collision collision  ){
		//Tacky and Dirty Contact Point Tracking
		if(contact1 == collision.gameObject){
			// Removes the leaving object's slot and moves later contacts up.
			contact1 = contact2;
			contact2 = contact3;
			contact3 = null;
		} else if(contact2 == collision.gameObject){
			contact2 = contact3;
			contact3 = null;
		}else if(contact3 == collision.gameObject)
			contact3 = null;
	}
	
	public void  ClearContacts (){
		// Sends CollisionCleared with the rounded x to each filled slot until the first empty one,
		// then empties all three.
		if(contact1){
			contact1.SendMessage("CollisionCleared", Mathf.RoundToInt(this.transform.position.x));
			if(contact2){
				contact2.SendMessage("CollisionCleared", Mathf.RoundToInt(this.transform.position.x));
				if(contact3)
					contact3.SendMessage("CollisionCleared", Mathf.RoundToInt(this.transform.position.x));
			}
		}
		contact1 = null;
		contact2 = null;
		contact3 = null;
		
	}
}
