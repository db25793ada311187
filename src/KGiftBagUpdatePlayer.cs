/*
 * Wraps info.player in a single updatePlayer role and sends it to KGameCenter.instance with the
 * gathered callbacks.
 */
using System;
using KSNet;

public class KGiftBagUpdatePlayer
{
	public class Info
	{
		public kPlayerBase player;
	}

	public Info info = new Info ();
	Action _callBack;

	public void AddCallBack (Action callBack)
	{
		// Callbacks combine into one multicast delegate and are never removed, so each later
		// packet carries all of them.
		_callBack += callBack;
	}

	// Sends the player update; the callbacks run when the game center has it.
	public void MakeUpdatePlayerPacketNoLast ()
	{
		kUpdatePlayerPacket pk = new kUpdatePlayerPacket ();
		kRole role = new kRole ();
		// info.player must be set before sending; otherwise this throws.
		role.srcUserID = info.player.userid;
		role.updateValType = (int)eRoleUpdateValType.updatePlayer;
		role.srcSceneSvrID = info.player.roleID.srcSceneSvrID;
		role.data = info.player;
		pk.roles.Add (role);
		pk.callback = _callBack;
		KGameCenter.instance.sendPacket (pk);
	}
}
