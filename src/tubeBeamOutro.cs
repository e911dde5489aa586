/*
 * Scrolls the tube texture over time, taking the sign of the vertical speed from direction.
 * ReverseDirection and SetDirection accept the same calls as tubeBeam but leave direction
 * unchanged.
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
public class tubeBeamOutro : MonoBehaviour
{
    public int direction;

    public GameObject tube;

    public tubeBeamOutro()
    {
        direction = -1;
    }

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        // With direction -1, the offset moves +0.25 in x and +0.5 in y per second of game time.
        tube.renderer.material.SetTextureOffset("_MainTex", new Vector2((Time.time * 0.25f) % 10, (Time.time * -0.5f * direction) % 10));
    }

    public virtual void ReverseDirection()
    {
    }

    public virtual void SetDirection(int theDirection)
    {
    }
}
