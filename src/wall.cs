/*
 * Breakable wall that swaps its intact model for a broken one and throws four debris pieces.
 * BreakWall hides the intact model, tells every object in contact that the collision is over, and
 * disables the collider. It then moves, spins and fades the debris once per frame. An iTween value
 * tween drives includeOffset from 1 to 0 over two seconds through UpdateOffset, and its completion
 * callback, StopDebris, ends the loop. OnCollisionEnter and OnCollisionExit keep up to three
 * touching objects in a packed stack with the newest in contact1.
 */
using System;
using UnityEngine;
using System.Collections;
[Serializable]
public class wall : MonoBehaviour
{
    /// <summary>
    /// The four debris pieces are hidden in Start and only shown while BreakWall runs.
    /// </summary>
    public GameObject debris01;

    public GameObject debris02;

    public GameObject debris03;

    public GameObject debris04;

    public GameObject wallIntact;

    public GameObject wallBroken;

    private bool tested;

    private float delayTest;

    /// <summary>
    /// Set to two seconds ahead when the wall breaks, the same length as the fade tween.
    /// </summary>
    private float debrisTime;

    /// <summary>
    /// Vertical step added every frame. Once the fading upward term drops below 0.7, the pieces
    /// fall.
    /// </summary>
    private float gravity;

    /// <summary>
    /// Per-piece displacement per frame, rolled once in Start. The x range is 0 to 0.3, y is 0.8 to
    /// 1.4 and z is 0.2 to 0.3, each scaled by includeOffset.
    /// </summary>
    private Vector3 debris01Offset;

    /// <summary>
    /// Degrees added to the piece's Euler angles every frame.
    /// </summary>
    private Vector3 debris01Rotate;

    private Vector3 debris02Offset;

    private Vector3 debris02Rotate;

    private Vector3 debris03Offset;

    private Vector3 debris03Rotate;

    private Vector3 debris04Offset;

    private Vector3 debris04Rotate;

    /// <summary>
    /// Keeps the BreakWall loop running, and only StopDebris clears it.
    /// </summary>
    private bool debrisActive;

    /// <summary>
    /// Current tween value, from 1 down to 0. It scales both the debris motion and the alpha.
    /// </summary>
    private float includeOffset;

    /// <summary>
    /// Objects currently touching the wall, packed from contact1 down with the newest first.
    /// </summary>
    private GameObject contact1;

    private GameObject contact2;

    private GameObject contact3;

    public gc gc;

    public virtual void Start()
    {
        debris01.active = false;
        debris02.active = false;
        debris03.active = false;
        debris04.active = false;
        wallBroken.active = false;
        tested = false;
        debrisActive = false;
        gravity = -0.7f;
        delayTest = Time.time + 1;
        // The float overload of Random.Range can return either end of the range.
        debris01Offset.x = UnityEngine.Random.Range(0, 0.3f);
        debris01Offset.y = UnityEngine.Random.Range(0.8f, 1.4f);
        debris01Offset.z = UnityEngine.Random.Range(0.2f, 0.3f);
        debris01Rotate.x = 0;
        // With integer arguments Random.Range excludes the maximum, so each spin axis gets 3, 4 or
        // 5 degrees per frame.
        debris01Rotate.y = UnityEngine.Random.Range(3, 6);
        debris01Rotate.z = UnityEngine.Random.Range(3, 6);
        debris02Offset.x = UnityEngine.Random.Range(0, 0.3f);
        debris02Offset.y = UnityEngine.Random.Range(0.8f, 1.4f);
        debris02Offset.z = UnityEngine.Random.Range(0.2f, 0.3f);
        debris02Rotate.x = 0;
        debris02Rotate.y = UnityEngine.Random.Range(3, 6);
        debris02Rotate.z = UnityEngine.Random.Range(3, 6);
        debris03Offset.x = UnityEngine.Random.Range(0, 0.3f);
        debris03Offset.y = UnityEngine.Random.Range(0.8f, 1.4f);
        debris03Offset.z = UnityEngine.Random.Range(0.2f, 0.3f);
        debris03Rotate.x = 0;
        debris03Rotate.y = UnityEngine.Random.Range(3, 6);
        debris03Rotate.z = UnityEngine.Random.Range(3, 6);
        debris04Offset.x = UnityEngine.Random.Range(0, 0.3f);
        debris04Offset.y = UnityEngine.Random.Range(0.8f, 1.4f);
        debris04Offset.z = UnityEngine.Random.Range(0.2f, 0.3f);
        debris04Rotate.x = 0;
        debris04Rotate.y = UnityEngine.Random.Range(3, 6);
        debris04Rotate.z = UnityEngine.Random.Range(3, 6);
    }

    public virtual void FixedUpdate()
    {
    }

    /// <summary>
    /// Called by iTween on each update with the current tweened value.
    /// </summary>
    public virtual void UpdateOffset(float newOffset)
    {
        includeOffset = newOffset;
    }

