/*
 * Keeps the channel the game was entered through, and passes custom event keys with their data on
 * to UMengProcessor.ReportEvent. The shared instance is channelManager.
 */
using System.Collections;


public class ChannelManager
{
	public static ChannelManager channelManager = new ChannelManager();

	/// <summary>
	/// Until it is set, this holds kDefault, the enum's first value.
	/// </summary>
	public SDKAttributes.ENTERCHANNEL CurrentEnterChannelType;

	public class SDKAttributes
	{
		public enum ENTERCHANNEL
		{
			kDefault,
			kMvn,
		}
	}

	public static class customEventKey
	{
		public const string fg_datieyuming = "fg_datieyuming";
		public const string first_get_gem = "first_get_gem";
		public const string first_get_coin = "first_get_coin";
		public const string first_get_diamond = "first_get_diamond";
		public const string request_server = "request_server";
	}

	public void ReportChannelEvent(string eventKey, Hashtable data)
	{
		UMengProcessor.ReportEvent(eventKey, data);
	}
}
