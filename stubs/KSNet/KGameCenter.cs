// Stand-in for the KSNet network library's game-center client (KGameCenter): keeps each player-update packet in sent and calls back at once; nothing reaches a server.
using System.Collections.Generic;
using KSNet;

public class KGameCenter
{
	public static KGameCenter instance = new KGameCenter ();
	public kPlayerBase player = new kPlayerBase ();
	// Players by rank, best first.
	public List<kPlayerBase> ranking = new List<kPlayerBase> ();
	public List<kUpdatePlayerPacket> sent = new List<kUpdatePlayerPacket> ();

	public void sendPacket (kUpdatePlayerPacket pk)
	{
		sent.Add (pk);
		if (pk.callback != null)
			pk.callback ();
	}
}
