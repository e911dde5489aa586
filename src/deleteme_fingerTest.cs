/*
 * Logs each finger-down event with the selected object's name or <nothing>, the finger's current
 * and start positions and its travel from the start in whole pixels; finger-up events are ignored.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(FingerDownDetector))]
[RequireComponent(typeof(FingerUpDetector))]
[RequireComponent(typeof(ScreenRaycaster))]

public class deleteme_fingerTest : MonoBehaviour {



	public void  Start (){

	}

	public void  Update (){

	}

 public void  OnFingerDown ( FingerDownEvent e  ){
        // Retrieve the finger that triggered this event
        FingerGestures.Finger finger = e.Finger;
 
        Debug.Log(
            "Finger was lifted up on " + (e.Selection ? e.Selection.name : "<nothing>") + " at " + finger.Position +
            " and moved " + finger.DistanceFromStart.ToString("N0") + " pixels from its initial position at " + finger.StartPosition
        );
    }

    public void  OnFingerUp ( FingerUpEvent e  ){

	
	}
}
