/*
 * Cycles the material color around the hue wheel while gameplay is not paused.
 */
using UnityEngine;

[System.Serializable]
public class decoy : MonoBehaviour {

	/// <summary>
	/// segment picks which of six ramps runs, 1 to 6; newColor is the ramp's progress from 0 to
	/// 255.
	/// </summary>
	int segment;
	float newColor;
		
	public gc gc;
	
	public void  Start (){
		segment = 1;
		newColor = 0;
	}
	
	public void  FixedUpdate (){
		if(!gc.gameplayPaused){
			newColor = newColor + 15;
			switch(segment) {
				
				case 1:	this.renderer.material.color = new Color(1,(1 * (newColor))/255,0, 1);
					break;
					
				case 2:	this.renderer.material.color = new Color((255 - newColor)/255,1,0, 1);
					break;
				
				case 3:	this.renderer.material.color = new Color(0,1,(1 * (newColor))/255, 1);
					break;
					
				case 4:	this.renderer.material.color = new Color(0,(255 - newColor)/255,1, 1);
					break;
					
				case 5:	this.renderer.material.color = new Color((1 * (newColor))/255,0,1, 1);
					break;
					
				case 6:	this.renderer.material.color = new Color(1,0,(255 - newColor)/255, 1);
					break;

			}
			
			// newColor rises by 15 per step, so each ramp takes 17 steps (15 × 17 = 255); the step
			// that reaches 255 draws the full color, then segment advances and wraps from 7 back
			// to 1.
			if(newColor >= 255){
				newColor = 0;
				segment = segment + 1;
				if(segment == 7)
					segment = 1;
			}
		}
	}
}
