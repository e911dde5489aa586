/*
 * Keeps this object at the player's local position each physics step, once the player has been
 * found.
 */
using System;
using Boo.Lang;
using System.Collections;
using UnityEngine;

[Serializable]
public class microphone : MonoBehaviour
{
    public GameObject player;

    public virtual void Awake()
    {
        StartCoroutine(FindPlayer());
    }

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        if (player != null) transform.localPosition = player.transform.localPosition;
    }

    public virtual IEnumerator FindPlayer()
    {
        // Polls GameObject.Find once per frame until an object named player exists.
        for (; player == null; )
        {
            player = GameObject.Find("player");
            yield return null;
        }
    }

    public virtual void Main()
    {
    }
}
