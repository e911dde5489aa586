/*
 * Spins the object 10 degrees about z each fixed step; RemoveWaypoints destroys it only when its
 * name is waypoint and otherwise just prints.
 */
using UnityEngine;

[System.Serializable]
public class cursor : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	
	}
	
	public void FixedUpdate () {
		Vector3 angles = this.transform.eulerAngles;
		angles.z = this.transform.eulerAngles.z + 10;
		this.transform.eulerAngles = angles;
	}
	
	public void  RemoveWaypoints (){
	
		if(this.gameObject.name == "waypoint"){
			print("PURGIUNG WAYPOINT!");
			Destroy(this.gameObject);
		}else{
			print("GOT MESSAGE TO DESTROY!");
		}
	}
}
