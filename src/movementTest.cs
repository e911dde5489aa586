/*
 * Slides the object along x at movement units per second, frame-rate independent through
 * Time.deltaTime; negative values move it left.
 */
using System;
using UnityEngine;

[Serializable]
public class movementTest : MonoBehaviour
{
    public float movement;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {        {
            var position = transform.position;
            position.x = (transform.position.x + movement * Time.deltaTime);
            transform.position = position;
        }
    }

    public virtual void Main()
    {
    }
}
