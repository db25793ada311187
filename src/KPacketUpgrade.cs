/*
 * Upgrade request for a prop, pet or actor. UpgradeType is the _netType, and each plain and Full
 * pair writes Init's id under the same key, so only the net type tells the two apart.
 */
using UnityEngine;
using System;
using System.Collections;


public class KPacketUpgrade : KNetPacket
{
    public enum UpgradeType
    {
        Prop = 30000,
        PropFull = 30001,
        Pet = 30002,
        PetFull = 30003,
        Player = 30004,
        PlayerFull = 30005,
    }

    private int _upgradeID;
    private UpgradeType _upgradeType;

    public KPacketUpgrade(UpgradeType upgradeType, Action<int, string> callback) : base(callback)
    {
        this._upgradeType = upgradeType;
        this._netType = (int)upgradeType;
		this._dataTable = new Hashtable();
    }

    public void Init(int id)
    {
        this._upgradeID = id;
    }

    public override void GenerateData()
    {
        switch (this._upgradeType)
        {
            // Prop and PropFull both send the prop id; the pet and actor pairs below work the same
            // way.
            case UpgradeType.Prop:
            case UpgradeType.PropFull:
                this._dataTable[propIDKey] = this._upgradeID;
                break;
            case UpgradeType.Pet:
            case UpgradeType.PetFull:
                this._dataTable[petIDKey] = this._upgradeID;
                break;
            case UpgradeType.Player:
            case UpgradeType.PlayerFull:
                this._dataTable[KPacketBuy.actorIDKey] = this._upgradeID;
                break;
        }
    }
}
