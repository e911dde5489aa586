/*
 * Runs a meteor that waits beside a wobbling arrow and, once launched, flies horizontally,
 * smashing walls and doors and reporting robot and player hits. Start fetches gc from the
 * gameController object and turns the collider off until GoNow. From then on FixedUpdate moves the
 * root each physics step until DestroyMeteor idles it or it leaves the x range -20 to 120. Each
 * change in gc.gameplayPaused is passed once to the fire particles.
 */
using System;
using UnityEngine;

[Serializable]
public class meteor1 : MonoBehaviour
{
    public GameObject meteor;
    public GameObject arrow;
    public GameObject meteorFireLeft;
    public GameObject meteorFireRight;

    bool arrowOn;
    float arrowX;
    /// <summary>
    /// Static, so ChangeDirection steers every meteor1 at once; it holds 1 or -1 once set, and 0
    /// before that.
    /// </summary>
    [NonSerialized]
    public static int direction;
    int groupX;
    bool idle;

    public GameObject meteorExplosion;
    public ParticleSystem fireLeftParticles;
    public ParticleSystem fireRightParticles;
    public GameObject meteorDebris;

    public gc gc;

	public bool meteorPaused;

    public virtual void Start()
    {
        idle = true;
        arrowOn = true;
        groupX = (int) transform.position.x;
        meteorFireLeft.SetActiveRecursively(false);
        meteorFireRight.SetActiveRecursively(false);
        var gameControllerObject = GameObject.Find("gameController");
        if (gameControllerObject) gc = (gc)gameControllerObject.GetComponent("gc");
        collider.enabled = false;
		meteorPaused = false;
    }

    public virtual void FixedUpdate()
    {
		// meteorPaused makes pausing edge-triggered: the particles are paused or played once per
		// change of gc.gameplayPaused, not every step.
		if (gc.gameplayPaused) {
			if (!meteorPaused) {
				meteorPaused = true;
				PauseMeteor();
			}
		} else {
			if (meteorPaused){
				meteorPaused = false;
				UnpauseMeteor();
			}
	        
			if (idle) {
	            {
	                var angles = meteor.transform.eulerAngles;
	                angles.z = angles.z - 7.5f * direction;
	                meteor.transform.eulerAngles = angles;
	            }
	            // With groupX 40, the arrow x swings between 39.5 and 40.5.
	            float x = (Mathf.Sin(Time.time * 10) * 0.5f + groupX);
	
	            {
	                var position = arrow.transform.position;
	                position.x = x;
	                arrow.transform.position = position;
	            }
	        } else {
	            {
	                var position = transform.position;
	                // The meteor moves 0.2 units per physics step, which is 10 units a second at
	                // Unity's default 0.02-second step.
	                position.x = (transform.position.x + 0.2f * direction);
	                transform.position = position;
	            }
	            {
	                var angles = meteor.transform.eulerAngles;
	                angles.z = angles.z - 7.5f * direction;
	                meteor.transform.eulerAngles = angles;
	            }
	            // Deactivating the whole object hides it until something reactivates it.
	            if (transform.position.x > 120 || transform.position.x < -20 )
	            {
	                idle = true;
	                gameObject.SetActiveRecursively(false);
	            }
	        }
		}
    }

    public virtual void FaceRight()
    {
    }

    public virtual void FaceLeft()
    {
    }

    public virtual void GoNow()
    {
        // Collisions and triggers begin only here, because Start disabled the collider; direction
        // 1 lights the left fire, and any other value lights the right.
        arrow.SetActiveRecursively(false);
        collider.enabled = true;
        idle = false;
        if (direction == 1) meteorFireLeft.SetActiveRecursively(true);
        else meteorFireRight.SetActiveRecursively(true);
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // Names not listed are ignored; walls do not stop the meteor, and only a door destroys it.
        switch (collision.gameObject.name)
        {
        case "wall":
            gc.ShakeCamera(0.25f, 0.5f);
            collision.gameObject.SendMessage("BreakWall", direction);
            break;
        case "robot":
            collision.gameObject.BroadcastMessage("MeteorHitRobot", gameObject);
            break;
        case "player":
            collision.gameObject.BroadcastMessage("MeteorHitPlayer", gameObject);
            gc.PlayerFailed();
            break;
        case "door":
            gc.ShakeCamera(1f, 1);
            collider.enabled = false;
            collision.gameObject.SendMessage("BreakDoor", direction);
            DestroyMeteor();
            break;
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        switch (other.gameObject.name)
        {
        case "trigger":
            // The trigger's position maps to a cell using x/4 and y/7, rounded; a trigger at (16,
            // 14) reads tileData[4, 2, 1].
            gc.ProcessComputerPress(gc.tileData[(int) Mathf.Round(other.gameObject.transform.position.x / 4), (int) Mathf.Round(other.gameObject.transform.position.y / 7), 1]);
            other.gameObject.SendMessage("ActivateTrigger");
            break;
        }
    }

    public virtual void DestroyMeteor()
    {
        // The explosion spawns at z -1.5 and the debris at z 0; setting idle stops the root moving
        // in FixedUpdate, while the object itself stays active.
        Instantiate(meteorExplosion, new Vector3(transform.position.x, transform.position.y, -1.5f), Quaternion.identity);
        meteor.SetActiveRecursively(false);
        {
            // The left fire moves 2 units right and the right fire moves 2 units left.
            var position = meteorFireLeft.transform.position;
            position.x = (meteorFireLeft.transform.position.x + 2);
            meteorFireLeft.transform.position = position;
        }
        {
            var position = meteorFireRight.transform.position;
            position.x = (meteorFireRight.transform.position.x - 2);
            meteorFireRight.transform.position = position;
        }
        fireLeftParticles.Stop(true);
        fireRightParticles.Stop(true);
        idle = true;
        Instantiate(meteorDebris, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
    }

    public virtual void CollisionCleared(int theValue)
    {
    }

    public virtual void ChangeDirection(int newDirection)
    {
        // Any value other than 1 counts as -1; the arrow is mirrored by flipping its x scale.
        if (newDirection == 1)
        {
            direction = 1;
            {
                var scale = arrow.transform.localScale;
                scale.x = 1;
                arrow.transform.localScale = scale;
            }
        }
        else
        {
            direction = -1;
            {
                var scale = arrow.transform.localScale;
                scale.x = -1;
                arrow.transform.localScale = scale;
            }
        }
    }

    public virtual void PauseMeteor()
    {
        fireLeftParticles.Pause(true);
        fireRightParticles.Pause(true);
    }

    public virtual void UnpauseMeteor()
    {
        fireLeftParticles.Play(true);
        fireRightParticles.Play(true);
    }

    public virtual void Main()
    {
    }
}
