/*
 * Scrolls the mirror's texture diagonally over time. It also passes taps on this transporter to
 * the scene's touchInput component, handing over its own game object so the receiver knows which
 * transporter was tapped.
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
public class transporter : MonoBehaviour
{
    public virtual void Start()
    {
        touchInputScript = (touchInput)GameObject.Find("touchInput").GetComponent("touchInput");
    }

    public virtual void FixedUpdate()
    {
        // The % 10 keeps both offset coordinates bounded instead of growing with Time.time.
        mirror.renderer.material.SetTextureOffset("_MainTex", new Vector2((Time.time * 0.1f) % 10, (Time.time * 0.25f) % 10));
    }

    public virtual void TappedTransporter()
    {
        touchInputScript.TappedTransporter(gameObject);
    }

    public GameObject mirror;

    public touchInput touchInputScript;
}
