using UnityEngine;

[System.Serializable]
public class successMessage : MonoBehaviour {
    // Use this for initialization
    public void Start() {
        // Grows from zero to the scale set in the editor over 2 s, overshooting with an elastic
        // ease.
        iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 2, "easetype", "easeoutelastic"));
    }

    // Update is called once per frame
    public void Update() { }
}
