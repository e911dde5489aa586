/*
 * When the component wakes, it starts a coroutine that sends a web request for a text file and
 * waits until the download finishes.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
[Serializable]
public class adTest : MonoBehaviour
{
    public virtual void Awake()
    {
        StartCoroutine(AdCheck());
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator AdCheck()
    {
        string url = "http://www.game-studio.example/titanic/ads.txt";
        var www = new WWW(url);
        // Yielding the WWW object suspends the coroutine until the request completes or fails.
        yield return www;
    }

    public virtual void Main()
    {
    }
}
