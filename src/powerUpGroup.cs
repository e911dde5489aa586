/*
 * Shows one active power-up icon in a HUD slot list held on the gc component and drives its
 * countdown bar. Start places the icon in the slot after the highest filled one. FixedUpdate reads
 * this group's entry in gc.timers to shrink the bar and flash it as time runs low. When the time
 * reaches 0, the icon hands itself to gameController's UpdateTimerSlots and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class powerUpGroup : MonoBehaviour
{
   public GameObject powerUpScreen;
   public GameObject timerObject;
   public Texture scaredRobotsScreen;
   public Texture sleepingRobotsScreen;
   public Texture decoyScreen;
   public gc gc;
   public GameObject gcObject;
   public int group;
   
   public virtual void Awake ()
   {
      // An object named "gameController" with a gc component must exist, or the GetComponent call
      // on a null object throws.
      gcObject = GameObject.Find("gameController");
      gc = (gc)gcObject.GetComponent("gc");
   }
   
   public virtual void Start ()
   {
      // Scans slots 10 down to 0. The first filled slot i puts this icon at i+1, e.g. with slots 0
      // and 1 filled it goes to slot 2. With no slot filled it takes slot 0, and 11 is the highest
      // slot reachable.
      for (int i = 10; i >= 0; --i)
      {
         if (gc.timerSlots[i])
         {
            gc.timerSlots[i+1] = gameObject;
            PositionIcon(i+1);
            break;
         }
         else if (i == 0)
         {
            gc.timerSlots[0] = gameObject;
            PositionIcon(0);
         }
      }
      this.transform.localRotation = new Quaternion(0, 180, 0, 0);
   }
   
   public virtual void FixedUpdate ()
   {
      // Brightness stays at 0.82 above 5 seconds left. At 5 or less it pulses between 0.2 and 1.0
      // (sin × 0.4 + 0.6), and at 2.5 or less it pulses twice as fast.
      float brightness = 0.82F;
      if (gc.timers[group,0] <= 2.5F)
      {
         brightness = Mathf.Sin(Time.time*40)*0.4F+0.6F;
      }
      else if (gc.timers[group,0] <= 5)
      {
         brightness = Mathf.Sin(Time.time*20)*0.4F+0.6F;
      }
      timerObject.renderer.material.SetColor("_Color", new Color(brightness, brightness, brightness));
      // [group,0] is the remaining time and [group,1] the total. The offset is -0.5 × the used
      // fraction, e.g. 5 of 20 left gives -0.375; full time gives 0 and none left gives -0.5.
      timerObject.renderer.material.mainTextureOffset = new Vector2(-0.5F*(1-gc.timers[group,0]/gc.timers[group,1]), 0);
      if (gc.timers[group,0] == 0)
      {
         gcObject.SendMessage("UpdateTimerSlots", gameObject);
         Destroy(gameObject);
      }
   }
   
   /// <summary>
   /// Screen values 9, 10 and 11 choose a texture; any other value only sets group.
   /// </summary>
   public virtual void SelectScreen (int theScreen)
   {
      group = theScreen;
      if (theScreen == 9)
      {
         powerUpScreen.renderer.material.SetTexture("_Detail", scaredRobotsScreen);
      }
      else if (theScreen == 10)
      {
         powerUpScreen.renderer.material.SetTexture("_Detail", sleepingRobotsScreen);
      }
      else if (theScreen == 11)
      {
         powerUpScreen.renderer.material.SetTexture("_Detail", decoyScreen);
      }
   }
   
   /// <summary>
   /// Slots 0–5 form a column at x 0.302 and slots 6–11 a column at x 0.234, each stepping down
   /// 0.04 from y 0.255. Any other value leaves the position unchanged.
   /// </summary>
   public virtual void PositionIcon (int newPosition)
   {
      if (newPosition == 0)
      {
         transform.localPosition = new Vector3(0.302F, 0.255F, 0.99F);
      }
      else if (newPosition == 1)
      {
         transform.localPosition = new Vector3(0.302F, 0.215F, 0.99F);
      }
      else if (newPosition == 2)
      {
         transform.localPosition = new Vector3(0.302F, 0.175F, 0.99F);
      }
      else if (newPosition == 3)
      {
         transform.localPosition = new Vector3(0.302F, 0.135F, 0.99F);
      }
      else if (newPosition == 4)
      {
         transform.localPosition = new Vector3(0.302F, 0.095F, 0.99F);
      }
      else if (newPosition == 5)
      {
         transform.localPosition = new Vector3(0.302F, 0.055F, 0.99F);
      }
      else if (newPosition == 6)
      {
         transform.localPosition = new Vector3(0.234F, 0.255F, 0.99F);
      }
      else if (newPosition == 7)
      {
         transform.localPosition = new Vector3(0.234F, 0.215F, 0.99F);
      }
      else if (newPosition == 8)
      {
         transform.localPosition = new Vector3(0.234F, 0.175F, 0.99F);
      }
      else if (newPosition == 9)
      {
         transform.localPosition = new Vector3(0.234F, 0.135F, 0.99F);
      }
      else if (newPosition == 10)
      {
         transform.localPosition = new Vector3(0.234F, 0.095F, 0.99F);
      }
      else if (newPosition == 11)
      {
         transform.localPosition = new Vector3(0.234F, 0.055F, 0.99F);
      }
   }
   
   public virtual void Main ()
   {
   }
}
