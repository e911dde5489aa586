/*
 * Shows a frame rate on the attached GUIText with two decimals. Each shown value is the average
 * over a window of about updateInterval seconds.
 */
using System;
using UnityEngine;
[Serializable]
public class fps : MonoBehaviour
{
    public float updateInterval;

    private float accum;

    private int frames;

    private float timeleft;

    public fps()
    {
        // Half-second averaging window by default, which can be overridden in the inspector.
        updateInterval = 0.5f;
    }

    public virtual void Start()
    {
        // Without a GUIText the component disables itself, so Update never writes to a missing
        // component.
        if (!guiText)
        {
            print("FramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }

        timeleft = updateInterval;
    }

    public virtual void Update()
    {
        timeleft = timeleft - Time.deltaTime;
        // Each frame adds the instantaneous rate scaled by timeScale. At 60 fps, deltaTime is
        // about 0.0167, so each frame adds 60. After 0.5 s, about 30 frames give 1800 / 30 =
        // 60.00.
        accum = accum + (Time.timeScale / Time.deltaTime);
        ++frames;
        if (timeleft <= 0)
        {
            guiText.text = string.Empty + (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }
    }

    public virtual void Main()
    {
    }
}
