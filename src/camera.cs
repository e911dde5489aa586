/*
 * Drives a follow camera for a grid-based level. PositionCamera turns the level's cell bounds into
 * shared static centre and depth limits, and StartTrackingPlayer finds the target and raises the
 * static trackingPlayer flag. From then on, each Update eases a dolly object and this camera
 * toward the target. The dolly holds the clamped goal position and this transform closes a fixed
 * fraction of the gap to it, giving the smoothed view. Zoom comes from a saved preference and from
 * UpdateZoom; a parallax background and an earth object are placed from the same values, and
 * nothing moves while gc.gameplayPaused is set.
 */
using UnityEngine;
using System;
using System.Collections;


[Serializable]
public class camera : MonoBehaviour
{
	public GameObject zoomButton;
	
	public GameObject cameraDolly;
	/// <summary>
	/// Requested zoom. cameraZoom is the eased value that actually drives depth and background
	/// scale.
	/// </summary>
	public float zoomScale;
	public float cameraZoom;
	public float baseYPosition;
	
	/// <summary>
	/// Half-width of the horizontal follow window per unit of zoomScale, alongside the centre that
	/// PositionCamera recomputes; static, so every instance and caller share them.
	/// </summary>
	[NonSerialized] 
	public static float minX=44;
	[NonSerialized] 
	public static float maxX=44;
	[NonSerialized] 
	public static float midX=44;
		
	public GameObject earth;
	/// <summary>
	/// Farthest dolly depth, reached at zero zoom; PositionCamera replaces it from the level size.
	/// </summary>
	[NonSerialized] 
	public static float maxZ=-138;
		
	/// <summary>
	/// Downward and upward extents of the vertical window per unit of zoom; with zoomScale 0.5 the
	/// dolly y stays between midY-21 and midY+10.
	/// </summary>
	[NonSerialized] 
	public static float minY=42;
	[NonSerialized] 
	public static float maxY=20;
	[NonSerialized]
	public static float midY=43;
	
	public float topMotion=5;
	public float bottomMotion=5;
	public float topRotation=6;
	public float bottomRotation=10;
	private float lastRotation;
	
	/// <summary>
	/// Gates both StartCamera's wait and the follow step in Update.
	/// </summary>
	[NonSerialized]
	public static bool trackingPlayer=false;
	
	public GameObject backgroundImage;
	
	public int  horizontalSize;
	public int  verticalSize;
	
	public gc    gc;
	
	public GameObject cameraTarget;
	private float toolbarAdjust=2;
	
	void  Awake (){
		// Static fields outlive a scene load, so the flag is cleared here; a value left set would
		// let StartCamera skip its wait.
		trackingPlayer=false;
	}
	
	void  Start (){
		// Adds a full-screen fade and fades in from fully opaque over half a second.
		iTween.CameraFadeAdd();
        iTween.CameraFadeFrom(iTween.Hash("amount",1.0f,"time",.5f));
        lastRotation=0;
        // Restores the last saved zoom, defaulting to 0.1, and places the zoom knob on a line
        // starting at y -0.023 for zoom 0; zoom 0.1 gives -0.0119.
        zoomScale=PlayerPrefs.GetFloat("currentZoom",.1f);
        float newY=-.023f+(zoomScale*.111f);
        Vector3 tempPos=zoomButton.transform.localPosition;
			tempPos.y=newY;
			zoomButton.transform.localPosition=tempPos;
			
		StartCoroutine(StartCamera());
	}
	
