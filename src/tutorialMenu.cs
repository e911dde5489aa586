/*
 * Shows a one-off tutorial panel over the HUD and removes it when tapped. Awake looks up scene
 * objects by name and opens a half-second window in which taps are ignored. Start points the
 * required ScreenRaycaster at the HUD camera so that taps hit HUD objects. ShowTutorialMenu picks
 * the panel text from a level code. A qualifying tap or setting killNow dismisses the panel:
 * fingerPressSquare is re-enabled, blackTransparent is hidden and this object is destroyed.
 * FindFingerPressSquare is a coroutine that waits until fingerPressSquare exists and then hides
 * it.
 */
using UnityScript;
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using Object = UnityEngine.Object;
using Math = System.Math;
using Array = System.Array;
using String = System.String;
using Random = System.Random;

[Serializable]
[RequireComponent(typeof(TapRecognizer))]
[RequireComponent(typeof(ScreenRaycaster))]
public class tutorialMenu : MonoBehaviour
{
    public Camera HUDcamera;

    public SpriteText tutorialText;

    public GameObject blackTransparent;

    public GameObject fingerPressSquare;

    public float delayInput;

    public GameObject directionController;

    public GameObject zoomGroup;

    /// <summary>
    /// When set, the next FixedUpdate dismisses the panel the same way a tap does.
    /// </summary>
    public bool killNow;

    public ScreenRaycaster ScreenRaycasterScript;

    public virtual void Awake()
    {
        killNow = false;
        fingerPressSquare = GameObject.Find("fingerPressSquare");
        // HUDcamera is assigned only if an object named HUD_camera exists; otherwise it keeps its
        // serialized value.
        if (GameObject.Find("HUD_camera")) HUDcamera = GameObject.Find("HUD_camera").camera;
        blackTransparent = GameObject.Find("blackTransparent");
        directionController = GameObject.Find("directionController");
        zoomGroup = GameObject.Find("zoomGroup");
        // Taps up to this time are ignored, e.g. a panel created at 12.0 s accepts taps only after
        // 12.5 s.
        delayInput = Time.time + 0.5f;
    }

    public virtual void Start()
    {
        // Replaces the first raycast camera, so Cameras must already hold at least one entry.
        ScreenRaycasterScript.Cameras[0] = HUDcamera;
    }

    public virtual void FixedUpdate()
    {
        if (killNow)
        {
            fingerPressSquare.active = true;
            blackTransparent.active = false;
            // The two objects are reset first, because this component can no longer do it once
            // destroyed.
            Destroy(gameObject);
        }
    }

    public virtual void OnEnable()
    {
    }

    public virtual void OnDisable()
    {
    }

    public virtual void ShowTutorialMenu(string level)
    {
        // Logs the code, then sets the text for the listed codes; any other code leaves
        // tutorialText unchanged.
        print("tutorial level:" + level);
        {
            if (level == "b01l01") tutorialText.Text = "place pods in their matching holders.";
            else if (level == "b01l02") tutorialText.Text = "ROBOTS\n\nRobots will follow you up and down as you move from floor to floor.";
            else if (level == "b01l04") tutorialText.Text = "POD TUBES\n\nYou can't carry pods on ladders. Use the pod tubes to move them from floor to floor.";
            else if (level == "b01l08") tutorialText.Text = "JET TUBES\n\nUnlike pod tubes, jet tubes allow you to carry pods from floor to floor.";
            else if (level == "b01l10") tutorialText.Text = "Computers control same colored items. Look for flashing indicators to see what they control.";
            else if (level == "b01l13") tutorialText.Text = "Some computers have a timer. When the timer runs out, the corresponding items switch back.";
            else if (level == "b01l16") tutorialText.Text = "Smoking computers will break after one use.";
            else if (level == "b01l42") tutorialText.Text = "Doors are great for keeping things in and keeping things out.\n\nAlso, watch out for dormant robots!";
            else if (level == "b01l44") tutorialText.Text = "Automatic triggers are activated by anything that passes through them.\n\nFlashing triggers will short out after one use.";
            else if (level == "b01l46") tutorialText.Text = "Transporters allow you to jump to areas that are not normally accessible";
            else if (level == "b01l48") tutorialText.Text = "Power-ups are one use items that you can trigger.  Try out the hammer power-up.\n\nAlso, hiding places are a perfect tool for dodging robots.";
            else if (level == "b01l50") tutorialText.Text = "Zappers are great for taking out robots.\n\nJust make sure you don't get too close or you'll get zapped as well!";
            else if (level == "b01l53") tutorialText.Text = "Moving sidewalks allow you to move in only one direction.  Watch the wheel to find which direction it's moving.";
            else if (level == "b01l57") tutorialText.Text = "Crushers make quick work of nearby robots.\n\nBut they'll do the same to you!";
            else if (level == "b01l62") tutorialText.Text = "Magnet power-ups will strand a robot until another robot frees it.";
            else if (level == "b01l66") tutorialText.Text = "Activate the 'arm pod' power up when holding a pod.  The pod will explode when it makes contact with a wall or other object.";
            else if (level == "b01l72") tutorialText.Text = "Meteors are great for taking out robots and walls.  They will also disable doors.";
            else if (level == "b01l78") tutorialText.Text = "The sleeping power-up will freeze robots in their tracks and allow you to pass right through them for a short time.";
            else if (level == "b01l83") tutorialText.Text = "The decoy power-up will make robots ignore you completely and only chase the decoy for a short time.";
        }
    }

    public virtual void OnTap(TapGesture gesture)
    {
        {
            GameObject objectSelected = gesture.Selection;
            // A tap counts only if it hit an object and delayInput has passed.
            if (objectSelected && !(Time.time <= delayInput))
            {
                string selectedName = objectSelected.name;
                // Tapping the panel, the dark backdrop or the controller square dismisses the
                // panel; taps on anything else are ignored.
                if (selectedName == "tutorialMenu" || selectedName == "blackTransparent" || selectedName == "controllerSquare")
                {
                    fingerPressSquare.active = true;
                    blackTransparent.active = false;
                    Destroy(gameObject);
                }
            }
        }
    }

    public IEnumerator FindFingerPressSquare()
    {
        // Polls once per frame until an object with that name exists, then hides it; if none ever
        // appears, the loop runs until the coroutine is stopped.
        while (!fingerPressSquare)
        {
            yield return null;
            fingerPressSquare = GameObject.Find("fingerPressSquare");
        }
        fingerPressSquare.active = false;
    }
}
