/*
 * Runs a computer tile: flickers its button texture once a second, runs a countdown timer for its
 * group through iTween, and breaks when hit if it is one-use. StartTimer writes the group's
 * remaining and full time into gc.timers and, if no timer of the group was running, calls
 * gc.ProcessComputerPress and adds a HUD icon; otherwise it aborts the running timers of other
 * computers in the group. UpdateTimer and the Kill callbacks keep gc.timers in step, and
 * FixedUpdate pauses smoke and flare with gameplay.
 */
using UnityEngine;
[System.Serializable]
public class computer : MonoBehaviour {
	public gc gc;
	public GameObject buttons;
	public GameObject computerObject;
	public GameObject screenObject;
	public GameObject brokenComputerObject;
	public GameObject flare;
	public GameObject computerExplosion;
	public GameObject smoke;
	public ParticleSystem smokeParticles;
	public computerScreen screenObjectScript;
	public GameObject timerObject;
	public AudioClip keyboardSound;
	public Texture snowTexture;
	public GameObject stopwatchObject;
	public GameObject playerObject;
	
	private int timerChoice;
	private bool timer0Active;
	private bool timer1Active;
	private int timerDuration;
	
	public int group;
	public bool oneUse;
	
	public int xPos;
	public int yPos;
	
	public float updateButtonsNow;
	
	public bool computerPaused;
	
	public GameObject timerIcon;
	
	// Use this for initialization
	public void Start () {
		GameObject gcObject;
        gcObject = GameObject.Find("gameController");
        gc = (gc)gcObject.GetComponent("gc");
		
		timerChoice = 0;
		timer0Active = false;
		timer1Active = false;
		timerObject.active = false;
		flare.active = false;
		updateButtonsNow = Time.time + 1;
		brokenComputerObject.active = false;
		computerPaused = false;
	}
	
	public void FixedUpdate () {
		if (gc.gameplayPaused)
		{
			if (!computerPaused)
				PauseComputer();
		}
		else if (updateButtonsNow < Time.time || updateButtonsNow == -1)
		{
			// This branch also handles resuming from pause; at updateButtonsNow -1, set when a
			// one-use computer breaks, it runs every step without rescheduling, as -1 is below
			// Time.time.
			if (computerPaused)
				UnpauseComputer();
			
			if (updateButtonsNow != -1)
				updateButtonsNow = Time.time + 1;
			
			// Each axis gets one of five offsets: 0, 0.2, 0.4, 0.6 or 0.8.
			buttons.renderer.material.mainTextureOffset = new Vector2(Random.Range(0,5) * 2.0f/10.0f,Random.Range(0,5) * 2.0f/10.0f);
		}
	}
	
	public void TurnOnFlare ()
	{
		flare.active = true;
		
		float newFlareAngle = Time.time * 100;
		
		Vector3 flareAngles = flare.transform.eulerAngles;
		flareAngles.z = newFlareAngle;
		flare.transform.eulerAngles = flareAngles;
		
		float flareScale = 1 + 0.06f * Mathf.Sin(5 * Time.time);
		
		Vector3 flareLocalScale = flare.transform.localScale;
		flareLocalScale.x = flareScale;
		flare.transform.localScale = flareLocalScale;
		
		flareScale = 1 + 0.06f * Mathf.Sin(5 * Time.time);
		
		flareLocalScale = flare.transform.localScale;
		flareLocalScale.y = flareScale;
		flare.transform.localScale = flareLocalScale;
	}
	
	public void TurnOffFlare ()
	{
		flare.active = false;
	}
	
	public void UpdateScreenColor (int theColor)
	{
		screenObjectScript.UpdateColor(theColor);
	}
	
	public void StartTimer(int duration)
	{
		stopwatchObject.active = false;
		
		timerDuration = duration;
		
		timerObject.active = true;
		timerObject.renderer.material.SetColor("_Color", new Color(0.82f,0.82f,0.82f));
		timerObject.renderer.material.mainTextureOffset = new Vector2(0,0);
		
		// Tween name and completion callback alternate between calls, and iTween.Stop on this
		// object ends the earlier tween first.
		if (timerChoice == 0)
		{
			timer1Active = true;
			timerChoice = 1;
			
			if (timer0Active)
			{
				iTween.Stop(gameObject);
			}
			iTween.ValueTo(gameObject, iTween.Hash("name","timer1","from", timerDuration, "to", 0, "time", timerDuration,
				"onupdate", "UpdateTimer","onComplete","Kill1Timer"));
		}
		else
		{
			timer0Active = true;
			timerChoice = 0;
			
			if (timer1Active)
			{
				iTween.Stop(gameObject);
			}
			iTween.ValueTo(gameObject, iTween.Hash("name","timer0","from", timerDuration, "to", 0, "time", timerDuration,
				"onupdate", "UpdateTimer","onComplete","Kill0Timer"));
		}
		
		// Zero means no timer of this group is running, so the group's press is processed and a
		// HUD icon in the group colour is added; otherwise other computers of the group, with the
		// group stored positive or negated and a positive third tileData value, get AbortTimer.
		if (gc.timers[group,0] == 0)
		{
			gc.ProcessComputerPress(group);
			
			GameObject timerIconClone = (GameObject)Instantiate(timerIcon, new Vector3(0,0,0), Quaternion.identity);
			
			timerIconClone.transform.parent = gc.hudCamera.transform;
			
			timerIconClone.transform.position = new Vector3(0,0,0);
			
			timerIconClone.SendMessage("UpdateColor", group);
		}
		else
		{
			for (int i = 0; i < gc.totalX; i++) {
				for (int j = 0; j < gc.totalY; j++) {
					if (gc.tileData[i,j,0] == 7 || gc.tileData[i,j,0] == -7) {
						if (gc.tileData[i,j,1] == group || gc.tileData[i,j,1] == -group) {
							if (gc.tileData[i,j,2] > 0) {
								if (xPos != i || yPos != j)
									gc.tileObject[i,j].SendMessage("AbortTimer");
							}
						}
					}
				}
			}
		}
		
		// Slot 0 counts down through UpdateTimer; slot 1 keeps the full duration.
		gc.timers[group,0] = timerDuration;
		gc.timers[group,1] = timerDuration;
	}
	
