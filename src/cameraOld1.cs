/*
 * Moves the camera after a dolly whose x and y blend from the level centre (midX, midY) toward a
 * tracked target as zoomScale grows, and whose depth follows maxZ and a smoothed cameraZoom.
 * PositionCamera sets the centre and maxZ from level tile bounds, StartTrackingPlayer turns on
 * following, and UpdateZoom snaps the dolly at once. Update then eases everything by fixed
 * fractions per frame and shifts a background image for parallax; the bounds and tracking flag are
 * static, so every instance shares them.
 */
using UnityEngine;
[System.Serializable]
public class cameraOld1 : MonoBehaviour {
	public GameObject zoomButton;
	
	public GameObject cameraDolly;
	public float zoomScale;
	public float cameraZoom;

	
	public static float minX = 44;
	public static float maxX = 44;
	public static float midX = 44;
	public static float maxZ = -144;
	
	public static float minY = 42;
	public static float maxY = 20;
	public static float midY = 43;
	
	public static bool trackingPlayer = false;
	
	public GameObject backgroundImage;
	public GameObject cameraTarget;
	public void Start () {
		iTween.CameraFadeAdd();
   		iTween.CameraFadeFrom(iTween.Hash("amount",1f,"time",0.5f));
	}
	
	public void Update () {
		if (trackingPlayer)
		{
			Vector3 dollyPosition = cameraDolly.transform.position;
			// The target's weight is zoomScale*2 and the centre's is 1-2*zoomScale, each clamped
			// to 0..1, and the result is clamped to midX ± 44*zoomScale; e.g. midX 44, target x 80
			// and zoomScale 0.25 give 62, which is clamped to 55.
			dollyPosition.x = Mathf.Clamp(cameraTarget.transform.position.x * Mathf.Clamp(zoomScale * 2,0,1) + midX * Mathf.Clamp(1 - 2 * zoomScale,0,1),midX - minX * zoomScale,midX + maxX * zoomScale);
			cameraDolly.transform.position = dollyPosition;
		
			dollyPosition = cameraDolly.transform.position;
			dollyPosition.y = Mathf.Clamp(cameraTarget.transform.position.y * Mathf.Clamp(zoomScale * 2,0,1) + midY * Mathf.Clamp(1 - 2 * zoomScale,0,1),midY - minY * zoomScale,midY + maxY * zoomScale);
			cameraDolly.transform.position = dollyPosition;
		
			Vector3 cameraPosition = transform.position;
			// The camera covers a quarter of its gap to the dolly per frame, e.g. x 0 toward 40
			// goes to 10, then 17.5, while depth below closes half its gap.
			if (transform.position.x > cameraDolly.transform.position.x)
				cameraPosition.x -= (transform.position.x - cameraDolly.transform.position.x) * 0.25f;
			else
				cameraPosition.x += (cameraDolly.transform.position.x - transform.position.x) * 0.25f;
			transform.position = cameraPosition;
			
			cameraPosition = transform.position;
			if (transform.position.y > cameraDolly.transform.position.y)
				cameraPosition.y -= (transform.position.y - cameraDolly.transform.position.y) * 0.25f;
			else
				cameraPosition.y += (cameraDolly.transform.position.y - transform.position.y) * 0.25f;
			transform.position = cameraPosition;
		}
		
		// cameraZoom closes a quarter of its gap to zoomScale per frame.
		if (cameraZoom > zoomScale)
			cameraZoom -= ((cameraZoom - zoomScale) * 0.25f);
		else
			cameraZoom += ((zoomScale - cameraZoom) * 0.25f);

		Vector3 dollyZPosition = cameraDolly.transform.position;
		// cameraZoom 0 gives z maxZ and 1 gives a tenth of it, clamped to -20; e.g. maxZ -144 and
		// 0.5 give -79.2.
		dollyZPosition.z = Mathf.Clamp(maxZ + maxZ * -0.9f * cameraZoom,maxZ,-20);
		cameraDolly.transform.position = dollyZPosition;

		Vector3 ownPosition = transform.position;
		ownPosition.z += (cameraDolly.transform.position.z - transform.position.z) * 0.5f;
		transform.position = ownPosition;
		
		Vector3 backgroundPosition = backgroundImage.transform.position;
		// The background moves a tenth of the camera's movement the other way, around 44 and 18;
		// e.g. camera x 100 puts it at 34.
		backgroundPosition.x = 44 + transform.position.x * -0.1f;
		backgroundImage.transform.position = backgroundPosition;
		backgroundPosition = backgroundImage.transform.position;
		backgroundPosition.y = 18 + transform.position.y * -0.1f;
		backgroundImage.transform.position = backgroundPosition;
		
		Vector3 backgroundScale = backgroundImage.transform.localScale;
		// Scale runs from 37 by 34 at cameraZoom 0 to 47 by 44 at 1.
		backgroundScale.x = 37 + 10 * cameraZoom;
		backgroundImage.transform.localScale = backgroundScale;
		backgroundScale = backgroundImage.transform.localScale;
		backgroundScale.y = 34 + 10 * cameraZoom;
		backgroundImage.transform.localScale = backgroundScale;
	}
	
