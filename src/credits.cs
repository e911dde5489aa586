/*
 * Handles the credits screen: a touch on creditsDoneText plays the select sound, activates the
 * options menu, plays its move sound, sends it StartMenu and then deactivates the credits object.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(ScreenRaycaster))]
[RequireComponent(typeof(FingerDownDetector))]

public class credits : MonoBehaviour {

	public GameObject optionsMenu;
    public AudioClip menuSelect;
    public AudioClip menuMove;

    public Camera theCamera;

	public void  Start (){

	}

	public void  OnEnable (){

	}

	public void  OnDisable (){

	}

	public void  OnFingerDown ( FingerDownEvent e  ){

		switch(e.Selection.name) {

			case "creditsDoneText":		audio.PlayOneShot(menuSelect);
								this.optionsMenu.SetActiveRecursively(true);
								this.optionsMenu.audio.PlayOneShot(menuMove);
								this.optionsMenu.SendMessage("StartMenu");
								this.gameObject.SetActiveRecursively(false);
							  	break;

		}

	}
	
	public GameObject  PickObject ( Vector2  screenPos  ){
        // Casts a ray from the camera through the screen point and returns the first hit
        // collider's object, or null when nothing is hit.
        var ray = theCamera.ScreenPointToRay(screenPos);
 
        var hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit))
            {
                return hit.collider.gameObject;
            }
        else
            return null;
    }



	public void  PlaySelectSound (){
	this.audio.PlayOneShot(menuSelect);
	}

}
