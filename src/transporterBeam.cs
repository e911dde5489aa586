/*
 * Spins the beam about its vertical axis by adding two degrees to its Euler y angle on every
 * physics step.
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
public class transporterBeam : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        float yValue = transform.rotation.eulerAngles.y + 2;
        // The rotation is copied, edited through its Euler angles and assigned back, because
        // transform.rotation returns a copy of the struct.
        Quaternion myRotation = transform.rotation;
        Vector3 theEulers2 = myRotation.eulerAngles;
        theEulers2.y = yValue;
        myRotation.eulerAngles = theEulers2;
        transform.rotation = myRotation;
    }
}
