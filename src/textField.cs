/// <summary>
/// Edits levelData through a text box drawn at the screen's top-left, shown or hidden together with
/// two button objects. Start hides all three, and OnGUI draws the box only while ShowField has set
/// the flag.
/// </summary>
[System.Serializable]
public class textField : UnityEngine.MonoBehaviour
{
    public string levelData;
    
    public bool showField;
    
    public UnityEngine.GameObject okButton;
    
    public UnityEngine.GameObject cancelButton;
    
    public textField() {
    }
    
    public virtual void Start()
    {
        // Both button fields must be assigned before startup, or this call fails.
        HideField();
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void OnGUI()
    {
        if (showField)
        {
            // Assigning the returned text back each frame keeps user typing in levelData; the box
            // sits at 10,10 and is 200 by 20 pixels.
            levelData = UnityEngine.GUI.TextField(new UnityEngine.Rect(10, 10, 200, 20), levelData);
        }
    }
    
    public virtual void ShowField()
    {
        showField = true;
        okButton.active = true;
        cancelButton.active = true;
    }
    
    public virtual void HideField()
    {
        showField = false;
        okButton.active = false;
        cancelButton.active = false;
    }
    
    public virtual void Main()
    {
    }
}
