/*
 * Runs the options screen: a tap on a named label sets a selection code, and SelectionMade carries
 * out that choice. The music choice switches the volume between 0 and 0.5, updates the label and
 * saves the value under "musicVolume" in PlayerPrefs. The credits and done choices hand control to
 * another menu and deactivate this one. StartMenu loads the saved volume to set the label.
 */
using System;
using UnityEngine;

[Serializable, RequireComponent(typeof (ScreenRaycaster)), RequireComponent(typeof (FingerDownDetector))]
public class optionsMenu : MonoBehaviour
{
	public int selection;
	
	public float newVal;
	
	public SpriteText musicText;
	
	public GameObject musicOnOffObject;
	
	public SpriteText musicOnOffText;
	
	public GameObject creditsObject;
	
	public bool joystickUp;
	
	public bool joystickDown;
	
	public float musicSetting;
	
	public GameObject musicObject;
	
	public GameObject mainMenu;
	
	public GameObject creditsMenu;
	
	public AudioClip menuMove;
	
	public AudioClip menuSelect;
	
	public GameObject quitMenu;
	
	public joystick joystick;
	
	public bool button1Down;
	
	public bool button4Down;
	
	public Camera theCamera;
	
	public optionsMenu()
	{
	}
	
	public virtual void OnEnable()
	{
	}
	
	public virtual void OnDisable()
	{
	}
	
	public virtual void Start()
	{
		this.button1Down = true;
		this.button4Down = true;
	}
	
	public virtual void Update()
	{
		if (!this.quitMenu.active)
		{
		}
	}

	public virtual void FixedUpdate()
	{
	}
	
	public virtual void OnFingerDown(FingerDownEvent e)
	{
		// A tap that hit no object is ignored.
		if (e.Selection == null)
		{
			return;
		}
		string selectedName = e.Selection.name;
		// Only these three object names map to selection codes 1 to 3; a tap on anything else does
		// nothing.
		if (selectedName == "musicText")
		{
			this.selection = 1;
			this.SelectionMade();
		}
		else
		{
			if (selectedName == "creditsText")
			{
				this.selection = 2;
				this.SelectionMade();
			}
			else
			{
				if (selectedName == "doneText")
				{
					this.selection = 3;
					this.SelectionMade();
				}
			}
		}
	}
	
	public virtual void StartMenu()
	{
		this.button1Down = true;
		this.button4Down = true;
		// With no saved value this falls back to 0.5, so the label reads MUSIC ON.
		this.musicSetting = PlayerPrefs.GetFloat("musicVolume", 0.5f);
		if (this.musicSetting > 0)
		{
			this.musicOnOffText.Text = "MUSIC ON";
		}
		else
		{
			this.musicOnOffText.Text = "MUSIC OFF";
		}
		this.selection = 1;
		this.joystickUp = false;
		this.joystickDown = false;
	}
	
	public virtual void SelectionMade()
	{
		this.audio.PlayOneShot(this.menuSelect);
		switch (this.selection)
		{
		case 1:
			// Only an exact 0 turns music back on, at 0.5; any other value, such as a saved 0.8,
			// becomes 0.
			this.musicSetting = this.musicSetting == 0 ? 0.5f : 0;
			this.musicObject.audio.volume = this.musicSetting;
			this.musicOnOffText.Text = this.musicSetting > 0 ? "MUSIC ON" : "MUSIC OFF";
			PlayerPrefs.SetFloat("musicVolume", this.musicSetting);
			break;
		case 2:
			// The credits menu is activated and told to play its sound before this menu hides
			// itself.
			this.creditsMenu.SetActiveRecursively(true);
			this.creditsMenu.SendMessage("PlaySelectSound");
			this.gameObject.SetActiveRecursively(false);
			break;
		case 3:
			this.mainMenu.SendMessage("MakeMenuActive");
			this.gameObject.SetActiveRecursively(false);
			break;
		}
	}
	
	public virtual GameObject PickObject(Vector2 screenPos)
	{
		Ray ray = this.theCamera.ScreenPointToRay(screenPos);
		RaycastHit hit= default(RaycastHit);
		// Returns null when the ray hits no collider.
		if (!Physics.Raycast(ray, out hit))
		{
			return null;
		}
		return hit.collider.gameObject;
	}
	
	public virtual void Main()
	{
	}
}
