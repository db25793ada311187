/*
 * Purchase request. The BuyType value is also the packet's _netType, and GenerateData fills
 * _dataTable with fields chosen by that type from the id and count given to Init, so Init has to
 * come first, as in KUser.Buy.
 */
using UnityEngine;
using System;
using System.Collections;


public class KPacketBuy : KNetPacket
{
    public enum BuyType : int
    {
        Prop = 20000,
        Revive = 40002,
        /// <summary>
        /// The same value as KPacketSelect's and KPacketUnlock's Player type, so those packets all
        /// carry the same net type.
        /// </summary>
        Player = 30006,
        DrawPet = 20001,
        DrawPetSuper = 20002,
    }

    public const string drawCoinKey = "drawcoin";
    public const string drawGemKey = "drawgem";
    public const string drawPetKey = "drawpet";
    public const string drawPropKey = "drawprop";
    public const string reliveKey = "relive";
    public const string actorIDKey = "actor_id";

    private int _buyID;
    private int _buyNum;
    private BuyType _buyType;

    public KPacketBuy(BuyType buyType, Action<int, string> callback) : base(callback)
    {
        this._buyType = buyType;
        this._netType = (int)buyType;
		this._dataTable = new Hashtable();
    }

    public void Init(int id, int count)
    {
        this._buyID = id;
        this._buyNum = count;
    }

    public override void GenerateData()
    {
        switch (this._buyType)
        {
            // Only Prop sends the count; Revive sends the id under the relive key, and Player
            // sends it under the actor id key.
            case BuyType.Prop:
                this._dataTable[propIDKey] = this._buyID;
                this._dataTable[numberKey] = this._buyNum;
                break;
            case BuyType.Revive:
                this._dataTable[reliveKey] = this._buyID;
                break;
            case BuyType.Player:
                this._dataTable[actorIDKey] = this._buyID;
                break;
            // Both pet draws ignore Init and send 0 under the relive key; only their _netType
            // tells them apart.
            case BuyType.DrawPet:
                this._dataTable[reliveKey] = 0;
                break;
            case BuyType.DrawPetSuper:
                this._dataTable[reliveKey] = 0;
                break;
        }
    }
}
