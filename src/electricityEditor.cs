/*
 * TurnOn and TurnOff activate or deactivate the electricity object and all its children, without
 * touching any collider or the controller.
 */
using UnityEngine;

[System.Serializable]
public class electricityEditor : MonoBehaviour {

	
	//Particle Stuff
	public GameObject dome;
	public GameObject electricity;

	public  void Start () {
		
	}
	
	public void FixedUpdate () {



	}
	
	public void TurnOff()
	{
		this.electricity.SetActiveRecursively(false);
	}
	
	public void TurnOn()
	{
		this.electricity.SetActiveRecursively(true);
	}
}
