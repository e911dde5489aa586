/*
 * Shows a pickup screen with no gameplay logic. Each physics step it scrolls the screen texture,
 * and it swaps the _Detail texture by index, with no pause, flare, timer or decoy handling. Start
 * still maps the position to a 4-by-7 tile cell.
 */
using UnityEngine;

[System.Serializable]
public class powerUpIconEditor : MonoBehaviour {
	
	public GameObject  powerUpScreen;
	public GameObject  powerUpBase;
	public Texture  armCrateScreen;
	public Texture  hammerScreen;
	public Texture  scaredRobotsScreen;
	public Texture  sleepingRobotsScreen;
	public Texture  magnetScreen;
	public Texture  decoyScreen;
	public Texture  robotToCrateScreen;
	public GameObject  flare;
	public GameObject  timerObject;
	public int  powerUpType;
	public GameObject  decoyObject;
	private int  timerChoice;
	private bool  timer0Active;
	private bool  timer1Active;
	private int  timerDuration;
	private int  tileX;
	private int  tileY;
	

	// Use this for initialization
	public virtual void  Start (){
		tileX = (int)Mathf.Round(gameObject.transform.position.x/4);
		tileY = (int)Mathf.Round(gameObject.transform.position.y/7);	
	}
	
	public virtual void  FixedUpdate (){
		if(powerUpScreen){
			// No pause flag is checked, so the scroll keeps running at 0.2 per second at all
			// times.
			powerUpScreen.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0,Time.time*-0.2f%10));
		}
	}
	
	public virtual void  SelectScreen ( int  theScreen  ){	
		// Indices 0 to 6 pick a texture; any other value changes nothing.
		switch(theScreen){
		case 0:
		powerUpScreen.renderer.material.SetTexture("_Detail", armCrateScreen);
		break;
		case 1:
		powerUpScreen.renderer.material.SetTexture("_Detail", hammerScreen);
		break;
		case 2:
		powerUpScreen.renderer.material.SetTexture("_Detail", scaredRobotsScreen);
		break;
		case 3:
		powerUpScreen.renderer.material.SetTexture("_Detail", sleepingRobotsScreen);
		break;
		case 4:
		powerUpScreen.renderer.material.SetTexture("_Detail", magnetScreen);
		break;
		case 5:
		powerUpScreen.renderer.material.SetTexture("_Detail", decoyScreen);
		break;
		case 6:
		powerUpScreen.renderer.material.SetTexture("_Detail", robotToCrateScreen);
		break;
		}
	}	
	
}
