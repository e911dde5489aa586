/*
 * Declares a serializable Unity component whose only method, Main, has no body.
 */
using System;
using UnityEngine;
[Serializable]
public class z_deletemeFilter : MonoBehaviour
{
    public virtual void Main()
    {
    }
}
