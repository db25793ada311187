/*
 * Unlock request identified only by its UnlockType value as _netType; GenerateData adds no fields.
 */
using UnityEngine;
using System;
using System.Collections;


public class KPacketUnlock : KNetPacket
{
    public enum UnlockType : int
    {
        Player = 30006,
    }

    private UnlockType _unlockType;

    public KPacketUnlock(UnlockType unlockType, Action<int, string> callback) : base(callback)
    {
        this._unlockType = unlockType;
        this._netType = (int)unlockType;
		this._dataTable = new Hashtable();
    }

    public void Init(int id)
    {
        
    }

    public override void GenerateData()
    {}
}