    /// <summary>
    /// The sign of theDirection sets which way along x all four pieces drift.
    /// </summary>
    public virtual IEnumerator BreakWall(int theDirection)
    {
        int direction = theDirection;
        debrisActive = true;
        debrisTime = Time.time + 2;
        // Eases from 1 to 0 over two seconds, calling UpdateOffset as it goes. Its oncomplete is
        // the only thing that sets debrisActive false, so the while loop below depends on this
        // tween finishing.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 2, "onupdate", "UpdateOffset", "easetype", "easeoutsine", "oncomplete", "StopDebris"));
        wallIntact.active = false;
        wallBroken.active = true;
        debris01.active = true;
        debris02.active = true;
        debris03.active = true;
        debris04.active = true;
        // Contacts are notified and emptied before the collider is switched off, so each touching
        // object gets CollisionCleared with the wall's rounded x.
        ClearContacts();
        collider.enabled = false;
        while (debrisActive)
        {
            // While gameplay is paused, the loop still yields each frame but moves nothing.
            if (!gc.gameplayPaused)
            {
                Vector3 position = debris01.transform.position;
                // Example: with offset x 0.2, direction -1 and includeOffset 0.5, the piece moves
                // -0.1 on x this frame. Pieces 1 and 4 move toward -z and pieces 2 and 3 toward
                // +z, so the debris spreads in depth.
                position.x = position.x + (direction * debris01Offset.x * includeOffset);
                position.z = position.z - (debris01Offset.z * includeOffset);
                // Vertical step is gravity plus the fading lift. With offset y 1.4 at full
                // strength the piece rises 0.7, and it starts falling once includeOffset drops
                // below 0.5.
                position.y = position.y + (gravity + (debris01Offset.y * includeOffset));
                debris01.transform.position = position;
                debris01.transform.eulerAngles = debris01.transform.eulerAngles + debris01Rotate;
                position = debris02.transform.position;
                position.x = position.x + (direction * debris02Offset.x * includeOffset);
                position.z = position.z + (debris02Offset.z * includeOffset);
                position.y = position.y + (gravity + (debris02Offset.y * includeOffset));
                debris02.transform.position = position;
                debris02.transform.eulerAngles = debris02.transform.eulerAngles + debris02Rotate;
                position = debris03.transform.position;
                position.x = position.x + (direction * debris03Offset.x * includeOffset);
                position.z = position.z + (debris03Offset.z * includeOffset);
                position.y = position.y + (gravity + (debris03Offset.y * includeOffset));
                debris03.transform.position = position;
                debris03.transform.eulerAngles = debris03.transform.eulerAngles + debris03Rotate;
                position = debris04.transform.position;
                position.x = position.x + (direction * debris04Offset.x * includeOffset);
                position.z = position.z - (debris04Offset.z * includeOffset);
                position.y = position.y + (gravity + (debris04Offset.y * includeOffset));
                debris04.transform.position = position;
                debris04.transform.eulerAngles = debris04.transform.eulerAngles + debris04Rotate;
                // Alpha is includeOffset times two. It reaches 1 when includeOffset is 0.5 and
                // falls to 0 as the tween ends, which fades the pieces out over the second half.
                debris01.renderer.material.color = new Color(1, 1, 1, includeOffset * 2);
                debris02.renderer.material.color = new Color(1, 1, 1, includeOffset * 2);
                debris03.renderer.material.color = new Color(1, 1, 1, includeOffset * 2);
                debris04.renderer.material.color = new Color(1, 1, 1, includeOffset * 2);
            }

            // One step per rendered frame. Step sizes are per frame and are not scaled by
            // deltaTime.
            yield return null;
        }

        debris01.active = false;
        debris02.active = false;
        debris03.active = false;
        debris04.active = false;
    }

    /// <summary>
    /// Shifts the existing entries down and puts the new object in contact1. A fourth simultaneous
    /// contact pushes out the old contact3.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (contact1 != null)
        {
            contact3 = contact2;
            contact2 = contact1;
            contact1 = collision.gameObject;
        }
        else
        {
            contact1 = collision.gameObject;
        }
    }

    /// <summary>
    /// Removes only the first slot that matches and moves the later slots up to keep the stack
    /// packed. An object that matches no slot leaves it unchanged.
    /// </summary>
    public virtual void OnCollisionExit(Collision collision)
    {
        if (contact1 == collision.gameObject)
        {
            contact1 = contact2;
            contact2 = contact3;
            contact3 = null;
        }
        else if (contact2 == collision.gameObject)
        {
            contact2 = contact3;
            contact3 = null;
        }
        else if (contact3 == collision.gameObject)
        {
            contact3 = null;
        }
    }

    /// <summary>
    /// Nested checks stop at the first empty slot. Because the stack stays packed, this still
    /// reaches every filled slot. Example: a wall at x 3.6 sends 4.
    /// </summary>
    public virtual void ClearContacts()
    {
        if (contact1 != null)
        {
            contact1.SendMessage("CollisionCleared", Mathf.RoundToInt(transform.position.x));
            if (contact2 != null)
            {
                contact2.SendMessage("CollisionCleared", Mathf.RoundToInt(transform.position.x));
                if (contact3 != null)
                {
                    contact3.SendMessage("CollisionCleared", Mathf.RoundToInt(transform.position.x));
                }
            }
        }

        contact1 = null;
        contact2 = null;
        contact3 = null;
    }

    /// <summary>
    /// iTween calls this when the fade tween completes, which lets BreakWall leave its loop and
    /// hide the debris.
    /// </summary>
    public virtual void StopDebris()
    {
        debrisActive = false;
    }

    public virtual void Main()
    {
    }
}
