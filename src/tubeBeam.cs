/*
 * Scrolls a tube's beam texture and its arrow texture while gameplay is not paused. The sign of
 * direction sets the beam's scroll direction and flips the arrows vertically through the texture
 * scale.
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
public class tubeBeam : MonoBehaviour
{
    public int direction;

    public GameObject arrows;

    public gc gc;

    public float offsetX;

    public float offsetY;

    public tubeBeam()
    {
        // Default of -1; a serialized value, if one is set, replaces it.
        direction = -1;
    }

    public virtual void Awake()
    {
        gc = (gc)GameObject.Find("gameController").GetComponent("gc");
    }

    public virtual void Start()
    {
        arrows.renderer.material.SetTextureScale("_MainTex", new Vector2(1, direction));
    }

    public virtual void FixedUpdate()
    {
        if (!gc.gameplayPaused)
        {
            // Offsets build up on each physics step; with direction -1, x falls by 0.001 and y
            // rises by 0.009 per step, and % 10 keeps each within (-10, 10).
            offsetX = (offsetX + (0.001f * direction)) % 10;
            offsetY = (offsetY + (-0.009f * direction)) % 10;
            renderer.material.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
            arrows.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, (Time.time * -2.5f) % 10));
        }
    }

    public virtual void ReverseDirection()
    {
        direction = -direction;
        arrows.renderer.material.SetTextureScale("_MainTex", new Vector2(1, direction));
    }

    public virtual void SetDirection(int theDirection)
    {
        // Sets only the scroll sign; the arrow flip is applied in Start and ReverseDirection, so
        // calling this before Start gets both.
        direction = theDirection;
    }
}
