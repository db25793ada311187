/// <summary>
/// Index into KGameConstant.NETS_INFO that KProtocol uses to choose the server; 0 selects the first
/// entry.
/// </summary>
public static class KGameConfig
{
	public static int NET_INDEX = 0;
}