	/// <summary>
	/// Waits one frame at a time until tracking starts, since cameraTarget is found by
	/// StartTrackingPlayer. It then snaps this camera straight onto the clamped goal instead of
	/// easing, so the first view is already framed.
	/// </summary>
	public IEnumerator  StartCamera (){
		while(!trackingPlayer){
			yield return null;
		}
		UpdateZoom(zoomScale);
		Vector3 tempPos=transform.position;
		// Weights the target by min(2*zoomScale,1) and the level centre by the rest, then clamps
		// to midX-minX*zoomScale..midX+maxX*zoomScale. At zoomScale 0.25 the result is halfway
		// between target and centre and within 11 units of midX; at 0 it is exactly midX.
		tempPos.x=Mathf.Clamp(cameraTarget.transform.position.x*Mathf.Clamp(zoomScale*2,0,1)+midX*Mathf.Clamp(1-2*zoomScale,0,1),midX-minX*zoomScale,midX+maxX*zoomScale);
		transform.position=tempPos;
		tempPos=transform.position;
		tempPos.y=Mathf.Clamp(cameraTarget.transform.position.y*Mathf.Clamp(zoomScale*2,0,1)+midY*Mathf.Clamp(1-2*zoomScale,0,1),midY-minY*zoomScale,midY+maxY*zoomScale); 
		transform.position=tempPos;
		
		baseYPosition=transform.position.y+.5f;
		tempPos=transform.position;
		// Starting depth from cameraZoom: with maxZ -138 and cameraZoom 0.5, -138+62.1 gives
		// -75.9, and the clamp keeps it between maxZ and -20.
		tempPos.z=Mathf.Clamp(maxZ+maxZ*-.9f*cameraZoom,maxZ,-20);
		transform.position=tempPos;
	}
	
	void  Update (){
		if (!gc.gameplayPaused){
			Vector3 tempPos;
			if(trackingPlayer){
				// The goal for this frame is recomputed on the dolly with the same blend and clamp
				// as UpdateZoom.
				tempPos=cameraDolly.transform.position;
				tempPos.x=Mathf.Clamp(cameraTarget.transform.position.x*Mathf.Clamp(zoomScale*2,0,1)+midX*Mathf.Clamp(1-2*zoomScale,0,1),midX-minX*zoomScale,midX+maxX*zoomScale);
				cameraDolly.transform.position=tempPos;
				tempPos=cameraDolly.transform.position;
				tempPos.y=Mathf.Clamp(cameraTarget.transform.position.y*Mathf.Clamp(zoomScale*2,0,1)+midY*Mathf.Clamp(1-2*zoomScale,0,1),midY-minY*zoomScale,midY+maxY*zoomScale);
				cameraDolly.transform.position=tempPos;
				
				tempPos=transform.position;
				// Both branches reduce to moving a quarter of the remaining gap toward the dolly
				// per frame, not scaled by frame time; going from x 0 toward 8, the camera reaches
				// 2, then 3.5.
				if(transform.position.x<=cameraDolly.transform.position.x){
					tempPos.x=transform.position.x-(transform.position.x-cameraDolly.transform.position.x)*0.25f;
				}else{
					tempPos.x=transform.position.x+(cameraDolly.transform.position.x-transform.position.x)*0.25f;
				}
				transform.position=tempPos;
				tempPos=transform.position;
				if(transform.position.y<=cameraDolly.transform.position.y){
					tempPos.y=transform.position.y-(transform.position.y-cameraDolly.transform.position.y)*0.25f;
				}else{
					tempPos.y=transform.position.y+(cameraDolly.transform.position.y-transform.position.y)*0.25f;
				}
				transform.position=tempPos;
			}
			// cameraZoom closes a quarter of its gap to zoomScale per frame by the same rule.
			if(cameraZoom>zoomScale){
				cameraZoom=cameraZoom-(cameraZoom-zoomScale)*0.25f;
			}else{
				cameraZoom=cameraZoom+(zoomScale-cameraZoom)*0.25f;
			}
			
			tempPos=cameraDolly.transform.position;
			// Dolly depth runs linearly from maxZ at zoom 0 to -20 at zoom 1; maxZ -138 and zoom
			// 0.5 give -79. The camera then closes half the depth gap per frame.
			tempPos.z=Mathf.Clamp(maxZ-cameraZoom*maxZ-20*cameraZoom,maxZ,-20);
			cameraDolly.transform.position=tempPos;
			tempPos=transform.position;
			tempPos.z=transform.position.z+(cameraDolly.transform.position.z-transform.position.z)*0.5f;
			transform.position=tempPos;
			
			
			tempPos=backgroundImage.transform.position;
			// The background moves opposite to the camera, by a tenth of its x around a fixed 44
			// and 0.12 of its y around midY, and grows 10 units per unit of zoom.
			tempPos.x=44+transform.position.x*-.1f;
			backgroundImage.transform.position=tempPos;
			tempPos=backgroundImage.transform.position;
			tempPos.y=midY+transform.position.y*-.12f;
			backgroundImage.transform.position=tempPos;
			Vector3 tempScale=backgroundImage.transform.localScale;
			tempScale.x=37+(10*cameraZoom);
			backgroundImage.transform.localScale=tempScale;
			tempScale=backgroundImage.transform.localScale;
			tempScale.y=32+(10*cameraZoom);
			backgroundImage.transform.localScale=tempScale;

		}
		
		
	}
	
