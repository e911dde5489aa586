/*
 * Animates a conveyor's gear and belt while gc.gameplayPaused is false. Both are driven by
 * direction, which stays 0 and leaves them still until ReverseDirection sets it.
 */
using System;
using UnityEngine;

[Serializable]
public class movingFloor : MonoBehaviour
{
    public GameObject gear;
    public GameObject belt;

    int group;
    int direction;

    public gc gc;

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
		if (!gc.gameplayPaused) {
        {
                var angles = gear.transform.eulerAngles;
                angles.z = (gear.transform.eulerAngles.z + -3 * direction) % 360;
                gear.transform.eulerAngles = angles;
            }
            // C# % keeps the sign of the left operand, so at Time.time 8 with direction 1 the
            // offset is -14 % 10 = -4.
            belt.renderer.material.SetTextureOffset("_MainTex", new Vector2(Time.time * -1.75f * direction % 10, 0));
		}
    }

    public virtual void ReverseDirection(int newDirection)
    {
        direction = newDirection;
    }

    public virtual void Main()
    {
    }
}
