/*
 * Spins the meteor child in place for a demo, with no movement, collisions or pause handling.
 */
using System;
using UnityEngine;

[Serializable]
public class meteorDemoversion : MonoBehaviour
{
    public GameObject meteor; // the main object
    public GameObject arrow;
    public GameObject meteorFireLeft;
    public GameObject meteorFireRight;
    bool arrowOn;
    float arrowX;
    public int direction;
    int groupX;
    bool idle;

    public GameObject meteorExplosion;
    public ParticleSystem fireLeftParticles;
    public ParticleSystem fireRightParticles;
    public GameObject meteorDebris;

    public gc gc;

    public bool meteorPaused;
    public AudioClip hitDoorSound;

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {        {
            var angles = meteor.transform.eulerAngles;
            // Subtracting 7.5 degrees every physics step always turns the same way, 375 degrees a
            // second at the default 0.02-second step; unlike meteor1, it is not scaled by
            // direction.
            angles.z = angles.z - 7.5f;
            meteor.transform.eulerAngles = angles;
        }
    }

    public virtual void Main()
    {
    }
}
