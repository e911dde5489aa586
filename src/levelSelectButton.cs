/*
 * Shows one level-select button's number, lock icon and star count, all read from saved
 * PlayerPrefs values. UpdateNumber locks the button when its number is above the saved
 * "highestLevel", and UpdateStars turns on as many of the three star objects as the level's saved
 * "<levelName>stars" count.
 */
using UnityEngine;

[System.Serializable]
public class levelSelectButton : MonoBehaviour {
	// Stars
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public int starCount = 0;
	
	public GameObject backgroundObject;
	public bool flashBackground = false;
	public SpriteText levelText;
	public GameObject lockObject;
	
	public void Start () {
		if (flashBackground) StartFlashing();
	}
	
	public void Update () {
	}
	
	public virtual void StartFlashing () {
	}
	
	public virtual void StopFlashing () {
		flashBackground = false;
	}
	
	public virtual void UpdateNumber (int newNumber) {
		// We tack an empty string of len 0 so that the number is converted to a string.
		levelText.Text = string.Empty + newNumber;
		
		// "highestLevel" defaults to 1: with it saved as 3, button 4 shows its lock and buttons 1
		// to 3 do not.
		if (newNumber > PlayerPrefs.GetInt("highestLevel",1)) lockObject.active = true;
		else lockObject.active = false;
	}
	
	public virtual void UpdateStars (string levelName) {
		// How many stars are there?
		starCount = PlayerPrefs.GetInt(levelName + "stars", 0);
		// Show the stars
		switch (starCount)
		{
			case 0:
				star1.active = false;
				star2.active = false;
				star3.active = false;
				break;
			case 1:
				star1.active = true;
				star2.active = false;
				star3.active = false;
				break;
			case 2:
				star1.active = true;
				star2.active = true;
				star3.active = false;
				break;
			case 3:
				star1.active = true;
				star2.active = true;
				star3.active = true;
				break;
		}
	}
}
