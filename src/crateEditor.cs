/*
 * Drives how a crate looks in the level editor. Awake picks out the material whose name contains
 * "core", tints it red and sets the status to standing. Start looks up the game controller and the
 * player, but only when an object named "gameController" exists. FixedUpdate scrolls the core and
 * main textures on every physics step. UpdateColor stores a group number and recolours the core to
 * match it.
 */
using UnityEngine;

[System.Serializable]
public class crateEditor : MonoBehaviour
{
	public int id;
	private int standing;
	private int fallingDown = 1;
	private int fallingUp = 2;
	private int locked = 3;
	public int crateStatus;
	public float tubeSpeed;
	private Material coreMaterial;
	/// <summary>
	/// Random start for the core scroll, drawn in Start from 1 to 1000, so crates placed together
	/// do not scroll in step.
	/// </summary>
	public float offset;
	
	public bool grounded = true;
	public int group;
	private GameObject currentGap;
	
	public gc gc;
	public GameObject shadow;

	public GameObject lockingBeam;
	private gapBeam gapBeamScript;
	
	public GameObject robotOwner;
	public robotController robotOwnerScript;
	
	public bool owned;
	public bool hittingEdge;
	public bool hittingCrate;
	
	public bool stuck;
	public string touchingStuckCrate = "";
	public crate stuckCrateScript;
	
	public playerController playerScript;
	public int crateX;
	public int crateY;

	
	public GameObject crateExplosion;
	
	public void Awake(){
		// If several materials contain "core" in their name, the last match is the one kept.
		foreach(Material m in renderer.materials){
			if(m.name.Contains("core")){
				coreMaterial = m;
			}
		}
		
		coreMaterial.color = new Color(0.8f, 0f, 0f);

		crateStatus = standing;
		touchingStuckCrate = "";
	}	
	
	public void Start () 
	{
		GameObject checkGC = GameObject.Find("gameController");
		if(checkGC != null){
			gc = (gc) checkGC.GetComponent("gc");
			GameObject player = GameObject.Find("player");
			playerScript = (playerController)player.GetComponent("playerController");
		}
		
		offset = Random.Range(1f,1000f);
	}
	
	public void Update () 
	{

	}
		
	public void FixedUpdate () 
	{
		
		// Both axes wrap with % 10, and a negative product keeps a negative remainder. For
		// example, at time 2 with offset 0, x is -1 and y is -6.
		coreMaterial.SetTextureOffset("_MainTex", new Vector2((Time.time + offset) * -0.5f % 10, (Time.time + offset) * -3 % 10));
		renderer.material.SetTextureOffset("_MainTex", new Vector2(Time.time * 0.5f % 10, 0));
		
	}

	public void UpdateColor(int newGroup){
		group = newGroup;
		
		// Groups 0 to 8 each have a colour, and group 0 is the same red set in Awake. Any other
		// number still changes group but keeps the current colour.
		switch(group){
			case 0:
				coreMaterial.color = new Color(0.8f, 0f, 0f);
				break;
				
			case 1:
				coreMaterial.color = new Color(0f, 0.84f, 0f);
				break;
			
			case 2:
				coreMaterial.color = new Color(0.05f, 0f, 1);
				break;
			
			case 3:
				coreMaterial.color = new Color(0.86f, 0.89f, 0f);
				break;
				
			case 4:
				coreMaterial.color = new Color(0.64f, 0f, 0.84f);
				break;
			
			case 5:
				coreMaterial.color = new Color(0f, 0.8f, 0.84f);
				break;

			case 6:
				coreMaterial.color = new Color(0.82f, 0.82f, 0.82f);
				break;
				
			case 7:
				coreMaterial.color = new Color(0.39f, 0.39f, 0.39f);
				break;
			
			case 8:
				coreMaterial.color = new Color(1f, 0.6f, 0f);
				break;
		}
	}	
}
