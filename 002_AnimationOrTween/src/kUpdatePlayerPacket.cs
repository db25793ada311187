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
