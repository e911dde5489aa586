/*
 * A MonoBehaviour whose constructor, Start, Update, RequestPurchase and Main all have empty
 * bodies, so its own code does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class fullGameStatus : MonoBehaviour
{
    public fullGameStatus()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void RequestPurchase()
    {
    }

    public virtual void Main()
    {
    }
}