	public void UpdateTimer(float currentDuration)
	{
		float timerLevel = 0.82f;
		
		// Above 5 s left the timer is steady grey; from 5 down to 2.5 it blinks with sin(20t) and
		// at or below 2.5 with sin(40t), ranging from 0.2 to 1.
		if (!(currentDuration > 2.5f))
			timerLevel = Mathf.Sin(Time.time * 40) * 0.4f + 0.6f;
		else if (!(currentDuration > 5))
			timerLevel = Mathf.Sin(Time.time * 20) * 0.4f + 0.6f;
		
		
		timerObject.renderer.material.SetColor("_Color", new Color(timerLevel,timerLevel,timerLevel));
		
		// The offset slides from 0 to -0.5 as time runs out, e.g. a 10 s timer with 5 s left gives
		// -0.25.
		timerObject.renderer.material.mainTextureOffset = new Vector2(-0.5f * (1 - currentDuration / timerDuration),0);
		
		gc.timers[group,0] = currentDuration;
	}
	
	public void Kill0Timer()
	{
		// Skipped if AbortTimer already hid the timer; otherwise the group press is processed
		// again and slot 0 is reset, so the next StartTimer counts as a fresh start.
		if (timerObject.active) {
			if (!oneUse)
				stopwatchObject.active = true;
			
			timer0Active = false;
			
			timerObject.active = false;
			gc.ProcessComputerPress(group);
			
			gc.timers[group,0] = 0;
		}
	}
	
	public void Kill1Timer()
	{
		if (timerObject.active) {
			if (!oneUse)
				stopwatchObject.active = true;
			
			timer1Active = false;
			
			timerObject.active = false;
			gc.ProcessComputerPress(group);
			
			gc.timers[group,0] = 0;
		}
	}
	
	/// <summary>
	/// Neither calls gc.ProcessComputerPress nor resets gc.timers, since the StartTimer that aborts
	/// this one takes over the group's timer.
	/// </summary>
	public void AbortTimer () {
		iTween.Stop(gameObject);
		iTween.Stop(gameObject);
		
		if (!oneUse)
			stopwatchObject.active = true;
		
		timer0Active = false;
		timer1Active = false;
		
		timerObject.active = false;
	}
	
	public void ShowSmoke()
	{
		smoke.SetActiveRecursively(true);
	}
	
	public void HideSmoke()
	{
		smoke.SetActiveRecursively(false);
	}
	
	public void ShowStopwatch()
	{
		stopwatchObject.active = true;
	}
	
	public void HideStopwatch()
	{
		stopwatchObject.active = false;
	}
	
	public void PlayHitAnimation()
	{
		// A one-use computer breaks: an explosion appears at its tile centre (x*4, y*7+3.5), the
		// broken model is shown, the tile is marked -7 with its group negated and the collider is
		// turned off; the sound plays on every hit.
		if (oneUse)
		{
			Instantiate (computerExplosion, new Vector3(xPos * 4, yPos * 7 + 3.5f,2), transform.rotation);
			computerObject.active = false;
			screenObject.active = false;
			buttons.active = false;
			brokenComputerObject.active = true;
			updateButtonsNow = -1;
			playerObject.BroadcastMessage("UpdateDisabledComputer", gameObject);
			gc.tileData[xPos,yPos,0] = -7;
			gc.tileData[xPos,yPos,1] = gc.tileData[xPos,yPos,1] * -1;
			collider.enabled = false;
			flare.active = false;
			smoke.SetActiveRecursively(false);
		}
		audio.Play();
	}
	
	public void AddPlayerObject(GameObject player)
	{
		playerObject = player;
	}
	
	public void PauseComputer()
	{
		computerPaused = true;
		smokeParticles.Pause(true);
		
		if (flare.active)
			flare.SendMessage ("PauseFlare");
	}
	
	public void UnpauseComputer()
	{
		computerPaused = false;
		smokeParticles.Play(true);
		
		if (flare.active)
			flare.SendMessage ("UnpauseFlare");
	}
}
