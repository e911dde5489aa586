using UnityEngine;

public partial class levelData : MonoBehaviour {

	/// <summary>
	/// Runs after the static fields are set, so the grid takes their totalX by totalY by five.
	/// </summary>
	static levelData () {
		tileData = new int[totalX, totalY, 5];
	}

	/// <summary>
	/// Writes each built-in level that PlayerPrefs does not yet hold, from the lines "key layout"
	/// of the builtInLevels resource, before any level select reads them.
	/// </summary>
	public virtual void Awake () {
		foreach (string line in ((TextAsset)Resources.Load("builtInLevels")).text.Split('\n')) {
			string[] pair = line.Trim().Split(' ');
			if (pair.Length == 2 && !PlayerPrefs.HasKey(pair[0])) PlayerPrefs.SetString(pair[0], pair[1]);
		}
	}
}
