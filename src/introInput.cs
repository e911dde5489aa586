/*
 * Controls the intro screen. Awake shows the first scene, hides the others and the loading text,
 * and places the camera for menu 1. Start records a time one second ahead and restores the music
 * volume from PlayerPrefs, defaulting to 0.5. Escape starts StartLoad, which hides menu 2 and
 * scene 2, loads the loader scene asynchronously and shows progress as a percentage until done.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class introInput : MonoBehaviour{

private bool buttonPressed;
/// <summary>
/// delay and sceneActive are static, so other scripts can read them without a reference; Start
/// resets them whenever this object starts.
/// </summary>
[System.NonSerialized]
public static float delay;
[System.NonSerialized]
public static int sceneActive;

public GameObject scene01;
public GameObject scene02;
public GameObject scene03;
public GameObject loadingText;
public SpriteText loadingPercentText;

public GameObject masterCamera;
public GameObject menu2;
public GameObject menu3;

public GameObject musicObject;

public AudioClip menuMove;
public AudioClip menuSelect;

public bool menuActive;

	
public virtual void Awake() {
	PositionCamera(1);
	scene01.SetActiveRecursively(true);
	scene02.SetActiveRecursively(false);
	scene03.SetActiveRecursively(false);
	loadingText.SetActiveRecursively(false);
}

public virtual void Start() {
	buttonPressed = false;
	delay = Time.time + 1;
	sceneActive = 1;
	menuActive = true;
	musicObject.audio.volume = PlayerPrefs.GetFloat("musicVolume", 0.5f);
}

public virtual void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
StartCoroutine(StartLoad());
		}
}

/// <summary>
/// Positions 1 and 2 share one camera pose and differ only in showing menu2; 3 shows menu3 and
/// moves the camera up and closer; any other number changes nothing.
/// </summary>
public virtual void PositionCamera(int thePosition) {

switch(thePosition) {
case 1:
menu2.SetActiveRecursively(false);
			menu3.SetActiveRecursively(false);
		
			masterCamera.transform.position = new Vector3(0, 1, -94.96704f);
			masterCamera.transform.eulerAngles = new Vector3(0, 0, 0);
break;

case 2:
	menu2.SetActiveRecursively(true);
			menu3.SetActiveRecursively(false);
			
			masterCamera.transform.position = new Vector3(0, 1, -94.96704f);
			masterCamera.transform.eulerAngles = new Vector3(0, 0, 0);
break;

case 3:
	menu2.SetActiveRecursively(false);
			menu3.SetActiveRecursively(true);
			
			masterCamera.transform.position = new Vector3(0, 4.670888f, -66.0f);
			masterCamera.transform.eulerAngles = new Vector3(0, 0, 0);
break;

}
}

public virtual IEnumerator StartLoad() {

		// Only the first call loads; a later back key or continue tap finds buttonPressed set.
		if (buttonPressed) yield break;
		buttonPressed = true;
		menu2.SetActive(false);
		scene02.SetActive(false);
		AsyncOperation loadLevelAsync = Application.LoadLevelAsync("loader");
		     loadingText.SetActiveRecursively(true);
	
		while (!loadLevelAsync.isDone) {
		// progress runs from 0 to 1 and is rounded to a whole percent, e.g. 0.456 shows 46%.
		loadingPercentText.Text = ""+Mathf.RoundToInt(loadLevelAsync.progress*100)+"%";
		
		yield return null;
		}
		
}
	public virtual void Main () {
	}
}