	public void UpdateZoom (float sentZoomScale)
	{
		// Dolly x and y snap now, whether or not tracking is on; depth still eases in through
		// cameraZoom in Update.
		zoomScale = sentZoomScale;
		
		print ("zoom scale:" + zoomScale + " maxZ:"+ maxZ);
		
		Vector3 dollyPosition = cameraDolly.transform.position;
		// Like Update, this blends toward midX and midY.
		dollyPosition.x = Mathf.Clamp(cameraTarget.transform.position.x * Mathf.Clamp(zoomScale * 2,0,1) + midX * Mathf.Clamp(1 - 2 * zoomScale,0,1),midX - minX * zoomScale,midX + maxX * zoomScale);
		cameraDolly.transform.position = dollyPosition;
		
		dollyPosition = cameraDolly.transform.position;
		dollyPosition.y = Mathf.Clamp(cameraTarget.transform.position.y * Mathf.Clamp(zoomScale * 2,0,1) + midY * Mathf.Clamp(1 - 2 * zoomScale,0,1),midY - minY * zoomScale,midY + maxY * zoomScale);
		cameraDolly.transform.position = dollyPosition;
	}
	
	public void MoveCamera (Vector2 delta) {
	}
	
	public void StartTrackingPlayer () {
		// An object named cameraTarget must exist before this runs, as Update reads its position
		// once trackingPlayer is set.
		cameraTarget = GameObject.Find("cameraTarget");
		trackingPlayer = true;
	}
	
	public void PositionCamera (int levelMinX, int levelMaxX, int levelMinY, int levelMaxY) {
		int xSpan = levelMaxX - levelMinX + 1;
		int ySpan = levelMaxY - levelMinY + 1;
		
		// Bounds are inclusive tile indices and x is scaled by 4 with integer halving: 0 to 4
		// gives span 5 and midX 8, 0 to 3 gives span 4 and midX 6.
		if (xSpan % 2 == 1) //odd
			midX = (levelMinX + xSpan / 2) * 4;
		else
			midX = (levelMinX + xSpan / 2) * 4 - 2;
		
		midY = (levelMinY + ySpan * 0.5f) * 7 + ySpan - 1;
		
		// Compares scaled width with scaled height to pick which span sets depth; horizontal spans
		// past 4 use -6*span-6, e.g. 10 gives -66.
		if (xSpan * 4 > ySpan * 7)
		{
			print ("horiz camera calc");
			maxZ = (
				xSpan == 1 || xSpan == 2 ?
					-20 :
				xSpan == 3 ?
					-23 :
				xSpan == 4 ?
					-30 :
					(-6 * xSpan - 6));
		}
		else
		{
			print ("vert camera calc");
			// Spans past 9 keep the current maxZ.
			maxZ = (
				ySpan == 1 ?
					-30 :
				ySpan == 2 ?
					-40 :
				ySpan == 3 ?
					-50 :
				ySpan == 4 ?
					-60 :
				ySpan == 5 ?
					-75 :
				ySpan == 6 ?
					-85 :
				ySpan == 7 ?
					-100 :
				ySpan == 8 ?
					-115 :
				ySpan == 9 ?
					-138 :
					maxZ
			);
		}
	}
}
