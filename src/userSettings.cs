/*
 * Reads the stored user name and password from PlayerPrefs on Awake, using "[none]" when a key is
 * missing; loggedIn always starts false.
 */
using UnityEngine;

[System.Serializable]
public class userSettings : MonoBehaviour
{
	public bool loggedIn;
	string userName;
	string userPassword;
	
	public GameObject levelData;
	public levelData levelDataScript;

	public void Awake() {
	loggedIn = false;
	userName = PlayerPrefs.GetString("userName","[none]");
	userPassword = PlayerPrefs.GetString("userPassword","[none]");
	}

	public void Start() {
	}

	public void Update() {
	}
}
