using UnityEngine;

[System.Serializable]
public class crypto : MonoBehaviour {

	/// <summary>
	/// Set in the inspector; nothing in this class uses it.
	/// </summary>
	public uniBill unibillScript;

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
