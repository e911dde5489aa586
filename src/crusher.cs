/*
 * Runs a crushing trap that plays head and leg animations, keeps its collider enabled for one
 * second per crush and freezes its clips while the game controller reports a pause. Start finds
 * the object named gameController and crushes at once when the tile data for its cell holds 1 in
 * layer 3. CrushNow enables the collider and asks the controller to check the cell. An iTween
 * timer then calls RemoveCollider, which disables the collider and notifies up to three tracked
 * contacts.
 */
using UnityEngine;

[System.Serializable]
public class crusher : MonoBehaviour {

	public GameObject crusherHead;
	
	public GameObject crusherLegs;
	
	public bool crusherActive;
	
	public BoxCollider theCollider;
	
	public gc gc;
	
	public bool crusherPaused;
	
	//Collision Tracking
	private GameObject contact1;
	/// <summary>
	/// contact1 holds the newest of up to three touching objects; a fourth contact pushes the
	/// oldest out.
	/// </summary>
	private GameObject contact2;
	private GameObject contact3;
	
	//Animation Speeds for Pausing
	public float crusherDownSpeed;
	/// <summary>
	/// Clip speeds saved by PauseCrusher and put back by UnpauseCrusher; zero means nothing to
	/// restore.
	/// </summary>
	public float crusherLegsDownSpeed;
	public float crusherRetractSpeed;
	public float crusherLegsRetractSpeed;
	
	public AudioClip crushNowSound;
	public AudioClip crusherRetractSound;
	
	public void  Start (){
		//Find Game Controller
		GameObject g;
        g = GameObject.Find("gameController");
        if (g != null)
            this.gc = (gc)g.GetComponent("gc");
            
		
		if(gc.tileData[(int)Mathf.Round(this.transform.position.x / 4), (int)Mathf.Round(this.transform.position.y / 7), 3] == 1)
			CrushNow();
	}

	public void  FixedUpdate (){
		// crusherPaused makes each pause or resume run once per change of the controller flag
		// rather than on every step.
		if(gc.gameplayPaused){	
			if(!crusherPaused){
				crusherPaused = true;
				PauseCrusher();	
			}
		}else{
			if(crusherPaused){
				crusherPaused = false;
				UnpauseCrusher();
			}	
		}
	}

	public void  CrushNow (){
		audio.PlayOneShot(crushNowSound);
		
		this.collider.enabled = true;
		crusherActive = true;
		crusherHead.animation.Rewind("crusherDown");
		crusherLegs.animation.Rewind("crusherLegsDown");
		crusherHead.animation.Play("crusherDown");
		crusherLegs.animation.Play("crusherLegsDown");
	
		// Tweens 0 to 1 over one second; CycleUpdate receives each value and RemoveCollider ends
		// the collider's window.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1, "time", 1, "onupdate", "CycleUpdate", "oncomplete", "RemoveCollider"));
		this.gc.CheckForCollision(16, (int)Mathf.Round(this.transform.position.x / 4), (int)Mathf.Round(this.transform.position.y / 7));
	}
	
	public void  StopCrusher (){
		audio.PlayOneShot(crusherRetractSound);
		crusherHead.animation.CrossFade("crusherRetract", 0.1f);
		crusherLegs.animation.CrossFade("crusherLegsRetract", 0.1f);
		crusherActive = false;
	}
	
	public void  RemoveCollider (){
		this.collider.enabled = false;
		ClearContacts();
	}
	
	public void  CycleUpdate ( float  theValue  ){
		
	}
	
	/// <summary>
	/// Starts another crush only while crusherActive is true; StopCrusher clears it.
	/// </summary>
	public void  UpdateCrusher (){
	
		if(crusherActive)
			CrushNow();
	
	}
	
	public void  CrushNowEditor (){
	crusherActive = true;
	crusherHead.animation.Play("crusherDown");
	crusherLegs.animation.Play("crusherLegsDown");
	
	// Repeats every two seconds: on completion UpdateCrusherEditor calls CrushNowEditor again
	// until crusherActive is cleared.
	iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1, "time", 2, "onupdate", "CycleUpdate", "oncomplete", "UpdateCrusherEditor"));
}

public void  UpdateCrusherEditor (){
	
	if(crusherActive)
		CrushNowEditor();
	
}
	public void  OnCollisionEnter ( Collision collision  ){
		//Tacky and Dirty Contact Point Tracking
		
		if(contact1 != null){
			// Shifts older contacts down a slot; whatever was in contact3 is dropped.
			contact3 = contact2;
			contact2 = contact1;
			contact1 = collision.gameObject;
		} else
			contact1 = collision.gameObject;
			
	}
	
	public void  OnCollisionExit ( Collision collision  ){
		//Tacky and Dirty Contact Point Tracking
		if(contact1 == collision.gameObject){
			// Removes the leaving object's slot and moves later slots up, keeping the filled slots
			// contiguous from contact1.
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
		// Each contact gets CollisionCleared with the crusher's x rounded to an integer; the chain
		// stops at the first empty slot.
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
	
	public void  PauseCrusher (){
			// Only a running clip's speed is saved and zeroed, so a clip already at speed 0 keeps
			// its previously saved value.
			if(crusherHead.animation["crusherDown"].speed != 0){
				crusherDownSpeed = crusherHead.animation["crusherDown"].speed;
				crusherHead.animation["crusherDown"].speed = 0;
			}
			
			if(crusherLegs.animation["crusherLegsDown"].speed != 0){
				crusherLegsDownSpeed = crusherLegs.animation["crusherLegsDown"].speed;
				crusherLegs.animation["crusherLegsDown"].speed = 0;
			}
			
			if(crusherHead.animation["crusherRetract"].speed != 0){
				crusherRetractSpeed = crusherHead.animation["crusherRetract"].speed;
				crusherHead.animation["crusherRetract"].speed = 0;
			}
			
			if(crusherLegs.animation["crusherLegsRetract"].speed != 0){
				crusherLegsRetractSpeed = crusherLegs.animation["crusherLegsRetract"].speed;
				crusherLegs.animation["crusherLegsRetract"].speed = 0;
			}
		}
		
		public void  UnpauseCrusher (){
			if(crusherDownSpeed != 0)
				crusherHead.animation["crusherDown"].speed = crusherDownSpeed;
			
			if(crusherLegsDownSpeed != 0)
				crusherLegs.animation["crusherLegsDown"].speed = crusherLegsDownSpeed;
			
			if(crusherRetractSpeed != 0)
				crusherHead.animation["crusherRetract"].speed = crusherRetractSpeed;
			
			if(crusherLegsRetractSpeed != 0)
				crusherLegs.animation["crusherLegsRetract"].speed = crusherLegsRetractSpeed;
	}
}
