/*
 * Shows a text box bound to levelData while showField is set, with OK and cancel buttons;
 * ImportNow saves the text as the "solution" preference, then hides all three.
 */
using UnityEngine;

public class textField2 : MonoBehaviour {
	public string levelData;
	public bool showField;
	public GameObject okButton;
	public GameObject cancelButton;
	
	public textField2 ()
	{
	}
	
	public void Start () {
		HideField();
	}
	
	public void Update () {
	
	}
	
	public void OnGUI () {
		// GUI.TextField returns the edited text on each GUI pass, and assigning it back keeps what
		// was typed.
		if(showField == true) levelData = (GUI.TextField (new Rect (550,10,200,20), levelData));
	}
	
	public void ShowField () {
		showField = true;
		okButton.active = true;
		cancelButton.active = true;
	}
	
	public void HideField () {
		showField = false;
		okButton.active = false;
		cancelButton.active = false;
	}
	
	public void ImportNow () {
		PlayerPrefs.SetString("solution", levelData);
		showField = false;
		okButton.active = false;
		cancelButton.active = false;
	}
}
