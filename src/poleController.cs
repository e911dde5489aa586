/*
 * Animates a climbable pole and its scrolling arrow overlay in the direction field, +1 for up and
 * -1 for down. GoUp, GoDown and ReverseDirection change direction and then call UpdateAnimation,
 * which flips the arrow texture vertically and sets the pole clip speed to the same sign.
 */
using UnityEngine;

[System.Serializable]
public class poleController : MonoBehaviour
{
   public int direction;
   public int poleType;
   public gc gc;
   public GameObject pole;
   public GameObject arrows;
   public Material arrowTexture;
   private int xPos;
   private int yPos;
   
   public poleController ()
   {
      direction = -1;
   }
   
   public virtual void Awake ()
   {
      arrowTexture = arrows.renderer.material;
   }
   
   public virtual void Start ()
   {
      UpdateAnimation();
      // Grid coordinates assume 4 units per column and 7 per row, e.g. x 8.2 gives 2.
      xPos = (int)Mathf.Round(transform.position.x/4);
      yPos = (int)Mathf.Round(transform.position.y/7);
   }
   
   public virtual void FixedUpdate ()
   {
      // Scrolls the arrows at 2 texture units per second, wrapped with % 10.
      arrowTexture.SetTextureOffset("_MainTex", new Vector2(0, (Time.time * -2) % 10));
   }
   
   public virtual void GoUp ()
   {
      direction = 1;
      UpdateAnimation();
   }
   
   public virtual void GoDown ()
   {
      direction = -1;
      UpdateAnimation();
   }
   
   public virtual void UpdateAnimation ()
   {
      arrowTexture.SetTextureScale("_MainTex", new Vector2(1, direction));
      // poleType 3 uses the half-pole clip.
      if (poleType == 3)
      {
         pole.animation["climbingPoleHalf"].speed = direction;
      }
      else
      {
         pole.animation["climbingPole"].speed = direction;
      }
   }
   
   public virtual void ReverseDirection ()
   {
      direction = -direction;
      UpdateAnimation();
   }
   
   public virtual void Main ()
   {
   }
}
