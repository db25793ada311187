using Holoville.HOTween;

public class KShowUtils
{
	/// <summary>
	/// Plays the tip's tween; a tip already shown (null) shows nothing.
	/// </summary>
	public static void ShowTips(Tweener tween)
	{
		if (tween != null)
		{
			tween.Play();
		}
	}
}
