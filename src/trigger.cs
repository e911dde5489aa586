/*
 * Drives a trigger beam's look. Its texture scrolls while gameplay runs, and a one-shot trigger
 * flickers its alpha and shows a shorting effect. ActivateTrigger plays a sound and starts an
 * iTween flash that calls UpdateFlash or UpdateFlashOneShot on each step and a matching Finish
 * method at the end. While gc.gameplayPaused is set, FixedUpdate does nothing else, a one-shot
 * trigger's shorting effect is hidden, and it is shown again on resume.
 */
using UnityScript;
using UnityScript.Lang;
using System;
using Boo.Lang;
using UnityEngine;
using Object = UnityEngine.Object;
using Math = System.Math;
using Array = System.Array;
using String = System.String;
using Random = System.Random;

[System.Serializable]
public class trigger : MonoBehaviour
{
    public bool oneShot;

    public float brightness;

    public GameObject triggerShorting;

    /// <summary>
    /// Start time used as the phase origin of the flicker.
    /// </summary>
    private float timeBase;

    public GameObject triggerBeam;

    public gc gc;

    public bool triggerPaused;

    public virtual void Start()
    {
        timeBase = Time.time;
        gc = (gc)GameObject.Find("gameController").GetComponent("gc");
        triggerPaused = false;
    }

    public virtual void Update()
    {
    }

    public virtual void FixedUpdate()
    {
        if (gc.gameplayPaused)
        {
            // triggerPaused makes the pause and resume branches run only once per transition, not
            // on every step.
            if (!triggerPaused)
            {
                triggerPaused = true;
                if (oneShot) triggerShorting.active = false;
            }
            return;
        }
        if (triggerPaused)
        {
            triggerPaused = false;
            if (oneShot) triggerShorting.active = true;
        }
        triggerBeam.renderer.material.SetTextureOffset("_MainTex", new Vector2((Time.time * 0.25f) % 10, (Time.time * 0.25f) % 10));
        if (oneShot)
        {
            // |sin(pi*t)| repeats every second; with 0.1 added and clamped, alpha runs from 0.1 at
            // t=0 up to a cap of 0.34, e.g. t=0.5 gives 1.1, clamped to 0.34.
            brightness = Mathf.Clamp(Mathf.Abs(Mathf.Sin((Time.time - timeBase) * 3.1415927f)) + 0.1f, 0, 0.34f);
            triggerBeam.renderer.material.SetColor("_TintColor", new Vector4(0, 0.2f, 0.55f, brightness));
        }
    }

    public virtual void TurnOnFlicker()
    {
        oneShot = true;
        triggerShorting.active = true;
    }

    public virtual void TurnOffFlicker()
    {
        oneShot = false;
        triggerShorting.active = false;
    }

    public virtual void ActivateTrigger()
    {
        audio.Play();
        if (oneShot)
        {
            // Clearing oneShot before the tween keeps FixedUpdate from overwriting the flash
            // colour with the flicker, and removing the collider keeps the trigger from firing
            // again.
            oneShot = false;
            Destroy(gameObject.collider);
            iTween.ValueTo(gameObject, iTween.Hash("from", 0.5f, "to", 0, "time", 0.25f, "onupdate", "UpdateFlashOneShot", "onComplete", "FinishFlashOneShot"));
        }
        else iTween.ValueTo(gameObject, iTween.Hash("from", 0.5f, "to", 0, "time", 0.25f, "onupdate", "UpdateFlash", "onComplete", "FinishFlash"));
    }

    public virtual void UpdateFlash(float brightness)
    {
        // Adds the tweened value to the base tint (0, 0.2, 0.55) with alpha fixed at 0.34; at 0.5
        // this gives (0.5, 0.7, 1.05).
        triggerBeam.renderer.material.SetColor("_TintColor", new Vector4(brightness, brightness + 0.2f, brightness + 0.55f, 0.34f));
    }

    public virtual void UpdateFlashOneShot(float brightness)
    {
        // Alpha is 0.68 times the value, so it fades from 0.34 at 0.5 to 0 at the end of the
        // tween.
        triggerBeam.renderer.material.SetColor("_TintColor", new Vector4(brightness, brightness + 0.2f, brightness + 0.55f, brightness * 0.68f));
    }

    public virtual void FinishFlash()
    {
        triggerBeam.renderer.material.SetColor("_TintColor", new Vector4(0, 0.2f, 0.55f, 0.34f));
    }

    public virtual void FinishFlashOneShot()
    {
        triggerBeam.renderer.material.SetColor("_TintColor", new Vector4(0, 0.2f, 0.55f, 0));
        triggerShorting.active = false;
    }
}
