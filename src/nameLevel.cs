using System;
using Boo.Lang.Runtime;
using System.Collections;
using UnityEngine;

[Serializable]
public class nameLevel : MonoBehaviour
{
    public SpriteText nameLevelText;
    public SpriteText nameLevelDisplayedText;
    public UITextField nameLevelField;
    public UIManager EZGuiManager;
    public bool cursorOn;
    public GameObject editorTouchManager;

    public virtual void Start()
    {
        StartCoroutine(CursorOn());
    }

    public virtual void FixedUpdate()
    {
        if (cursorOn) nameLevelDisplayedText.Text = nameLevelText.Text + "I";
        if (!cursorOn) nameLevelDisplayedText.Text = nameLevelText.Text;
        // Focus is reassigned on every physics step whenever it moves elsewhere, so keystrokes
        // keep reaching the naming field.
        if (!RuntimeServices.EqualityOperator(UIManager.instance.FocusObject, nameLevelField)) UIManager.instance.FocusObject = nameLevelField;
    }

    public virtual void StartNaming()
    {
        // Clears the typed, displayed and field text, then restarts the blink with the cursor
        // shown.
        nameLevelText.Text = string.Empty;
        nameLevelDisplayedText.Text = string.Empty;
        nameLevelField.Text = string.Empty;
        StartCoroutine(CursorOn());
    }

    /// <summary>
    /// Cursor blink: CursorOn and CursorOff chain through iTween oncomplete, each lasting 0.3
    /// seconds. CursorOn first stops any blink already running, so one chain is left.
    /// </summary>
    public virtual IEnumerator CursorOn()
    {
        iTween.Stop(gameObject);
        cursorOn = true;
        // The tweened 0-to-1 value serves only as a 0.3-second timer whose completion fires
        // CursorOff.
        iTween.ValueTo(gameObject, iTween.Hash(new object[]{
            "from",
            0,
            "to",
            1,
            "time",
            0.3f,
            "onupdate",
            "CycleUpdate",
            "oncomplete",
            "CursorOff"
        }));
        yield return null;
    }

    /// <summary>
    /// Unlike CursorOn, this does not stop other tweens first.
    /// </summary>
    public virtual void CursorOff()
    {
        cursorOn = false;
        iTween.ValueTo(gameObject, iTween.Hash(new object[]{
            "from",
            0,
            "to",
            1,
            "time",
            0.3f,
            "onupdate",
            "CycleUpdate",
            "oncomplete",
            "CursorOn"
        }));
    }

    public virtual void SubmitName()
    {
        // An empty name sends nothing.
        if (nameLevelText.Text != string.Empty) editorTouchManager.SendMessage("CheckLevelSave");
    }

    public virtual void Main()
    {
    }
}
