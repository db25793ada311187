namespace KSNet
{
	public enum eRoleUpdateValType
	{
		updatePlayer,
		updateGold,
	}
}
