/// <summary>
/// The save game, stored by OGDatastore as XML. A GameDb that was never stored is a new player's:
/// isVirginDb is set and the stage slots are empty until OGEngineDmz.InitGameDb fills them.
/// </summary>
public class GameDb
{
	/// <summary>
	/// OGEngineDmz.PatchValuesForOldUsers steps older saves (versions 1 to 3) up to this one.
	/// </summary>
	public const int LatestGameDbSchemaVersion = 4;

	/// <summary>
	/// One slot per play position: GameMgr ends the game after position 11 (CurStageNum > 10).
	/// </summary>
	public const int StageCount = 11;

	public const int NewPlayerLife = 5;
	/// <summary>
	/// "You will start off with 200 IQ points" (Word.Cunning).
	/// </summary>
	public const int NewPlayerIQ = 200;

	/// <summary>
	/// Progress and tutorial state of one play position (slot CurStageNum - 1).
	/// </summary>
	public class StageDb
	{
		public int stageNum;
		/// <summary>
		/// Seconds played on the stage while it was the furthest one reached.
		/// </summary>
		public float StageTime;
		public int mistake;
		public bool IsGetClue;
		public bool IsGetSolution;
		public bool IsSolved;
	}

	public bool isVirginDb = true;
	public int gameDbSchemaVersion;
	public StageDb[] stageDatas = new StageDb[StageCount];

	public int CurStageNum;
	public int HighestStageNum;
	public int IQ;
	public int life;

	// One-shot tutorials: shown while true, then cleared and saved.
	public bool FirstPlay;
	public bool SpinTraining;
	public bool SolutionTraining;
	public bool ClueTraining;
	public bool PreviousSolutionTraining;

	/// <summary>
	/// Set when the last stage is passed; Home then offers a reset instead of play.
	/// </summary>
	public bool AskForResetGame;
	public bool musicEnabled = true;

	// Score and coin totals of the engine's starter kit, read by OGEngineDmz.
	public int lastHighscore;
	public int lastScore;
	public int highscore;
	public int totalCoinsEarned;
	public int totalCoinsSpent;
	public int totalCharactersBuy;
	public int totalCharactersRewarded;

	public GameDb()
	{
		SetNewPlayerProgress();
	}

	public void SaveToDisk()
	{
		Singleton<OGDatastore>.Instance.SaveGameDbToDisk();
	}

	/// <summary>
	/// Back to a new player's progress, lives, IQ and tutorials, and saved. The music setting and
	/// the totals stay.
	/// </summary>
	public void ResetDb()
	{
		SetNewPlayerProgress();

		stageDatas = new StageDb[StageCount];
		for (int i = 0; i < stageDatas.Length; i++)
		{
			stageDatas[i] = new StageDb { stageNum = i + 1 };
		}

		SaveToDisk();
	}

	private void SetNewPlayerProgress()
	{
		CurStageNum = 1;
		HighestStageNum = 1;
		IQ = NewPlayerIQ;
		life = NewPlayerLife;

		FirstPlay = true;
		SpinTraining = true;
		SolutionTraining = true;
		ClueTraining = true;
		PreviousSolutionTraining = true;

		AskForResetGame = false;
	}
}