	/// <summary>
	/// Sets the requested zoom and moves only the dolly to the new clamped goal; the camera and
	/// cameraZoom catch up in later Update calls. cameraTarget must already be assigned.
	/// </summary>
	public void  UpdateZoom ( float sentZoomScale  ){
		zoomScale=sentZoomScale;
		
		Vector3 tempPos=cameraDolly.transform.position;
		tempPos.x=Mathf.Clamp(cameraTarget.transform.position.x*Mathf.Clamp(zoomScale*2,0,1)+midX*Mathf.Clamp(1-2*zoomScale,0,1),midX-minX*zoomScale,midX+maxX*zoomScale);
		cameraDolly.transform.position=tempPos;
		tempPos=cameraDolly.transform.position;
		tempPos.y=Mathf.Clamp(cameraTarget.transform.position.y*Mathf.Clamp(zoomScale*2,0,1)+midY*Mathf.Clamp(1-2*zoomScale,0,1),midY-minY*zoomScale,midY+maxY*zoomScale);
		cameraDolly.transform.position=tempPos;
			
	}
	
	public void  MoveCamera ( Vector2 delta  ){
	}
	
	public void  StartTrackingPlayer (){
		// Looks the target up by name each time tracking starts; setting the flag releases
		// StartCamera's wait.
		cameraTarget=GameObject.Find("cameraTarget");
		trackingPlayer=true;
	}
	
	public void  StopTrackingPlayer (){
		trackingPlayer=false;
		// Sends StopTracking to every component on the target and its children.
		cameraTarget.BroadcastMessage("StopTracking");
	}
	
