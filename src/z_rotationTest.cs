/*
 * Declares a Unity component holding a GUIText reference, with Start, FixedUpdate and Main methods
 * that have no bodies.
 */
using System;
using UnityEngine;
[Serializable]
public class z_rotationTest : MonoBehaviour
{
    public GUIText theText;
    public virtual void Start()
    {
    }
    
    public virtual void FixedUpdate()
    {
    }

    public virtual void Main()
    {
    }
}
