// Stand-in for the KSNet library's role update (kRole) carried in a player-update packet.
namespace KSNet
{
	public class kRole
	{
		public int srcUserID;
		public int updateValType;
		public int srcSceneSvrID;
		public int srcSceneSvrTime;
		public object data;
	}
}
