using UnityEngine;

[System.Serializable]
public partial class levelData : MonoBehaviour {

	/// <summary>
	/// Static so every scene object shares one grid; NonSerialized keeps Unity from saving it with
	/// the component. The static constructor allocates it as totalX by totalY by five.
	/// </summary>
	[System.NonSerialized]
	public static int[,,] tileData;
	/// <summary>
	/// Instance fields, not static, so only this component can read these tile codes.
	/// </summary>
	int floor = 1;
	int ladder = 2;
	int pole = 3;
	int tube = 4;
	int player = 5;
	int robot = 6;
	int computer = 7;
	int crate = 8;
	[System.NonSerialized]
	public static int totalX = 30;
	[System.NonSerialized]
	public static int totalY = 30;
	[System.NonSerialized]
	public static bool userLevelsUpdated = false;
	[System.NonSerialized]
	public static int downloadStatus = 0;
	[System.NonSerialized]
	public static int totalUserLevels = 0;
	[System.NonSerialized]
	public static string currentLevel;
	[System.NonSerialized]
	public static bool playingCustomLevel = false;
	[System.NonSerialized]
	public static int customLevelNumber;
	[System.NonSerialized]
	public static UserLevelFields[] userLevels;
	[System.NonSerialized]
	public static bool levelActive;
}
