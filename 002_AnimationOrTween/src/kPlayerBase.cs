using KSNet;

public class kPlayerBase
{
	public int userid;
	public kRole roleID = new kRole ();
	public string name;
	public int score;
	public string icon;
}
