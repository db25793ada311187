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
