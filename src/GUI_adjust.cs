/*
 * Holds an Inspector reference to a menu buttons object and defines no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class GUI_adjust : MonoBehaviour
{
	
	
	//Variables	
	public GameObject menuButtons;

}
