/// <summary>
/// 游戏界面的分数和距离
/// </summary>
public class KGameUI
{
	/// <summary>
	/// One shared instance, whose Score holds the current score and distance as plain fields.
	/// </summary>
	public static KGameUI Instance = new KGameUI();
	public ScoreController kScoreController = new ScoreController();

	public class ScoreController
	{
		public Score kScore = new Score();
	}

	public class Score
	{
		public int score;
		public float distance;
	}
}
