/*
 * Start and end of a round. In tells the server the selected actor and, once a game id exists,
 * level, effect, distance and pet fields. Out reports the round's coins, score, experience,
 * distance and end status, read from the game singletons when GenerateData runs.
 */
using UnityEngine;
using System;
using System.Collections;


public class KPacketGame : KNetPacket
{
    public enum GameType : int
    {
        In = 40000,
        Out = 40001,
    }

    public const string gameCoinKey = "game_coin";
    public const string gameScoreKey = "game_socre";
    public const string gameExpKey = "game_exp";

    private GameType _gameType;

    public KPacketGame(GameType gameType, Action<int, string> callback) : base(callback)
    {
        this._gameType = gameType;
        this._netType = (int)gameType;
		this._dataTable = new Hashtable();
    }

    public override void GenerateData()
    {
        switch (this._gameType)
        {
            case GameType.In:
                // The selected actor id is a string, "1" when none was saved.
                this._dataTable[KPacketBuy.actorIDKey] = KUser.selectPlayer;
                this._dataTable[statusKey] = 0;
                // With no stored game id, only the actor, status and game id are sent.
                if (KUser.gameID != 0)
                {
                    this._dataTable[levelKey] = 1;
                    this._dataTable[effectKey] = false;
                    this._dataTable[distKey] = 0;

                    var pet = new Hashtable();
                    
                    // Pet ids below 100 are raised to 100: "7" becomes 100 and "105" stays 105. A
                    // non-numeric id makes int.Parse throw FormatException.
                    pet[petIDKey] = Mathf.Max(int.Parse(KUser.selectPet), 100);
                    pet[levelKey] = 1;
                    
                    this._dataTable[KPacketFind.petsKey] = pet;
                }
                this._dataTable[gameIDKey] = KUser.gameID;
                break;
            case GameType.Out:
                this._dataTable[gameCoinKey] = KPointManager.point.gameCoin;
                this._dataTable[gameScoreKey] = KGameUI.Instance.kScoreController.kScore.score;
                this._dataTable[gameExpKey] = KPointManager.point.gameExp;
                // Distance is truncated: 123.9 is sent as 123.
                this._dataTable[distKey] = (int)KGameUI.Instance.kScoreController.kScore.distance;
                // Status is 2 when dyingByPlayer is set and 0 otherwise.
                this._dataTable[statusKey] = KPlayer.Instance.kPlayerController.dyingByPlayer ? 2 : 0;
                break;
        }
    }
}
