/*
 * Shows a scrolling beam renderer while at least one contact is counted. AddContact and
 * RemoveContact keep the count, showing the renderer at one and hiding it at zero. FixedUpdate
 * scrolls its texture while gameplay is not paused.
 */
using System;
using UnityEngine;

[Serializable]
public class gapBeam : MonoBehaviour
{
    public int totalContacts;

    public gc gc;

    public gapBeam()
    {
    }

    public virtual void Start() =>
        renderer.enabled = false;

    public virtual void FixedUpdate()
    {
        if (!gc.gameplayPaused)
        {
            // The offset grows 0.1 per second and wraps at 10; at time 105 it is 10.5 % 10 = 0.5.
            var pos = new Vector2(0, Time.time * 0.1f % 10);

            renderer.material.SetTextureOffset("_MainTex", pos);
        }
    }

    public virtual void AddContact()
    {
        totalContacts++;
        if (totalContacts == 1)
        {
            FadeIn();
        }
    }

    public virtual void RemoveContact()
    {
        totalContacts--;
        // Clamping stops extra removals from driving the count negative, so the next AddContact
        // still reaches one and shows the beam.
        if (totalContacts < 0)
        {
            totalContacts = 0;
        }

        if (totalContacts == 0)
        {
            FadeOut();
        }
    }

    public virtual void FadeIn() =>
        renderer.enabled = true;

    public virtual void FadeOut() =>
        renderer.enabled = false;

    public virtual void UpdateFade(float theAlpha) => renderer.material.SetColor("_TintColor", new Vector4(0.36f, 0.42f, 0.21f, theAlpha));

    public virtual void Main()
    {
    }
}
