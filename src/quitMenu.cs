/*
 * Each frame it polls the joystick. Button1 quits the application. Button4 sends ReturningNow to
 * the stored menu, plays the select sound and deactivates this object and its children.
 */
using UnityEngine;

[System.Serializable]
public class quitMenu : MonoBehaviour {
	
	public GameObject  returnMenu;
	public joystick  joystick;

	public AudioClip  menuSelect;

	// Use this for initialization
	public virtual void  Start (){
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if(joystick.button1){
			print("QUITTING");
			Application.Quit();	
		}
		if(joystick.button4){
			returnMenu.SendMessage("ReturningNow");
			audio.PlayOneShot(menuSelect);
			gameObject.SetActiveRecursively(false);
		}
	}
	
	public virtual void  FixedUpdate (){
		
	}
	
	/// <summary>
	/// Must be set before button4 is pressed, because Update sends to returnMenu.
	/// </summary>
	public virtual void  StartMenu ( GameObject  theMenu  ){
		returnMenu = theMenu;
	}
	
	public virtual void  SelectionMade (){
		
	}
}
