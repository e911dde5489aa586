/*
 * Animates an electricity effect and switches its collider, skipping the animation while the game
 * controller reports a pause.
 */
using UnityEngine;

[System.Serializable]
public class electricity : MonoBehaviour {

	
	//Particle Stuff
	public GameObject dome;
	public GameObject electricityEffect;
	public ParticleSystem electricityParticles;
	
	public gc gc;
	
	public int update;
	public bool electricityPaused;
	
	public void  Start (){
		
		GameObject g;
		g = GameObject.Find("gameController");
		if (g != null)
			this.gc = (gc)g.GetComponent("gc");
			
		electricityPaused = false;
		// Starting at 3 makes the first unpaused fixed step pick a frame.
		update = 3;
	}

	public void  FixedUpdate (){
		if(!gc.gameplayPaused){
			if(update == 3){
				// Random.Range(0,3) gives 0, 1 or 2, so each axis offset is 0, 0.33 or 0.66,
				// selecting one cell of a 3 by 3 texture grid on every third step.
				electricityEffect.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.33f * Random.Range(0,3), 0.33f * Random.Range(0,3)));
				update = 0;
			}
			update++;
		}
	}
	
	public void  TurnOff (){
		this.collider.enabled = false;
		electricityEffect.active = false;
	}
	
	public void  TurnOn (){
		this.collider.enabled = true;
		// Unlike InitialTurnOn, this also asks the controller to check this cell with the value
		// 14.
		gc.CheckForCollision(14, (int)Mathf.Round(this.transform.position.x / 4), (int)Mathf.Round(this.transform.position.y / 7));
		electricityEffect.active = true;
	}
	
	public void  InitialTurnOn (){
		this.collider.enabled = true;
		electricityEffect.active = true;
	}
	
	public void  MoveCollider ( float  theOffset  ){
	}
	
	public void  PauseElectricity (){
	}
	
	public void  UnpauseElectricity (){
	}
}
