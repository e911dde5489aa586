/*
 * Copies the text of a SpriteText into a second SpriteText, adding an "I" while cursorOn is set,
 * and keeps UI focus on the text field on every physics step. cursorOn flips every 0.3 seconds
 * through a chain of iTween value tweens whose completion callbacks alternate between CursorOn and
 * CursorOff.
 */
using UnityEngine;
using System.Collections;

public class limitText : MonoBehaviour {
	
	public SpriteText levelNameText;
	public UITextField levelNameTextField;
	public SpriteText myLevelNameText;
	public bool cursorOn;
	public UIManager EZGuiManager;
	
	void Start(){
		StartCoroutine(CursorOn());
	}
	
	void FixedUpdate(){
		if(cursorOn)
			myLevelNameText.Text = levelNameText.Text + "I";
		if(!cursorOn)
			myLevelNameText.Text = levelNameText.Text;
		// Focus is only written when it differs, so a click elsewhere returns it to the field on
		// the next step.
		if(UIManager.instance.FocusObject != levelNameTextField)
			UIManager.instance.FocusObject = levelNameTextField;
	}
	
	
	IEnumerator CursorOn(){
		cursorOn = true;
		// When this tween completes, CursorOff starts a matching tween that calls back into
		// CursorOn, which keeps the blink going.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.3, "onupdate", "CycleUpdate", "oncomplete", "CursorOff"));
		yield return null;
	}
	
	void CursorOff(){
		cursorOn = false;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.3, "onupdate", "CycleUpdate", "oncomplete", "CursorOn"));
	}
}
