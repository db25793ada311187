// Stand-in for the KSNet library's kinds of role update (eRoleUpdateValType).
namespace KSNet
{
	public enum eRoleUpdateValType
	{
		updatePlayer,
		updateGold,
	}
}
