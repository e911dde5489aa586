/*
 * Converts screen positions for an editor: PickObject raycasts through HUDcamera and returns the
 * hit collider's GameObject or null, and GetWorldPos maps a point through the main camera.
 */
using UnityEngine;

[System.Serializable]
public class inGameEditorMenu : MonoBehaviour {

public Camera HUDcamera;

	// Use this for initialization
public virtual void Start () {

	}
	
	// Update is called once per frame
public virtual void Update () {

	}
	public virtual void OnEnable () {

	}
	public virtual void OnDisable () {

	}
	
	public virtual GameObject PickObject (Vector2 screenPos) {
	
		Ray ray = HUDcamera.ScreenPointToRay(screenPos);
		
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit)) {
			return( hit.collider.gameObject );
		}
		else {
			return null;
		}
	
	}
	
	public virtual Vector3 GetWorldPos (Vector2 screenPos) {
	
		Camera mainCamera = Camera.main;
		// The depth is the negated camera z, e.g. a camera at z -10 gives depth 10, reaching world
		// z 0 when the camera faces along +z unrotated.
		Vector3 screenPosition = new Vector3 (screenPos.x, screenPos.y, -mainCamera.transform.position.z);
		Vector3 worldPosition = mainCamera.ScreenToWorldPoint(screenPosition); 
		return worldPosition;
	
	}
	public virtual void Main () {

	}
}
