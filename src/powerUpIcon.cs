/*
 * Runs one pickup on the level grid. Start maps the pickup's world position to a tile and reads
 * its type from that tile's data. Each physics step then either freezes the base animation under
 * gc.gameplayPaused or resumes it, and animates the scrolling screen and the flare. When
 * collected, PlayAnim retires the pickup, and if the tile holds a duration, StartTimer runs an
 * iTween countdown. That countdown feeds UpdateTimer and finishes in Kill0Timer or Kill1Timer.
 * Timed effects share rows 9, 10 and 11 of gc.timers, and a single HUD object named timerPowerUp.
 */
using UnityEngine;

[System.Serializable]
public class powerUpIcon : MonoBehaviour {
	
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
	/// <summary>
	/// Read from layer 0 of the tile's data in Start; 23 and 24 pick the two robot effects handled
	/// in StartTimer and the kill callbacks.
	/// </summary>
	public int  powerUpType;
	/// <summary>
	/// Row of gc.timers (9, 10 or 11) that UpdateTimer writes the remaining time into; set by
	/// StartTimer.
	/// </summary>
	public int  group;
	public GameObject  decoyObject;
	/// <summary>
	/// Flips between 0 and 1 on each StartTimer so a restarted countdown gets the other iTween name
	/// and completion callback.
	/// </summary>
	private int  timerChoice;
	/// <summary>
	/// Kill0Timer and Kill1Timer act only while their flag is set, so clearing a flag makes that
	/// countdown's completion do nothing.
	/// </summary>
	private bool  timer0Active;
	private bool  timer1Active;
	private int  timerDuration;
	public gc  gc;
	public GameObject  gcObject;
	private int  tileX;
	private int  tileY;
	public bool  powerUpPaused;
	/// <summary>
	/// Animation speed saved when gameplay pauses and restored when it resumes.
	/// </summary>
	public float  powerUpSpeed;
	public GameObject  timerPowerUp;

	// Use this for initialization
	public virtual void  Start (){
		flare.active = false;
		timerObject.active = false;
		gcObject = GameObject.Find("gameController");
		gc = (gc) gcObject.GetComponent("gc");
		// Cells are 4 units wide and 7 tall; Mathf.Round sends halves to the even integer, so x =
		// 10 gives 2.5 and tile 2, while x = 14 gives 3.5 and tile 4.
		tileX = (int)Mathf.Round(gameObject.transform.position.x/4);
		tileY = (int)Mathf.Round(gameObject.transform.position.y/7);	
		powerUpType = gc.  tileData[tileX,tileY,0];
		powerUpPaused = false;
		powerUpSpeed = 0;
	}
	
	public virtual void  FixedUpdate (){
		if(gc.  gameplayPaused){
			if(!powerUpPaused){
				powerUpPaused = true;
				if(powerUpBase){
					// Saves only a nonzero speed, so a repeated pause never overwrites the saved
					// value with 0.
					if(powerUpBase.animation["Take 1"].speed != 0){
						powerUpSpeed = powerUpBase.animation["Take 1"].speed;
						powerUpBase.animation["Take 1"].speed = 0;
					}
				}					
			}		
		} else{
			if(powerUpPaused){
				powerUpPaused = false;
				if(powerUpBase){
					// A saved speed of 0 means nothing was saved, so the animation is left as it
					// is.
					if(powerUpSpeed != 0){
						powerUpBase.animation["Take 1"].speed = powerUpSpeed;
					}
				}						
			}
			if(powerUpScreen){
				// C# % keeps the sign, so at Time.time = 60 the offset is -12 % 10 = -2; the
				// texture scrolls at 0.2 per second.
				powerUpScreen.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0,Time.time*-0.2f%10));
			}
			
