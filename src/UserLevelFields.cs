/// <summary>
/// Holds one user-made level's record as plain serializable fields: its id, author, name, level
/// data, creation text, and counters for difficulty, ranking, their vote counts, downloads and a
/// flag.
/// </summary>
[System.Serializable]
public class UserLevelFields {
	public int lid;
	public string author;
	public int difficulty;
	public int difficultyVotes;
	public int downloads;
	public int flag;
	public string levelData;
	public string name;
	public int ranking;
	public int rankingVotes;
	public string created;

	/// <summary>
	/// Copies each argument into the field in the same position, and checks or converts none of
	/// them.
	/// </summary>
	public UserLevelFields(int lid1,string author1,int difficulty1,int difficultyVotes1,int downloads1,int flag1,
	                       string levelData1,string name1,int ranking1,int rankingVotes1,string created1) {
		lid				= lid1;
		author			= author1;
		difficulty		= difficulty1;
		difficultyVotes	= difficultyVotes1;
		downloads		= downloads1;
		flag			= flag1;
		levelData		= levelData1;
		name			= name1;
		ranking			= ranking1;
		rankingVotes	= rankingVotes1;
		created 		= created1;
	}
}
