/*
 * Runs a step-by-step tutorial for level 1 once the player is found. Awake starts FindPlayer, and
 * FixedUpdate does nothing until it sets playerScript. SetLevel picks the script and scales the
 * text and menu in. For level 1, messageStatus advances when player or gc state changes, and
 * messageDisplayed keeps each step's text, flare or arrow from being set up twice. The last step
 * shrinks the menu and calls KillMenu, which destroys this object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class inGameTutorialMenu : MonoBehaviour {

public gc gc;
/// <summary>
/// Current tutorial step, starting at 1; a step raises it by one when its condition holds.
/// </summary>
public int messageStatus;
/// <summary>
/// Last step whose setup ran; comparing it with messageStatus stops Instantiate and text changes
/// from repeating each physics frame.
/// </summary>
public int messageDisplayed;

public int level;

public GameObject playerObject;
public playerController playerScript;

public SpriteText tutorialText;
public GameObject tutorialTextObject;
public GameObject tutorialMenu;
public GameObject directionController;

public GameObject flarePrefab;
public GameObject flare;
public GameObject arrowPrefab;
public GameObject arrow;

	// Use this for initialization
public virtual void Awake () {
StartCoroutine(FindPlayer());
level = 0;
messageStatus = 1;
messageDisplayed = 0;
	}
	public virtual void Start () {
	messageStatus = 1;
	}
	
public virtual void FixedUpdate () {
		if (playerScript) {
		
			// Only level 1 has steps; level 0 and any other value do nothing.
			switch(level) {
			case 0:
			break;
			
			case 1:
			//level 1 tutorial script
				switch (messageStatus) {
				case 1:
				if (messageDisplayed != 1) {
				messageDisplayed = 1;
				tutorialText.Text = "To move: touch the controller.";
				flare = (GameObject)Instantiate(flarePrefab, new Vector3(0,0,0), Quaternion.identity);
				flare.transform.localPosition = new Vector3(0,0,0);
				}
				// Step 1 ends when playerController's static playerStatus becomes 1.
				if (playerController.playerStatus == 1) {
				messageStatus += 1;
				}
				break;
				
				case 2:
				if (messageDisplayed != 2) {
				messageDisplayed = 2;
				tutorialText.Text = "Move to the pod.";
				Destroy(flare);
				arrow = (GameObject)Instantiate(arrowPrefab, new Vector3(0,0,0), Quaternion.identity);
				arrow.transform.position = new Vector3(64, 33, -4);
				arrow.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
				arrow.SendMessage("Setup", -1);
				}
					if (playerScript.crateAvailable) {
						messageStatus += 1;
					}
				break;
				//crate cage is unlocked
				case 3:
				if (messageDisplayed != 3) {
					messageDisplayed = 3;
					tutorialText.Text = "Tap the screen to pick up the crate when it's lit up.";
					Destroy(arrow);
				}
					if (playerScript.crateOwned) {
						messageStatus += 1;
					}
				break;
				case 4:
				if (messageDisplayed != 4) {
				messageDisplayed = 4;
				tutorialText.Text = "Move to the pod holder.";
					arrow = (GameObject)Instantiate(arrowPrefab, new Vector3(0,0,0), Quaternion.identity);
				arrow.transform.position = new Vector3(44, 35, -2);
				arrow.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
				arrow.SendMessage("Setup", -1);
				}
					if (playerController.crateCageObject) {
						messageStatus += 1;
					}
				break;
				case 5:
				if (messageDisplayed != 5) {
				messageDisplayed = 5;
				tutorialText.Text = "Tap the screen to place the crate.";
				}
				// Step 5 waits until gc reports exactly one locked crate.
				if (gc.cratesLocked == 1) {
						messageStatus += 1;
					}
				break;
				// Both parts shrink over 0.4 seconds, and the menu tween's completion calls
				// KillMenu on this object, ending the tutorial.
				case 6:
				if (messageDisplayed != 6) {
				messageDisplayed = 6;
				iTween.ScaleTo(tutorialTextObject, iTween.Hash("scale", new Vector3(0.0f, 0.0f, 0), "time", 0.4f, "islocal", true, "easetype", "easeinback"));
				iTween.ScaleTo(tutorialMenu, iTween.Hash("scale", new Vector3(0.0f, 0.0f, 0), "time", 0.4f, "islocal", true, "easetype", "easeinback", "oncompletetarget", gameObject, "oncomplete", "KillMenu"));
				Destroy(arrow);
				
				}
				break;
				case 7:
				iTween.ScaleTo(tutorialTextObject, iTween.Hash("scale", new Vector3(0.0f, 0.0f, 0), "time", 0.4f, "islocal", true, "easetype", "easeinback"));
				iTween.ScaleTo(tutorialMenu, iTween.Hash("scale", new Vector3(0.0f, 0.0f, 0), "time", 0.4f, "islocal", true, "easetype", "easeinback", "oncompletetarget", gameObject, "oncomplete", "KillMenu"));
				Destroy(arrow);
				break;
				}
			break;
			}
		}
		
		
	}
	
public virtual void SetLevel(int theLevel) {

	level = theLevel;
	// ScaleFrom starts both parts at zero scale and grows them back to their current scale after a
	// one-second delay.
	iTween.ScaleFrom(tutorialTextObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.6f, "islocal", true, "easetype", "easeoutback", "delay", 1));
		iTween.ScaleFrom(tutorialMenu, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.6f, "islocal", true, "easetype", "easeoutback", "delay", 1));
}

public virtual void UpdateText() {
}

/// <summary>
/// Polls once per frame because the player may appear after this object; the loop ends only when
/// GameObject.Find returns an object.
/// </summary>
public virtual IEnumerator FindPlayer () {
while (playerObject == null) {
    playerObject = GameObject.Find("player");
    
    yield return null;
}

// GetComponent by name returns a Component, hence the cast; if the player has no playerController,
// playerScript stays null and FixedUpdate stays idle.
playerScript = (playerController)playerObject.GetComponent("playerController");
}

public virtual void KillMenu() {
Destroy(gameObject);


	}
	public virtual void Main () {
	}
}
