/*
 * On start, sets the attached animation's "run" clip to loop and play at double speed.
 */
using UnityEngine;

[System.Serializable]
public class LoopAnimation : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		animation["run"].wrapMode = WrapMode.Loop;
		animation["run"].speed = 2;
	}
	
	
	
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
