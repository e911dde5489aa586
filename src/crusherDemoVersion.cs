/*
 * Runs a crusher on its own timer: in each fixed step after timeToCrush, CrushNow pushes the next
 * crush two seconds ahead and replays the down animations from the start. Start marks it active
 * and finds the object named gameController. Unlike crusher, CrushNow here plays no sound, touches
 * no collider and asks the controller for no check. The contact tracking, editor loop and pause
 * helpers work as in crusher.
 */
using UnityEngine;

[System.Serializable]
public class crusherDemoVersion : MonoBehaviour {

	public GameObject crusher;
	
	public GameObject crusherLegs;
	
	public bool crusherActive;
	
	public BoxCollider theCollider;
	
	public gc gc;
	
	public bool crusherPaused;
	
	//Collision Tracking
	private GameObject contact1;
	/// <summary>
	/// contact1 holds the newest contact; a fourth contact drops the one in contact3.
	/// </summary>
	private GameObject contact2;
	private GameObject contact3;
	
	//Animation Speeds for Pausing
	public float crusherDownSpeed;
	public float crusherLegsDownSpeed;
	public float crusherRetractSpeed;
	public float crusherLegsRetractSpeed;
	
	public AudioClip crushNowSound;
	public AudioClip crusherRetractSound;
	
	/// <summary>
	/// Time.time at which the next crush starts; with a value of 0 the first fixed step crushes at
	/// once.
	/// </summary>
	public float timeToCrush;

	public void  Start (){
		this.crusherActive = true;
		//Find Game Controller
		GameObject g;
		g = GameObject.Find("gameController");
		if (g != null)
			this.gc = (gc)g.GetComponent("gc");
	}

	public void  FixedUpdate (){
		// Checks the timer every fixed step whether or not crusherActive is set.
		if(Time.time > this.timeToCrush)		
			this.CrushNow();
		
	}

	public void  CrushNow (){
		// Example: a crush at Time.time 5.3 sets the next one for 7.3.
		this.timeToCrush = Time.time + 2;
		this.crusher.animation.Rewind("crusherDown");
		this.crusherLegs.animation.Rewind("crusherLegsDown");
		this.crusher.animation.Play("crusherDown");
		this.crusherLegs.animation.Play("crusherLegsDown");
	}
	
	public void  StopCrusher (){
		audio.PlayOneShot(this.crusherRetractSound);
		this.crusher.animation.CrossFade("crusherRetract", 0.1f);
		this.crusherLegs.animation.CrossFade("crusherLegsRetract", 0.1f);
		this.crusherActive = false;
	}
	
	public void  RemoveCollider (){
		this.collider.enabled = false;
		this.ClearContacts();
	}
	
	public void  CycleUpdate ( float  theValue  ){
		
	}
	
	public void  UpdateCrusher (){
	
		if(this.crusherActive)
			this.CrushNow();
	
	}
	
	public void  CrushNowEditor (){
		this.crusherActive = true;
		this.crusher.animation.Play("crusherDown");
		this.crusherLegs.animation.Play("crusherLegsDown");
	
		// Loops every two seconds through UpdateCrusherEditor while crusherActive stays true.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1, "time", 2, "onupdate", "CycleUpdate", "oncomplete", "UpdateCrusherEditor"));
	}

	public void  UpdateCrusherEditor (){
		if(this.crusherActive)
			this.CrushNowEditor();
		
	}
	
	public void  OnCollisionEnter ( Collision collision  ){
		//Tacky and Dirty Contact Point Tracking
		
		if(this.contact1 != null){
			this.contact3 = this.contact2;
			this.contact2 = this.contact1;
			this.contact1 = collision.gameObject;
		} else
			this.contact1 = collision.gameObject;
			
	}
	
	public void  OnCollisionExit ( Collision collision  ){
		//Tacky and Dirty Contact Point Tracking
		if(this.contact1 == collision.gameObject){
			// The leaving object's slot is removed and the later slots shift up.
			this.contact1 = this.contact2;
			this.contact2 = this.contact3;
			this.contact3 = null;
		} else if(this.contact2 == collision.gameObject){
			this.contact2 = this.contact3;
			this.contact3 = null;
		}else if(this.contact3 == collision.gameObject)
			this.contact3 = null;
	}
	
	public void  ClearContacts (){
		// Sends CollisionCleared with the rounded x position to each filled slot in order,
		// stopping at the first empty one, then empties all three.
		if(this.contact1){
			this.contact1.SendMessage("CollisionCleared", Mathf.RoundToInt(this.transform.position.x));
			if(this.contact2){
				this.contact2.SendMessage("CollisionCleared", Mathf.RoundToInt(this.transform.position.x));
				if(this.contact3)
					this.contact3.SendMessage("CollisionCleared", Mathf.RoundToInt(this.transform.position.x));
			}
		}
		this.contact1 = null;
		this.contact2 = null;
		this.contact3 = null;
		
	}
	
	public void  PauseCrusher (){
			// Only nonzero speeds are saved, so repeated pauses keep the first saved value.
			if(this.crusher.animation["crusherDown"].speed != 0){
				this.crusherDownSpeed = this.crusher.animation["crusherDown"].speed;
				this.crusher.animation["crusherDown"].speed = 0;
			}
			
			if(this.crusherLegs.animation["crusherLegsDown"].speed != 0){
				this.crusherLegsDownSpeed = crusherLegs.animation["crusherLegsDown"].speed;
				this.crusherLegs.animation["crusherLegsDown"].speed = 0;
			}
			
			if(this.crusher.animation["crusherRetract"].speed != 0){
				this.crusherRetractSpeed = this.crusher.animation["crusherRetract"].speed;
				this.crusher.animation["crusherRetract"].speed = 0;
			}
			
			if(this.crusherLegs.animation["crusherLegsRetract"].speed != 0){
				this.crusherLegsRetractSpeed = crusherLegs.animation["crusherLegsRetract"].speed;
				this.crusherLegs.animation["crusherLegsRetract"].speed = 0;
			}
		}
		
		public void  UnpauseCrusher (){
			// A saved speed of zero leaves that clip's speed unchanged.
			if(this.crusherDownSpeed != 0)
				this.crusher.animation["crusherDown"].speed = this.crusherDownSpeed;
			
			if(this.crusherLegsDownSpeed != 0)
				this.crusherLegs.animation["crusherLegsDown"].speed = this.crusherLegsDownSpeed;
			
			if(this.crusherRetractSpeed != 0)
				this.crusher.animation["crusherRetract"].speed = this.crusherRetractSpeed;
			
			if(this.crusherLegsRetractSpeed != 0)
				this.crusherLegs.animation["crusherLegsRetract"].speed = this.crusherLegsRetractSpeed;
	}
}
