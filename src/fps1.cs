/*
 * Shows the average frame rate on a text sprite, refreshed every updateInterval seconds.
 */
using UnityEngine;

[System.Serializable]
public class fps1 : MonoBehaviour {

	public SpriteText fpsText;
	public float updateInterval;

	private float accum  = 0;
	private int  frames = 0;
	private float timeleft;

 public  fps1 (){
    updateInterval = 0.5f;
 }


 public  void  Start (){
    timeleft = updateInterval;  
 }
 
 public  void  Update (){
    ++frames;
    timeleft -= Time.deltaTime;
    // Adds each frame's instantaneous rate; at deltaTime 0.02 and timeScale 1 each frame adds 50,
    // so 25 frames over 0.5 seconds display 50.00.
    accum += Time.timeScale/Time.deltaTime;
    
    if( timeleft <= 0.0 )
    {
        fpsText.Text = ""+(accum/frames).ToString("f2");
        timeleft = updateInterval;
        accum = 0.0F;
        frames = 0;
    }
 }
}