	/// <summary>
	/// Takes inclusive cell bounds, so 0..4 is 5 cells wide, and converts them to world centres
	/// using integer division.
	/// </summary>
	public void  PositionCamera ( int  levelMinX , int  levelMaxX , int  levelMinY , int  levelMaxY  ){
		horizontalSize=(levelMaxX-levelMinX)+1;
		verticalSize=(levelMaxY-levelMinY)+1;
		// Odd and even widths differ by a half-cell offset: levelMinX 0 with width 5 gives midX 8,
		// and width 6 gives 12+0-2.5 = 9.5.
		if(horizontalSize%2==1){
			midX=((levelMinX)+horizontalSize/2)*4+(horizontalSize/10);
		}else{
			midX=((levelMinX)+horizontalSize/2)*4+(horizontalSize/10)-2.5f;
		}
		// midY first holds the row midpoint, then becomes a world y: rows 0..2 give 2, then 3+3+7
		// = 13; rows 0..3 give 2.5, then 7.75+3+7 = 17.75.
		midY=levelMaxY-((verticalSize-1)*.5f)+1;
		if(verticalSize%2==1){
			midY=3+3*((verticalSize-1)*.5f)+7*(midY-1);
		}else{
			midY=7.75f+3*((verticalSize-2)/2)+7*(midY-1.5f);
		}
		// The earth follows the level centre horizontally and sits below it vertically, keeping
		// its own depth.
		earth.transform.position=new Vector3(midX,midY*.94f-10.5f,earth.transform.position.z);

		
		// Picks the width table when the level is wide for its height. A 5 by 2 level gives 20
		// against 20 and uses the height table (maxZ -40); 6 by 2 uses the width table (maxZ -43).
		// Sizes missing from a table leave maxZ and the motion values as they were.
		if(horizontalSize*4>verticalSize*7+6){
			if (horizontalSize == 1 ||
				horizontalSize == 2) {
				maxZ=-20;
			} else if (horizontalSize == 3) {
				maxZ=-25;
			} else if (horizontalSize == 4) {
				maxZ=-31;
				topMotion=3;
		       	bottomMotion=5.25f;
			} else if (horizontalSize == 5) {
				maxZ=-38;
				topMotion=4;
		       	bottomMotion=6.75f;
			} else if (horizontalSize == 6) {
				maxZ=-43;
				topMotion=4.5f;
		       	bottomMotion=7.5f;
			} else if (horizontalSize == 7) {
				maxZ=-49;
				topMotion=5.25f;
		        bottomMotion=8.5f;
			} else if (horizontalSize == 8) {
				maxZ=-54;
				topMotion=5.75f;
		        bottomMotion=9.5f;
			} else if (horizontalSize == 9) {
				maxZ=-59;
				topMotion=6.25f;
		        bottomMotion=10.25f;
			} else if (horizontalSize == 10) {
				maxZ=-65;
				topMotion=7;
		        bottomMotion=11.25f;
			} else if (horizontalSize == 11) {
				maxZ=-72;
				topMotion=7.5f;
		        bottomMotion=12.5f;
			} else if (horizontalSize == 12) {
				maxZ=-78;
		        topMotion=8.25f;
		        bottomMotion=13.75f;
			} else if (horizontalSize == 13) {
				 maxZ=-84;
				 topMotion=9;
		        bottomMotion=14.75f;
			} else if (horizontalSize == 14) {
		        maxZ=-89;
		        topMotion=9.5f;
		        bottomMotion=15.5f;
			} else if (horizontalSize == 15) {
		        maxZ=-96;
				topMotion=10;
		        bottomMotion=16.75f;
			} else if (horizontalSize == 16) {
				 maxZ=-102;
		         topMotion=10.75f;
		        bottomMotion=18;
			} else if (horizontalSize == 17) {
				maxZ=-109;
				topMotion=11.75f;
		        bottomMotion=19;
			} else if (horizontalSize == 18) {
				maxZ=-114;
		        topMotion=12;
		        bottomMotion=20;
			} else if (horizontalSize == 19) {
				 maxZ=-121;
				 topMotion=12.5f;
		        bottomMotion=21.25f;
			} else if (horizontalSize == 20) {
				 maxZ=-125;
		         topMotion=13;
		        bottomMotion=22;
			} else if (horizontalSize == 21) {
				 maxZ=-130;
				 topMotion=14;
		         bottomMotion=22.5f;
			} else if (horizontalSize == 22) {
				 maxZ=-136;
				 topMotion=14.5f;
		         bottomMotion=23.75f;
			} else if (horizontalSize == 23) {
				 maxZ=-143;
		         topMotion=15;
		        bottomMotion=25;
			} 
		}else{
			if (verticalSize == 1) {
				 maxZ=-30;
		         topMotion=3.25f;
		         bottomMotion=5.25f;
			} else if (verticalSize == 2) {
				maxZ=-40;
		         topMotion=4.25f;
		        bottomMotion=7.25f;
			} else if (verticalSize == 3) {
				 maxZ=-45;
		         topMotion=4.75f;
		         bottomMotion=7.5f;
			} else if (verticalSize == 4) {
				maxZ=-60;
				topMotion=6.5f;
		        bottomMotion=10.5f;
			} else if (verticalSize == 5) {
				maxZ=-75;
				topMotion=8.5f;
		        bottomMotion=13;
			} else if (verticalSize == 6) {
				 maxZ=-90;
			     topMotion=10.5f;
		         bottomMotion=15.5f;
			} else if (verticalSize == 7) {
				 maxZ=-106;
				 topMotion=11.5f;
		        bottomMotion=19;
			} else if (verticalSize == 8) {
				 maxZ=-115;
		         topMotion=12;
		        bottomMotion=21.5f;
			} else if (verticalSize == 9) {
				 maxZ=-132;
				 topMotion=15;
		         bottomMotion=24.25f;
			} 
		}
	}
	
	public void  Main (){
	}
}
