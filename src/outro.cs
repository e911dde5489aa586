/*
 * Plays a scripted ending as numbered scenes 1 to 7: NextScene increments currentScene and runs
 * the matching StartScene method. Timing inside a scene comes from iTween tweens whose oncomplete
 * names a method on this object, so a tween's delay plus time is the moment that method fires.
 * Each ShowMenu method scales in a menu and then calls CanAdvanceNow to show the continue message,
 * and a tap on it calls NextScene. Scene 5 ends from FixedUpdate when the tube has dropped, scene
 * 6 ends when its camera tween completes, and scene 7 ends in MoveToPath. Escape or joystick
 * button 4 jump straight to ReturnToLoader.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

/// <summary>
/// Unity adds these components to the same object if they are missing when this script is attached
/// in the editor.
/// </summary>
[RequireComponent(typeof(ScreenRaycaster))]
[RequireComponent(typeof(TapRecognizer))]

[System.Serializable]
public class outro : MonoBehaviour 
{
	/// <summary>
	/// Scene number from 1 to 7; FixedUpdate animates only scenes 2 and 5, and NextScene ignores
	/// values above 7.
	/// </summary>
	public int currentScene;
	
	public GameObject sky;
	public GameObject scene1;
	public GameObject scene2;
	public GameObject mothership;
	/// <summary>
	/// Swapped with mothershipMaterialDark on the ship's renderer by ShipLightsOn and ShipLightsOff
	/// to make its lights flicker.
	/// </summary>
	public Material mothershipMaterial;
	public Material mothershipMaterialDark;
	
	public GameObject cameraObject;
	
	public GameObject menu1;
	public GameObject menu2;
	public GameObject menu3;
	public GameObject menu4;
	
	public GameObject musicObject;
	public GameObject cheersObject;
	
	/// <summary>
	/// Set true by CanAdvanceNow once a menu has scaled in, and reset to false when scenes 2 to 5
	/// start.
	/// </summary>
	public bool canAdvance;
	
	/// <summary>
	/// 1 means the player runs toward the tube and 2 means it climbs down; this drives the scene 5
	/// branch of FixedUpdate.
	/// </summary>
	public int playerStatus;
	public GameObject player;
	public GameObject tube;
	
	public GameObject loadingObject;
	public SpriteText loadingText;
	
	public AudioClip powerDownSound;
	public AudioClip powerUpSound;
	public AudioClip keyboardSound;
	public AudioClip engineSound;
	
	public AudioClip menuMove;
	public AudioClip menuSelect;
	/// <summary>
	/// Gates the input in Update, the animation in FixedUpdate and the taps in OnTap. Start sets it
	/// true, and no shown code clears it.
	/// </summary>
	public bool menuActive;
	
	public GameObject continueMessage;
	public joystick joystick;
	public bool button1Down;
	/// <summary>
	/// Remembers that button 4 is held, so holding it triggers ReturnToLoader only once.
	/// </summary>
	public bool button4Down;
	
	public void  OnEnable() {
	}
	
	public void  OnDisable() {
	}		
	
	public void  Start() 
	{
		// Restores full listener volume at the start of the sequence.
		AudioListener.volume= 1;
		
		// This camera pose is the scene 1 view, and StartScene3 and StartScene6 return to the same
		// values.
		cameraObject.transform.position= new Vector3(-6.309478f,0.5122417f,-74.77272f);
		cameraObject.transform.eulerAngles= new Vector3(357.6007f,11.62122f,0.3661194f);
		canAdvance= false;
		menuActive= true;
		
		playerStatus= 1;
		
		// Only scene 1 is visible at first; the menus and continue message stay hidden until their
		// tweens show them.
		scene1.SetActiveRecursively(true);
		scene2.SetActiveRecursively(false);
		menu1.SetActiveRecursively(false);
		menu2.SetActiveRecursively(false);
		menu3.SetActiveRecursively(false);
		menu4.SetActiveRecursively(false);
		continueMessage.SetActiveRecursively(false);
		
		currentScene= 1;
		
		button1Down= false;
		button4Down= false;
		
		// Called directly rather than through NextScene, because NextScene increments currentScene
		// before it dispatches.
		StartScene1();
	}
	
	public void  Update() 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			StartCoroutine(ReturnToLoader());
		
		if (menuActive)
			if (joystick.button4) 
			{
				// Acts only on the press edge; the else below resets the flag once the button is
				// released.
				if (!button4Down) 
				{
					button4Down= true;
					audio.PlayOneShot(menuSelect);
					StartCoroutine(ReturnToLoader());
				}
			}
			else button4Down= false;
	}
	
	public void  FixedUpdate() 
	{
		if (menuActive) 
		{
			switch (currentScene) 
			{
				case 2:
					// Scrolls the sky horizontally. For example, at 30 s the offset is 1.5, and it
					// wraps back to 0 every 200 s.
					float mod= Time.time * .05f % 10;
					sky.renderer.material.SetTextureOffset("_MainTex", new Vector2(mod,0));
					break;
					
				case 5:
					switch (playerStatus)
					{
						// run
						case 1:
							// Turns the player's yaw 12 degrees per physics step toward 270 and
							// clamps it so it cannot overshoot. For example, 300 goes to 288, then
							// 276, then 270, and 0 climbs by 12 until it clamps at 270.
							Vector3 angles= player.transform.localEulerAngles;
							if 
							(
								angles.y > 270
							)
							{
								angles.y= angles.y - 12;
								if (angles.y < 270)
									angles.y= 270;
							}
							else 
							{
								angles.y= angles.y + 12;
								if (angles.y > 270)
									angles.y= 270;
							}
							player.transform.localEulerAngles= angles;
									
							Vector3 position= player.transform.localPosition;
							// Moves the player 0.002 per physics step until x reaches -0.198, then
							// switches to the climb.
							position.x = position.x + .002f;
							player.transform.localPosition= position;
							if ( player.transform.localPosition.x >= -.198f)
							{
								player.audio.Play();
								// Starts the player's sound and fades it to silence over 2 s as
								// the descent animation begins.
								iTween.AudioTo(player, iTween.Hash("volume", 0, "time", 2, "easetype", "easeoutsine"));
								playerStatus= 2;
								
								player.animation.CrossFade("downTube", .3f);
							}
							break;
							
						// climb down
						case 2:
							// Lowers the tube by 0.125 per step and the player by 0.00075 per
							// step. NextScene fires when the tube reaches 0.3, and because
							// currentScene then becomes 6, this branch stops running.
							Vector3 tubePosition= tube.transform.localPosition;
							tubePosition.y = tubePosition.y - .125f;
							tube.transform.localPosition= tubePosition;
							Vector3 playerPosition= player.transform.localPosition;
							playerPosition.y = playerPosition.y - .00075f;
							player.transform.localPosition= playerPosition;
							
							if (tube.transform.localPosition.y <= .3f)
								NextScene();
							break;
					}
					break;
			}
		}
	}	
	
	/// <summary>
	/// Increments first and then dispatches, so each call starts the following scene.
	/// </summary>
	public void  NextScene() 
	{
		currentScene++;
		
		switch (currentScene) 
		{
			case 2:
				StartScene2();
				break;
				
			case 3:
				StartScene3();
				break;
				
			case 4:
				StartScene4();
				break;
				
			case 5:
				StartScene5();
				break;
				
			case 6:
				StartScene6();
				break;
				
			case 7:
				StartScene7();
				break;
		}
	}
	
	/// <summary>
	/// Fades in over 0.5 s. The ValueTo timers below all have a 0.5 s delay, so they fire at 1.5 s
	/// (power-down sound, lights off), 1.6 s (on), 1.75 s (off) and 2.25 s (menu 1).
	/// </summary>
	public void  StartScene1() 
	{
		iTween.CameraFadeAdd();
		iTween.CameraFadeFrom(iTween.Hash("amount", 1f, "time", .5f));
		
		iTween.AudioFrom(mothership, iTween.Hash("volume", 0, "time", .5f));
		
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1, "delay", .5f, "onupdate", "iTweenTimer", "oncomplete", "SoundPowerDown"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1, "delay", .5f, "onupdate", "iTweenTimer", "oncomplete", "ShipLightsOff"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1.1f, "delay", .5f, "onupdate", "iTweenTimer", "oncomplete", "ShipLightsOn"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1.25f, "delay", .5f, "onupdate", "iTweenTimer", "oncomplete", "ShipLightsOff"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1.75f, "delay", .5f, "onupdate", "iTweenTimer", "oncomplete", "ShowMenu1"));
	}
	
	/// <summary>
	/// Switches to scene 2 and fades the cheering in from 0 to 0.6 over 1 s through CheersVolume.
	/// </summary>
	public void  StartScene2() 
	{
		canAdvance= false;
		continueMessage.SetActiveRecursively(false);
		
		scene1.SetActiveRecursively(false);
		menu1.SetActiveRecursively(false);
		
		scene2.SetActiveRecursively(true);
		
		// set camera to new position
		cameraObject.transform.position= new Vector3(-4.020885f,-.9254119f,-7.853508f);
		cameraObject.transform.eulerAngles= new Vector3(342.2f,20.3f,0);
		
		cheersObject.audio.Play();
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", .6f, "time", 1, "onupdate", "CheersVolume"));
		
		// show menu 2
		ShowMenu2();
	}
	
	/// <summary>
	/// Returns to the scene 1 set and view, stops the ship's hum and fades the cheering from 0.6 to
	/// 0.
	/// </summary>
	public void  StartScene3() 
	{
		canAdvance= false;
		continueMessage.SetActiveRecursively(false);
		
		scene2.SetActiveRecursively(false);
		menu2.SetActiveRecursively(false);
		
		scene1.SetActiveRecursively(true);
		
		mothership.audio.Stop();
		
		// set camera to new position
		cameraObject.transform.position= new Vector3(-6.309478f,.5122417f,-74.77272f);
		cameraObject.transform.eulerAngles= new Vector3(357.6007f,11.62122f,0.3661194f);
		
		iTween.ValueTo(gameObject, iTween.Hash("from", .6f, "to", 0, "time", .5f, "onupdate", "CheersVolume"));
		
		// show menu 3
		ShowMenu3();
	}
	
	/// <summary>
	/// The camera glides for 1.5 s, and the 1.5 s timer shows menu 4 just as it settles.
	/// </summary>
	public void  StartScene4() 
	{
		canAdvance= false;
		continueMessage.SetActiveRecursively(false);
		
		menu3.SetActiveRecursively(false);
		
		// set camera to new position
		iTween.MoveTo(cameraObject, iTween.Hash("position", new Vector3(-4.699356f,4.066692f,-55.37615f), "time", 1.5f, "easetype", "easeinoutsine"));
		iTween.RotateTo(cameraObject, iTween.Hash("rotation", new Vector3(13,11.7236f,.3760144f), "time", 1.5f, "easetype", "easeinoutsine"));
		
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1.5f, "onupdate", "iTweenTimer", "oncomplete", "ShowMenu4"));
	}
	
	/// <summary>
	/// Only starts the running animation; FixedUpdate moves the player because currentScene is now
	/// 5 and Start set playerStatus to 1.
	/// </summary>
	public void  StartScene5() 
	{
		canAdvance= false;
		continueMessage.SetActiveRecursively(false);
		
		menu4.SetActiveRecursively(false);
		
		player.animation.CrossFade("running", .3f);
	}
	
	/// <summary>
	/// Moves the camera back to the scene 1 pose. The RotateTo's oncompletetarget sends NextScene
	/// to this object rather than to the camera, which starts scene 7 without a tap.
	/// </summary>
	public void  StartScene6() 
	{
		continueMessage.SetActiveRecursively(false);
		
		// set camera to new position
		iTween.MoveTo(cameraObject, iTween.Hash("position", new Vector3(-6.309478f,.5122417f,-74.77272f), "time", 1, "easetype", "easeinoutsine"));
		iTween.RotateTo(cameraObject, iTween.Hash("rotation", new Vector3(357.6007f,11.62122f,.3661194f), "time", 1, "easetype", "easeinoutsine", "oncompletetarget", gameObject, "oncomplete", "NextScene"));
	}
	
	/// <summary>
	/// Timeline: at 1 s the power-up sound plays and the lights come on, at 1.1 s they go off, at
	/// 1.25 s on, and at 2.25 s the engines start. The ship then lifts from 2.25 s to 3 s, and
	/// MoveToPath runs at 3 s.
	/// </summary>
	public void  StartScene7() 
	{
		continueMessage.SetActiveRecursively(false);
		
		// flicker on lights
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1, "onupdate", "iTweenTimer", "oncomplete", "SoundPowerUp"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1, "onupdate", "iTweenTimer", "oncomplete", "ShipLightsOn"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1.1f, "onupdate", "iTweenTimer", "oncomplete", "ShipLightsOff"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1.25f, "onupdate", "iTweenTimer", "oncomplete", "ShipLightsOn"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 2.25f, "onupdate", "iTweenTimer", "oncomplete", "SoundPowerEngines"));
		
		// move to lifting position
		iTween.MoveTo(mothership, iTween.Hash("position", new Vector3(-7.61f,1.01f,5.85f), "delay", 2.25f, "islocal", true, "time", .75f, "easetype", "easeoutsine"));
		iTween.RotateTo(mothership, iTween.Hash("rotation", new Vector3(9.855957f,8.069489f,337.4574f), "delay", 2.25f, "islocal", true, "time", .75f, "easetype", "easeoutsine"));
		
		// move to path
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 0, "time", 3, "onupdate", "iTweenTimer", "oncomplete", "MoveToPath"));
	}
	
	/// <summary>
	/// Empty onupdate target, so a ValueTo acts purely as a timer for its oncomplete.
	/// </summary>
	public void iTweenTimer() {}
	
	/// <summary>
	/// The ship follows "shipPath" for 3 s while it shrinks to 0.1 scale over 1 s and its sound
	/// drops in pitch and fades. The screen fades to black and the music fades out from 1.5 s to
	/// 3.5 s, with ReturnToLoader named as the fade's oncomplete.
	/// </summary>
	public void MoveToPath() 
	{
		iTween.AudioTo(mothership, iTween.Hash("pitch", .75f, "volume", 0, "time", 1.5f, "easetype", "easeoutsine"));
		iTween.MoveTo(mothership, iTween.Hash("path", iTweenPath.GetPath("shipPath"), "time", 3));
		iTween.ScaleTo(mothership, iTween.Hash("scale", new Vector3(.1f,.1f,.1f), "islocal", true, "time", 1, "easetype", "easeinsine"));
		iTween.RotateTo(mothership, iTween.Hash("rotation", new Vector3(30.4f,244.3f,25.84f), "islocal", true, "time", 3));
		iTween.RotateTo(cameraObject, iTween.Hash("y", 7.2f, "delay", .5f, "islocal", true, "time", 1, "easetype", "easeinoutsine"));
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount", 1f, "delay", 1.5f, "time", 2, "oncompletetarget", gameObject, "oncomplete", "ReturnToLoader"));
		
		iTween.AudioTo(musicObject, iTween.Hash("volume", 0, "delay", 1.5f, "time", 2));
	}
	
	/// <summary>
	/// Hides all menus, starts loading "loader" asynchronously, clears any fade at once and stores
	/// outroPlayed as 1. Each frame it shows the load progress as a percentage, so a progress of
	/// 0.42 is written as "42%".
	/// </summary>
	public IEnumerator ReturnToLoader() 
	{
		continueMessage.SetActive(false);
		
		menu1.SetActive(false);
		menu2.SetActive(false);
		menu3.SetActive(false);
		menu4.SetActive(false);
		
		AsyncOperation async = Application.LoadLevelAsync( "loader" );
		
		loadingObject.SetActiveRecursively(true);
		
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount", 0, "time", 0));
		
		PlayerPrefs.SetInt("outroPlayed", 1);
		
		while (!async.isDone) 
		{
			loadingText.Text = "" + Mathf.RoundToInt(async.progress*100) + "%";
			yield return null;
		}
	}	
	
	public void  CanAdvanceNow() 
	{
		canAdvance= true;
		
		continueMessage.SetActiveRecursively(true);
		// Pops the continue message in from zero scale with an overshooting ease.
		iTween.ScaleFrom(continueMessage, iTween.Hash("scale", new Vector3(0, 0, 0), "time", .5f, "islocal", true, "easetype", "easeoutback"));
	}
	
	public void SoundPowerDown() 
	{
		// Silences the ship's current clip before the power-down and keyboard one-shots play.
		mothership.audio.Stop();
			
		mothership.audio.PlayOneShot(powerDownSound);
		mothership.audio.PlayOneShot(keyboardSound);
	}
	
	public void SoundPowerUp() 
	{
		mothership.audio.Play();
		mothership.audio.PlayOneShot(powerUpSound);
		mothership.audio.PlayOneShot(keyboardSound);
	}
	
	public void SoundPowerEngines() 
	{
		mothership.audio.Stop();
		
		// Swaps in the engine clip and raises its pitch to 2 over 0.75 s, which matches the ship's
		// 0.75 s lift.
		mothership.audio.clip = engineSound;
		mothership.audio.Play();
		mothership.audio.PlayOneShot(keyboardSound);
		
		iTween.AudioTo(mothership, iTween.Hash("pitch", 2, "time", .75f, "easetype", "easeoutsine"));
	}
	
	public void ShipLightsOff() { mothership.renderer.material = mothershipMaterialDark; }
	public void ShipLightsOn() { mothership.renderer.material = mothershipMaterial; }
	
	public void ShowMenu1() 
	{ 
		// Music starts when the first menu appears.
		musicObject.active= true;
		
		menu1.SetActiveRecursively(true);
		iTween.ScaleFrom(menu1, iTween.Hash("scale", new Vector3(0, 0, 0), "time", .5f, "islocal", true, "easetype", "easeoutback", "oncompletetarget", gameObject, "oncomplete", "CanAdvanceNow"));
	}
	
	public void ShowMenu2() 
	{ 
		menu2.SetActiveRecursively(true);
		iTween.ScaleFrom(menu2, iTween.Hash("scale", new Vector3(0, 0, 0), "time", .5f, "islocal", true, "easetype", "easeoutback", "oncompletetarget", gameObject, "oncomplete", "CanAdvanceNow"));
	}

	public void ShowMenu3() 
	{ 
		menu3.SetActiveRecursively(true);
		iTween.ScaleFrom(menu3, iTween.Hash("scale", new Vector3(0, 0, 0), "time", .5f, "islocal", true, "easetype", "easeoutback", "oncompletetarget", gameObject, "oncomplete", "CanAdvanceNow"));
	}

	public void ShowMenu4() 
	{ 
		menu4.SetActiveRecursively(true);
		iTween.ScaleFrom(menu4, iTween.Hash("scale", new Vector3(0, 0, 0), "time", .5f, "islocal", true, "easetype", "easeoutback", "oncompletetarget", gameObject, "oncomplete", "CanAdvanceNow"));
	}
	
	public void CheersVolume(object newVolume) 
	{ 
		// iTween passes the current tween value as a boxed object, so it is converted to float
		// here.
		cheersObject.audio.volume = System.Convert.ToSingle(newVolume);
	}
	
	public void OnTap( TapGesture gesture )
	{
		GameObject selection = gesture.Selection;
		
		// Reacts only to the object named continueButton, and only while menuActive is true.
		if ( selection && selection.name == "continueButton" && menuActive )
		{
			button1Down= true;
			audio.PlayOneShot(menuSelect);
			
			NextScene();
		}
	}	

	public GameObject PickObject( Vector2 screenPos )
	{
		// Returns the first collider's object under the screen point as seen by this camera, or
		// null when the ray hits nothing.
		Ray ray = cameraObject.camera.ScreenPointToRay( screenPos );
		RaycastHit hit;
		if ( !Physics.Raycast( ray, out hit ) )
			return null;
		return hit.collider.gameObject;
	}	
}
