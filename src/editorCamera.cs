/*
 * Keeps an editor camera inside a box around x 44 and y 25 whose size grows with zoomScale.
 * UpdateZoom stores the scale and sets the depth from it, and MoveCamera pans the camera and then
 * reapplies the same clamps.
 */
using UnityEngine;

[System.Serializable]
public class editorCamera : MonoBehaviour {

	
	public GameObject zoomButton;
	public float zoomScale;
	public float minX = 39;
	public float maxX = 39;
	
	public float minY = 22.5f;
	public float maxY = 31;



	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public virtual  void UpdateZoom ( float sentZoomScale  )
	{
		zoomScale = sentZoomScale;
		
		Vector3 position = transform.position;
		position.x = Mathf.Clamp ( position.x, 44 - (minX*zoomScale), 44 + (maxX*zoomScale) );
		position.y = Mathf.Clamp ( position.y, 25 - (minY*zoomScale), 25 + (maxY*zoomScale) );
		// Depth follows only the zoom scale: zoomScale 0.5 gives -138 + 62 = -76, and the result
		// is kept between -138 and -20.
		position.z = Mathf.Clamp ( -138 + 124*zoomScale, -138, -20 );
		transform.position = position;
	}	
	
	
	public virtual  void MoveCamera (  Vector2 delta   )
	{
		transform.position += new Vector3(delta.x, delta.y, 0);
		
		Vector3 position = transform.position;
		position.x = Mathf.Clamp ( position.x, 44 - (minX*zoomScale), 44 + (maxX*zoomScale) );
		position.y = Mathf.Clamp ( position.y, 25 - (minY*zoomScale), 25 + (maxY*zoomScale) );
		position.z = Mathf.Clamp ( -138 + 124*zoomScale, -138, -20 );
		transform.position = position;
	}
}
