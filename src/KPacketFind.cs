/*
 * Query request for account data. The FindType value is the _netType, and GenerateData adds a
 * fixed code number for each type under codeKey. The types are distinct powers of two from 1 to
 * 128, and each request names one of them.
 */
using UnityEngine;
using System;
using System.Collections;


public class KPacketFind : KNetPacket
{
    public enum FindType
    {
        Account = 1,
        Pet = 2,
        Player = 4,
        Prop = 8,
        DaySign = 16,
        Notice = 32,
        Ranking = 64,
        Achievement = 128,
    }

    /// <summary>
    /// Names of sections in the server data; KPacketGame also uses petsKey for the pet it sends.
    /// </summary>
    public const string actorsKey = "actors";
    public const string petsKey = "pets";
    public const string tasksKey = "tasks";
    public const string goalsKey = "goals";
    public const string activitiesKey = "activities";
    public const string accountKey = "account";
    public const string noticeKey = "notice";
    public const string propsKey = "props";
    public const string rankingKey = "rank";
    public const string daySignKey = "sign";
    public const string finishKey = "finish";

    private FindType _findType;

    public KPacketFind(FindType findType, Action<int, string> callback) : base(callback)
    {
        this._findType = findType;
        this._netType = (int)findType;
		this._dataTable = new Hashtable();
    }

    public override void GenerateData()
    {
        switch (this._findType)
        {
            // Account adds nothing, so only the _netType identifies it.
            case FindType.Account:
                break;
            case FindType.Pet:
                // Each type writes one fixed code; calling GenerateData again overwrites the same
                // keys.
                this._dataTable[codeKey] = 20005;
                break;
            case FindType.Player:
                this._dataTable[codeKey] = 20004;
                break;
            case FindType.Prop:
                this._dataTable[codeKey] = 20003;
                break;
            case FindType.DaySign:
                this._dataTable[codeKey] = 30008;
                break;
            case FindType.Notice:
                this._dataTable[codeKey] = 30010;
                // Notice also sends the stored game id, which is 0 if none was ever saved.
                this._dataTable[gameIDKey] = KUser.gameID;
                break;
            case FindType.Ranking:
                this._dataTable[codeKey] = 30011;
                break;
            case FindType.Achievement:
                this._dataTable[codeKey] = 30012;
                break;
        }
    }
}
