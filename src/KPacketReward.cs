/*
 * Reward claim. RewardType is the _netType, and Init's id goes into the table for Achievement
 * under accIDKey and for Daily under the actor id key. DaySign and Share send an empty table, so
 * only the net type identifies them.
 */
using UnityEngine;
using System;
using System.Collections;


public class KPacketReward : KNetPacket
{
    public enum RewardType : int
    {
        Achievement = 50001,
        Daily = 50002,
        DaySign = 50003,
        Share = 50004,
    }

    private int _rewardID;
    private RewardType _rewardType;

    public KPacketReward(RewardType rewardType, Action<int, string> callback) : base(callback)
    {
        this._rewardType = rewardType;
        this._netType = (int)rewardType;
		this._dataTable = new Hashtable();
    }

    public void Init(int id)
    {
        this._rewardID = id;
    }

    public override void GenerateData()
    {
        switch (this._rewardType)
        {
            // GenerateData reads _rewardID, so Init has to run first.
            case RewardType.Achievement:
                this._dataTable[accIDKey] = this._rewardID;
                break;
            case RewardType.Daily:
                this._dataTable[KPacketBuy.actorIDKey] = this._rewardID;
                break;
            case RewardType.DaySign:
                break;
            case RewardType.Share:
                break;
        }
    }
}
