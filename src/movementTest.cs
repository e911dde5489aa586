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
            var oldPosition = transform.position;
            var position = oldPosition;
            position.x = (transform.position.x + movement * Time.deltaTime);
            transform.position = position;
        }
    }

    public virtual void Main()
    {
    }
}
