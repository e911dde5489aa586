/*
 * Drives a menu-scene character through running, climbing, typing and idle states by stepping its
 * transform's position and Y rotation a fixed amount each physics tick in FixedUpdate, according
 * to which bool flags are set. StartRunning and the climb coroutines set those flags and start
 * animations, and FixedUpdate then moves and turns the character until an x bound or a height ends
 * the move. While ClimbNow runs, passing local height 3 starts StartLoad, which loads the next
 * scene asynchronously and shows its progress as a percentage. playerDirection is static, so every
 * instance shares it.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class playerMM : MonoBehaviour
{
   public AudioClip ladderSound;
   public bool climbing;
   public bool loading;
   public GameObject loadingText;
   public SpriteText loadingPercentText;
   public bool running;
   public bool typing;
   public bool idle;
   /// <summary>
   /// Sign of the vertical step in FixedUpdate: 1 climbs up, -1 climbs down.
   /// </summary>
   public int climbDirection;
   public GameObject shadow;
   public AudioClip footstepSound;
   /// <summary>
   /// Set to +1 or -1 by StartRunning and multiplied into the 0.2-per-tick horizontal step.
   /// </summary>
   [System.NonSerialized]
   public static int playerDirection;
   
   public virtual void Awake ()
   {
      climbing = false;
      running = false;
      idle = false;
      loading = false;
      climbDirection = 1;
   }
   
   /// <summary>
   /// Vector3 is a struct, so each of these helpers reads the whole vector, changes one axis and
   /// writes it back.
   /// </summary>
   private void SetEulerY (float y)
   {
      Vector3 angles = transform.eulerAngles;
      angles.y = y;
      transform.eulerAngles = angles;
   }
   
   private void SetPositionX (float x)
   {
      Vector3 position = transform.position;
      position.x = x;
      transform.position = position;
   }
   
   private void SetPositionY (float y)
   {
      Vector3 position = transform.position;
      position.y = y;
      transform.position = position;
   }
   
   public virtual void FixedUpdate ()
   {
      if (climbing && idle)
      {
         // Turns 24 degrees per tick toward 0 from the nearer side, and snaps to 0 when a step
         // wraps past it, e.g. 20 - 24 reads back as 356, which is above 180, so the angle is set
         // to 0.
         if (Mathf.Floor(transform.eulerAngles.y) != 0)
         {
            if (transform.eulerAngles.y <= 180)
            {
               SetEulerY(transform.eulerAngles.y-24);
               if (transform.eulerAngles.y > 180)
               {
                  SetEulerY(0);
               }
            }
            else
            {
               SetEulerY(transform.eulerAngles.y+24);
               if (transform.eulerAngles.y < 180)
               {
                  SetEulerY(0);
               }
            }
         }
      }
      if (running)
      {
         SetPositionX(transform.position.x+playerDirection*0.2f);
         // Turns 12 degrees per tick toward 270. At exactly 0 the angle jumps to 350 so the
         // following steps count down (350, 338 … 278, then 266 snaps to 270) instead of adding 12
         // the long way round.
         if (playerDirection == 1 && Mathf.Floor(transform.eulerAngles.y) != 270)
         {
            if (transform.eulerAngles.y == 0)
            {
               SetEulerY(350);
            }
            else if (transform.eulerAngles.y > 270)
            {
               SetEulerY(transform.eulerAngles.y-12);
               if (transform.eulerAngles.y < 270)
               {
                  SetEulerY(270);
               }
            }
            else
            {
               SetEulerY(transform.eulerAngles.y+12);
               if (transform.eulerAngles.y > 270)
               {
                  SetEulerY(270);
               }
            }
         }
         // Subtracts 12 per tick. A step that wraps below 0 reads back near 360 and is snapped to
         // 90, e.g. 0 becomes 348 and then 90.
         if (playerDirection == -1 && Mathf.Floor(transform.eulerAngles.y) != 90)
         {
            SetEulerY(transform.eulerAngles.y-12);
            if (Mathf.Floor(transform.eulerAngles.y) > 90)
            {
               SetEulerY(90);
            }
         }
         // Running is bounded to x between -12 and -8. The left bound switches to typing and the
         // right bound to idle, clamping x to that bound.
         if (transform.position.x < -12)
         {
            running = false;
            typing = true;
            SetPositionX(-12);
            animation.CrossFade("typing", 0.3F);
         }
         if (transform.position.x > -8)
         {
            running = false;
            idle = true;
            SetPositionX(-8);
            animation.CrossFade("idleHQ", 0.3F);
         }
      }
      if (climbing)
      {
         // Vertical motion needs the climbing clip to be playing; each tick moves 0.1 in
         // climbDirection.
         if (animation.IsPlaying("climbing"))
         {
            SetPositionY(transform.position.y + climbDirection * 0.1F);
         }
         // While climbing, the character turns to face 180 in 12-degree steps.
         if (Mathf.Floor(transform.eulerAngles.y) != 180)
         {
            SetEulerY(transform.eulerAngles.y+12);
            if (Mathf.Floor(transform.eulerAngles.y) > 180)
            {
               SetEulerY(180);
            }
         }
      }
      if (typing && Mathf.Floor(transform.eulerAngles.y) != 180)
      {
         SetEulerY(transform.eulerAngles.y+24);
         if (Mathf.Floor(transform.eulerAngles.y) > 180)
         {
            SetEulerY(180);
         }
      }
   }
   
   /// <summary>
   /// Waits until local y reaches 6. The loading flag makes StartLoad start only once, although the
   /// height check above 3 runs every frame. This coroutine does not start the climbing clip, and
   /// FixedUpdate only moves the character while that clip plays.
   /// </summary>
   public virtual IEnumerator ClimbNow ()
   {
      climbing = true;
      climbDirection = 1;
      while (transform.localPosition.y < 6)
      {
         if (transform.localPosition.y > 3 && !(loading))
         {
            loading = true;
            StartCoroutine_Auto(StartLoad());
         }
         yield return null;
      }
      climbing = false;
   }
   
   /// <summary>
   /// Plays the climbing clip in reverse and waits until local y is at or below 7. y is then set to
   /// exactly 7, because the 0.1 steps can overshoot. Finally the character is put at x -8 facing 0
   /// with the idle clip.
   /// </summary>
   public virtual IEnumerator ClimbDownNow ()
   {
      shadow.active = false;
      climbDirection = -1;
      animation.Play("climbing");
      animation["climbing"].speed = -1;
      climbing = true;
      while (transform.localPosition.y > 7)
      {
         yield return null;
      }
      Vector3 localPosition = transform.localPosition;
      localPosition.y = 7;
      transform.localPosition = localPosition;
      climbing = false;
      SetPositionX(-8);
      SetEulerY(0);
      animation.CrossFade("idleHQ", 0.1F);
      shadow.active = true;
   }
   
   /// <summary>
   /// Faces 180 at once, climbs until local y reaches 16, then stops every animation.
   /// </summary>
   public virtual IEnumerator ClimbUpNow ()
   {
      shadow.active = false;
      climbDirection = 1;
      animation.Play("climbing");
      animation["climbing"].speed = 1;
      SetEulerY(180);
      climbing = true;
      while (transform.localPosition.y < 16)
      {
         yield return null;
      }
      climbing = false;
      animation.Stop();
   }
   
   public virtual void PlayFootStepSound ()
   {
      // The pitch varies by up to 5% either way, so repeated steps do not sound identical.
      audio.pitch = Random.Range(0.95F, 1.05F);
      audio.PlayOneShot(footstepSound);
   }
   
   public virtual IEnumerator StartLoad ()
   {
      AsyncOperation async;
      // A PlayerPrefs flag marks the first run: the first time it is set and "intro" loads; after
      // that "loader" loads.
      if (PlayerPrefs.GetInt("introPlayed", 0) == 1)
      {
         async = Application.LoadLevelAsync("loader");
      }
      else
      {
         PlayerPrefs.SetInt("introPlayed", 1);
         async = Application.LoadLevelAsync("intro");
      }
      loadingText.SetActiveRecursively(true);
      while (!async.isDone)
      {
         // Progress runs from 0 to 1 and is shown as a rounded percentage, e.g. 0.456 shows "46%".
         loadingPercentText.Text = string.Empty + Mathf.RoundToInt(async.progress*100) + "%";
         yield return null;
      }
   }
   
   public virtual void PlayLadderSound ()
   {
      audio.pitch = Random.Range(0.95F, 1.05F);
      audio.PlayOneShot(ladderSound);
   }
   
   /// <summary>
   /// Clearing climbing and typing stops those branches in FixedUpdate from turning the character
   /// while it runs.
   /// </summary>
   public virtual void StartRunning (int dir)
   {
      running = true;
      climbing = false;
      typing = false;
      animation.CrossFade("running", 0.1F);
      playerDirection = dir;
   }
   
   public virtual void Main ()
   {
   }
}
