/*
 * Selection request for an actor or a pet. SelectType is the _netType, and GenerateData writes
 * Init's id under the actor or pet key; without Init the id sent is 0.
 */
using UnityEngine;
using System;
using System.Collections;


public class KPacketSelect : KNetPacket
{
    public enum SelectType : int
    {
        Player = 30006,
        Pet = 30007,
    }

    private int _selectID;
    private SelectType _selectType;

    public KPacketSelect(SelectType selectType, Action<int, string> callback) : base(callback)
    {
        this._selectType = selectType;
        this._netType = (int)selectType;
		this._dataTable = new Hashtable();
    }

    public void Init(int id)
    {
        this._selectID = id;
    }

    public override void GenerateData()
    {
        switch (this._selectType)
        {
            case SelectType.Player:
                this._dataTable[KPacketBuy.actorIDKey] = this._selectID;
                break;
            case SelectType.Pet:
                this._dataTable[petIDKey] = this._selectID;
                break;
        }
    }
}
