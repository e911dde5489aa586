/*
 * Same dolly-and-ease follow camera as camera, with its own static limits. PositionCamera sets the
 * centre and depth, StartTrackingPlayer finds the target and starts following, and Update eases
 * the dolly, depth, zoom and background every frame. It starts with no saved zoom and no wait for
 * tracking, and it logs zoom and table choices to the console.
 */
using UnityEngine;

/// <summary>
/// Earlier camera rig. Nothing here checks for pause.
/// </summary>
[System.Serializable]
public class cameraOld : MonoBehaviour
{
	public GameObject zoomButton;
	
	public GameObject cameraDolly;
	public float zoomScale;
	public float cameraZoom;
	
	[System.NonSerialized]
	public static float minX=44;
	[System.NonSerialized]
	public static float maxX=44;
	[System.NonSerialized]
	public static float midX=44;
		
	[System.NonSerialized]
	public static float maxZ=-144;
		
	[System.NonSerialized]
	public static float minY=42;
	[System.NonSerialized]
	public static float maxY=20;
	[System.NonSerialized]
	public static float midY=43;
	
	/// <summary>
	/// Within this class only StartTrackingPlayer writes this flag.
	/// </summary>
	[System.NonSerialized]
	public static bool trackingPlayer=false;
	
	public GameObject backgroundImage;
	
	public GameObject cameraTarget;
	
	void  Start (){
		iTween.CameraFadeAdd();
        iTween.CameraFadeFrom(iTween.Hash("amount",1.0f,"time",.5f));
	}
	
