// Stand-in for the KSNet game center's player record (kPlayerBase): id, role, name, score and icon.
using KSNet;

public class kPlayerBase
{
	public int userid;
	public kRole roleID = new kRole ();
	public string name;
	public int score;
	public string icon;
}
