/*
 * Reports an object named "player" entering or leaving this trigger to its ancestors as
 * PlayerTouchingTrue or PlayerTouchingFalse, and can parent or unparent the linked crate.
 */
using UnityEngine;

[System.Serializable]
public class crateTrigger : MonoBehaviour
{
	public GameObject crate;
	
	public void Start ()
	{
	}
	
	public void Update ()
	{

	}
	
	public void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.name == "player"){
			gameObject.SendMessageUpwards("PlayerTouchingTrue");
		}
	}
	
	public void OnTriggerExit (Collider other)
	{
		if(other.gameObject.name == "player"){
			gameObject.SendMessageUpwards("PlayerTouchingFalse");
		}
	}

	public void ParentCrate(GameObject newParent){
		print("PARENTING NOW!!");
		crate.transform.parent = newParent.transform;
	}
	
	public void UnparentCrate(){
		crate.transform.parent = null;
	}
	
	/// <summary>
	/// These empty receivers give the upward messages a handler on this object itself, so a
	/// receiver is always found.
	/// </summary>
	public void PlayerTouchingTrue(){}
	
	public void PlayerTouchingFalse(){}
}