	void  Update (){
		Vector3 tempPos;
		// Until tracking starts, only zoom, depth and background update; before then cameraTarget
		// is whatever the inspector assigned.
		if(trackingPlayer){
			tempPos=cameraDolly.transform.position;
			tempPos.x=Mathf.Clamp(cameraTarget.transform.position.x*Mathf.Clamp(zoomScale*2,0,1)+midX*Mathf.Clamp(1-2*zoomScale,0,1),midX-minX*zoomScale,midX+maxX*zoomScale);
			cameraDolly.transform.position=tempPos;
			tempPos=cameraDolly.transform.position;
			tempPos.y=Mathf.Clamp(cameraTarget.transform.position.y*Mathf.Clamp(zoomScale*2,0,1)+midY*Mathf.Clamp(1-2*zoomScale,0,1),midY-minY*zoomScale,midY+maxY*zoomScale);
			cameraDolly.transform.position=tempPos;
			
			tempPos=transform.position;
			// Either branch moves the camera a quarter of the way to the dolly per frame.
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
		
		// cameraZoom eases a quarter of the remaining distance toward zoomScale each frame.
		if(cameraZoom>zoomScale){
			cameraZoom=cameraZoom-(cameraZoom-zoomScale)*0.25f;
		}else{
			cameraZoom=cameraZoom+(zoomScale-cameraZoom)*0.25f;
		}
		
		tempPos=cameraDolly.transform.position;
		// Depth runs from maxZ at zoom 0 up to the -20 clamp. For example, maxZ -144 and zoom 0.5
		// give -79.2.
		tempPos.z=Mathf.Clamp(maxZ+maxZ*-.9f*cameraZoom,maxZ,-20);
		cameraDolly.transform.position=tempPos;
		tempPos=transform.position;
		// Camera depth closes half its gap to the dolly each frame.
		tempPos.z=transform.position.z+(cameraDolly.transform.position.z-transform.position.z)*0.5f;
		transform.position=tempPos;
		
		tempPos=backgroundImage.transform.position;
		// Background parallax uses a fixed 18 for y rather than midY, with a tenth of the camera
		// offset on both axes.
		tempPos.x=44+transform.position.x*-.1f;
		backgroundImage.transform.position=tempPos;
		tempPos=backgroundImage.transform.position;
		tempPos.y=18+transform.position.y*-.1f;
		backgroundImage.transform.position=tempPos;
		Vector3 tempScale=backgroundImage.transform.localScale;
		tempScale.x=37+(10*cameraZoom);
		backgroundImage.transform.localScale=tempScale;
		tempScale=backgroundImage.transform.localScale;
		tempScale.y=34+(10*cameraZoom);
		backgroundImage.transform.localScale=tempScale;
	}
	
	/// <summary>
	/// Moves the dolly to the new clamped goal at once, while the camera follows over later frames.
	/// It also logs the zoom and the current maxZ.
	/// </summary>
	public void  UpdateZoom ( float sentZoomScale  ){
		zoomScale=sentZoomScale;
		print("zoom scale:" +zoomScale  + " maxZ:" + maxZ);
		
		Vector3 tempPos=cameraDolly.transform.position;
		// Blends toward the midX/midY that PositionCamera computes, as Update does.
		tempPos.x=Mathf.Clamp(cameraTarget.transform.position.x*Mathf.Clamp(zoomScale*2,0,1)+midX*Mathf.Clamp(1-2*zoomScale,0,1),midX-minX*zoomScale,midX+maxX*zoomScale);
		cameraDolly.transform.position=tempPos;
		tempPos=cameraDolly.transform.position;
		tempPos.y=Mathf.Clamp(cameraTarget.transform.position.y*Mathf.Clamp(zoomScale*2,0,1)+midY*Mathf.Clamp(1-2*zoomScale,0,1),midY-minY*zoomScale,midY+maxY*zoomScale);
		cameraDolly.transform.position=tempPos;
			
	}
	
	public void  MoveCamera ( Vector2 delta  ){
	}
	
	public void  StartTrackingPlayer (){
		cameraTarget=GameObject.Find("cameraTarget");
		trackingPlayer=true;
	}
	
	/// <summary>
	/// Sizes are inclusive cell counts. midX uses integer halves, so levelMinX 0 gives 8 for width
	/// 5 and 12-2 = 10 for width 6; rows 0..2 give midY (0+1.5)*7+2 = 12.5.
	/// </summary>
	public void  PositionCamera ( int  levelMinX , int  levelMaxX , int  levelMinY , int  levelMaxY  ){
		int horizontalSize=(levelMaxX-levelMinX)+1;
		int verticalSize=(levelMaxY-levelMinY)+1;
		
		if(horizontalSize%2==1){
			midX=((levelMinX)+horizontalSize/2)*4;
		}else{
			midX=((levelMinX)+horizontalSize/2)*4-2;
		}
		midY=(levelMinY+verticalSize*.5f)*7+verticalSize-1;

		// The aspect test has no margin here: 5 by 2 gives 20 against 14 and takes the width
		// branch. Widths from 5 up follow -6*width-6, so width 10 gives -66; heights above 9 leave
		// maxZ unchanged.
		if(horizontalSize*4>verticalSize*7){
			print("horiz camera calc");
			if (horizontalSize == 1 || 
				horizontalSize == 2 ) {
				maxZ=-20;
			} else if (horizontalSize == 3) {
				maxZ=-23;
			} else if (horizontalSize == 4) {
				maxZ=-30;
			} else {
				maxZ=-6*horizontalSize-6;
			} 
		}else{
			print ("vert camera calc");
			if (verticalSize == 1) {
				maxZ=-30;
			} else if (verticalSize == 2) {
				maxZ=-40;
			} else if (verticalSize == 3) {
				maxZ=-50;
			} else if (verticalSize == 4) {
				maxZ=-60;
			} else if (verticalSize == 5) {
				maxZ=-75;
			} else if (verticalSize == 6) {
				maxZ=-85;
			} else if (verticalSize == 7) {
				maxZ=-100;
			} else if (verticalSize == 8) {
				maxZ=-115;
			} else if (verticalSize == 9) {
				maxZ=-138;
			} 
		}
	}
	
	public void  Main (){
	}
}
