using UnityEngine;

/// <summary>
/// Currently has no members or behaviour.
/// </summary>
[System.Serializable]
public class editorTouchManager : MonoBehaviour {
}