			if(flare.active){
				Vector3 flareAngles = flare.transform.eulerAngles;
				// Spins at 100 degrees per second and pulses both scale axes between 0.94 and
				// 1.06.
				flareAngles.z = 100*Time.time;
				flare.transform.eulerAngles = flareAngles;
				Vector3 flareScale = flare.transform.localScale;
				flareScale.x = 1+.06f*Mathf.Sin(5*Time.time);
				flare.transform.localScale = flareScale;
				flareScale = flare.transform.localScale;
				flareScale.y = 1+.06f*Mathf.Sin(5*Time.time);
				flare.transform.localScale = flareScale;
			}
		}
	}
	
	public virtual void  SelectScreen ( int theScreen  ){	
		// Values outside 0 to 6 leave the current _Detail texture unchanged.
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
	
	public virtual void  PlayAnim (){
		// Same cell as tileX and tileY, recomputed from the current position; layer 2 holds the
		// countdown length, used as seconds.
		timerDuration = gc.  tileData[(int)Mathf.Round(gameObject.transform.position.x/4),(int)Mathf.Round(gameObject.transform.position.y/7),2];
		if(timerDuration > 0){
			StartTimer();
		}
		TurnOffFlare();
		// Disabling the collider stops the pickup from being collected again while its base
		// animates out.
		collider.enabled = false;
		powerUpBase.animation.Play();		
		// UpdateiTween is an empty onupdate target; the tween only serves to call KillScreen after
		// 0.5 seconds.
		iTween.ValueTo(gameObject,iTween.Hash("from", 0,"to", 1,"time",0.5f,"onupdate","UpdateiTween","oncomplete","KillScreen"));
	}
	
	public virtual void  UpdateiTween ( object  theValue  ){}
	
	public virtual void  KillScreen (){
		Destroy(powerUpBase);
	}
	
	public virtual void  TurnOnFlare (){
		flare.active = true;
		Vector3 flareAngles = flare.transform.eulerAngles;
		flareAngles.z = 100*Time.time;
		flare.transform.eulerAngles = flareAngles;
		Vector3 flareScale = flare.transform.localScale;
		flareScale.x = 1+.06f*Mathf.Sin(5*Time.time);
		flare.transform.localScale = flareScale;
		flareScale = flare.transform.localScale;
		flareScale.y = 1+.06f*Mathf.Sin(5*Time.time);
		flare.transform.localScale = flareScale;
	}
	
	public virtual void  TurnOffFlare (){
		flare.active = false;
	}
	public virtual void  StartTimer (){
		timerDuration = gc.  tileData[tileX,tileY,2]+0;
		timerObject.active = true;
		timerObject.renderer.material.SetColor ("_Color", new Color (0.82f,0.82f,0.82f));
		timerObject.renderer.material.mainTextureOffset = new Vector2 (0,0);
		// The first call uses timer1. iTween.Stop(gameObject) stops every tween on this object,
		// ending the older countdown before the new one starts. Each value runs from the duration
		// to 0 over that many seconds, so UpdateTimer receives the seconds left.
		switch(timerChoice){
		case 0:
		timer1Active = true;
		timerChoice = 1;
			if(timer0Active){
				iTween.Stop(gameObject);	
			}
		iTween.ValueTo(gameObject,iTween.Hash("name","timer1","from", timerDuration,"to", 0,"time",timerDuration,"onupdate","UpdateTimer","onComplete","Kill1Timer"));
		break;
		case 1:
		timer0Active = true;
		timerChoice = 0;
			if(timer1Active){			
				iTween.Stop(gameObject);
			}
		iTween.ValueTo(gameObject,iTween.Hash("name","timer0","from", timerDuration,"to", 0,"time",timerDuration,"onupdate","UpdateTimer","onComplete","Kill0Timer"));
		break;		
		}	

		// Each timed branch follows the same steps. If its own row is 0, it clears the other two
		// rows and removes the existing HUD timer after passing it to UpdateTimerSlots. It then
		// creates a fresh timerPowerUp under the HUD camera showing screen 9, 10 or 11. Column 1
		// keeps the full duration and column 0 the time left.
		if(powerUpType == 23){	//scaredRobots
			gc.ScareRobots(gameObject);
			if(gc.timers[9,0] == 0){
				if(gc.timers[10,0] != 0 || gc.timers[11,0] != 0){
					gc.timers[10,0] = 0;
					gc.timers[11,0] = 0;
					GameObject deleteTimer = GameObject.Find("timerPowerUp");
					gcObject.SendMessage("UpdateTimerSlots", deleteTimer);
					Destroy(deleteTimer);
				}

				GameObject tPU = (GameObject) Instantiate(timerPowerUp,new Vector3(0,0,0),Quaternion.identity);
				tPU.name = "timerPowerUp";
				tPU.transform.parent = gc.hudCamera.transform;
				tPU.transform.position = new Vector3(0,0,0);
				tPU.SendMessage("SelectScreen", 9);
				
			}
			group = 9;
			gc.timers[9,0] = timerDuration;
			gc.timers[9,1] = timerDuration;
		}
		if(powerUpType == 24){	//sleepingRobots
			gc.EnterSleep(gameObject);
			if(gc.timers[10,0] == 0){
				if(gc.timers[9,0] != 0 || gc.timers[11,0] != 0){
					gc.timers[9,0] = 0;
					gc.timers[11,0] = 0;
					GameObject deleteTimer = GameObject.Find("timerPowerUp");
					gcObject.SendMessage("UpdateTimerSlots", deleteTimer);
					Destroy(deleteTimer);
				}

				GameObject tPU = (GameObject) Instantiate(timerPowerUp,new Vector3(0,0,0),Quaternion.identity);
				tPU.name = "timerPowerUp";
				tPU.transform.parent = gc.hudCamera.transform;
				tPU.transform.position = new Vector3(0,0,0);
				tPU.SendMessage("SelectScreen", 10);
				
			}
			group = 10;
			gc.timers[10,0] = timerDuration;
			gc.timers[10,1] = timerDuration;
		}
		// This branch depends on a decoy having been handed over by GetDecoy, not on powerUpType.
		if(decoyObject){
			gc.ShowDecoy(gameObject);	
			if(gc.timers[11,0] == 0){
				if(gc.timers[9,0] != 0 || gc.timers[10,0] != 0){
					gc.timers[9,0] = 0;
					gc.timers[10,0] = 0;
					GameObject deleteTimer = GameObject.Find("timerPowerUp");
					gcObject.SendMessage("UpdateTimerSlots", deleteTimer);
					Destroy(deleteTimer);
				}

				GameObject tPU = (GameObject) Instantiate(timerPowerUp,new Vector3(0,0,0),Quaternion.identity);
				tPU.name = "timerPowerUp";
				tPU.transform.parent = gc.hudCamera.transform;
				tPU.transform.position = new Vector3(0,0,0);
				tPU.SendMessage("SelectScreen", 11);
				
			}
			group = 11;
			gc.timers[11,0] = timerDuration;
			gc.timers[11,1] = timerDuration;
		}
				
	}
	
	public virtual void  UpdateTimer ( float currentDuration  ){
		float a = .82f;		
		// Brightness stays at 0.82 above 5 seconds left, blinks at sin(20t) from 5 down to 2.5,
		// and twice as fast at 2.5 or below, ranging from 0.2 to 1.0.
		if(currentDuration > 2.5f){
			if(!(currentDuration > 5)){
				a = (Mathf.Sin(Time.time*20)*.4f)+.6f;
			}
		} else{
			a = (Mathf.Sin(Time.time*40)*.4f)+.6f;
		}
		timerObject.renderer.material.SetColor ("_Color", new Color (a, a, a) );
		// Slides the texture from 0 to -0.5 as time runs out; with a 10 second duration and 4
		// seconds left, -0.5 × 0.6 = -0.3.
		timerObject.renderer.material.mainTextureOffset = new Vector2 (-.5f*(1-currentDuration/timerDuration), 0);
		// Writes the remaining time into the shared gc.timers row for this pickup's group (9, 10
		// or 11). The other code reads that row to tell whether a countdown is live, so a
		// countdown that KillAllTimers ended no longer writes it.
		if(timer0Active || timer1Active)
			gc.timers[group,0] = currentDuration;
	}
	
	/// <summary>
	/// Clearing both flags turns any later Kill0Timer or Kill1Timer call into a no-op and stops
	/// UpdateTimer writing gc.timers; here the decoy is destroyed at once rather than shrunk.
	/// </summary>
	public virtual void  KillAllTimers (){
		timer0Active = false;
		timerObject.active = false;
		timer1Active = false;
		timerObject.active = false;
		if(decoyObject){
			Destroy(decoyObject);	
		}
	}

	/// <summary>
	/// Completion callback of the timer0 countdown. It ends the effect only if that countdown is
	/// still current, then shrinks the decoy over 0.5 seconds and lets DestroyDecoy on this object
	/// remove it.
	/// </summary>
	public virtual void  Kill0Timer (){
		if(timer0Active){
			timer0Active = false;
			timerObject.active = false;
			if(powerUpType == 23){
				gc.UnscareRobots(gameObject);
			} 
			if(powerUpType == 24){
				gc.ExitSleep(gameObject);
			}
			if(decoyObject){
				iTween.ScaleTo(decoyObject,iTween.Hash("scale",new Vector3(0,0,0), "time",0.5f,"islocal",true,"easetype","easeinback","oncompletetarget",gameObject, "oncomplete","DestroyDecoy"));
				gc.HideDecoy(gameObject);
			}
			
		}
	}
	
	/// <summary>
	/// Mirror of Kill0Timer for the timer1 countdown.
	/// </summary>
	public virtual void  Kill1Timer (){
		if(timer1Active){
			timer1Active = false;
			timerObject.active = false;
			if(powerUpType == 23){
				gc.UnscareRobots(gameObject);
			} 
			if(powerUpType == 24){
				gc.ExitSleep(gameObject);
			}
			if(decoyObject){
				iTween.ScaleTo(decoyObject,iTween.Hash("scale",new Vector3(0,0,0), "time",0.5f,"islocal",true,"easetype","easeinback","oncompletetarget",gameObject, "oncomplete","DestroyDecoy"));
				gc.HideDecoy(gameObject);
			}			
		}
	}

	public virtual void  ShowHammer (){
		return;
	}
	
	/// <summary>
	/// Keeps the decoy hidden and turned 180 degrees about y until ShowDecoy places it.
	/// </summary>
	public virtual void  GetDecoy ( GameObject  theDecoy  ){
		decoyObject = theDecoy;
		decoyObject.active = false;
		Vector3 decoyAngles = decoyObject.transform.eulerAngles;
		decoyAngles.y = 180;
		decoyObject.transform.eulerAngles = decoyAngles;
	}
	
	/// <summary>
	/// Moves the decoy to the player's x, keeping y and z, and grows it from zero to its own scale
	/// over 0.5 seconds.
	/// </summary>
	public virtual void  ShowDecoy ( float  playerX  ){
		decoyObject.active = true;
		Vector3 decoyPosition = decoyObject.transform.position;
		decoyPosition.x = playerX;
		decoyObject.transform.position = decoyPosition;
		iTween.ScaleFrom(decoyObject,iTween.Hash("scale",new Vector3(0,0,0), "time",0.5f,"islocal",true,"easetype","easeoutback"));
	}
	
	public virtual void  DestroyDecoy (){
		Destroy(decoyObject);
	}
}
