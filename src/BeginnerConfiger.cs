/*
 * Returns a fresh new-player reward table each call: 10 gems, 1000 coins and 0 diamonds.
 */
using System.Collections;


public static class BeginnerConfiger
{
	// 新手奖励
	public static Hashtable CreateBeginnerReward()
	{
		return new Hashtable(){
			{KNetPacket.gemKey, 10},
			{KNetPacket.coinKey, 1000},
			{"diamond", 0},
		};
	}
}
