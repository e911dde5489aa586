/*
 * Starts a Flurry session in Start and logs each level name passed in as a Flurry event.
 */
using UnityEngine;

[System.Serializable]
public class flurry : MonoBehaviour {


	public void  Start (){
	FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", true, false);
	}
	
	public void  FlurryLevelPlayed ( string  theLevel  ){
	FlurryAndroid.logEvent(theLevel);
	}
}
