// Stand-in for the KSNet library's player-update packet (kUpdatePlayerPacket): its roles and the callback run once the game center has it.
using System;
using System.Collections.Generic;

namespace KSNet
{
	public class kUpdatePlayerPacket
	{
		public List<kRole> roles = new List<kRole> ();
		// Runs when the game center has taken the packet.
		public Action callback;
	}
}
