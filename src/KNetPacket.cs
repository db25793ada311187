/*
 * Base request packet: it holds the request code, a data table and a one-shot callback.
 * KNetProcessor sends the packet, then sets receivePacket to the reply JSON, or sets receiveError
 * when the transport fails. A successful reply copies account and balance fields into KUser and
 * KPointManager before the callback runs. Positive error codes go to HandlingError, which signs in
 * again and queues the same packet. Subclasses fill _dataTable in GenerateData.
 */
using System;
using System.Collections.Generic;
using System.Collections;


public class KNetPacket
{
    public const string codeKey = "code";
    public const string errCodeKey = "err_code";

    public const string accNameKey = "account_name";
    public const string accPswdKey = "account_passwd";
    public const string accIDKey = "account_id";
    public const string accTokenKey = "op_token";

    public const string coinKey = "coin";
    public const string gemKey = "gem";
    public const string levelKey = "lv";
    public const string lifeKey = "life";
    public const string lifeTimeKey = "life_time";
    public const string distKey = "distance";
    public const string scoreKey = "score";
    public const string hiScoreKey = "hightest_score";
    public const string expKey = "exp";

    public const string gameIDKey = "game_id";

	public const string propIDKey = "prop_id";
    public const string petIDKey = "pet_id";
    public const string awardsKey = "awards";
    public const string numberKey = "num";
    public const string statusKey = "status";
    public const string effectKey = "effect";
    public const string dayKey = "day";

    /// <summary>
    /// Messages for the final, negative error codes; -1 and -5 come from ErrorCode. A negative code
    /// with no entry reaches the callback with an empty message.
    /// </summary>
    public static Dictionary<int, string> _errorTable = new Dictionary<int, string>(){
        {(int)ErrorCode.Net, "网络异常，请检查网络连接后重试。"},
        {-2, "账号或密码错误。"},
        {-3, "金币或宝石不足。"},
        {-4, "未知的请求。"},
        {(int)ErrorCode.Refused, "无法完成该操作。"},
    };

    /// <summary>
    /// NotNeedRetry has the same value as None, 0. It marks the boundary: codes above it are
    /// retried, and codes below it are final.
    /// </summary>
    public enum ErrorCode : int
    {
        None = 0,
        Net = -1,
        Refused = -5,

        NotNeedRetry = 0,
    }

    /// <summary>
    /// Cleared after every call to Callback(code, message), so each callback fires at most once
    /// unless it is set again.
    /// </summary>
    private Action<int, string> _callback;

    public Hashtable _dataTable;

    // 请求码，KNetProcessor 发包时读取
    public int _netType;

	public KNetPacket(){}
    
	// 构造时初始化 callback
	// 发包后要从 callback 拿处理好的数据用
	public KNetPacket(Action<int,string> callback)
    {
        this._callback = callback;
    }

    // KNetProcessor 获得返回值后，调用此处赋值
    public string receivePacket
    {
        set
        {
            Hashtable recvTable = (Hashtable)KJson.Deserialize(value);
            int errorCode = int.Parse(recvTable[errCodeKey].ToString());

            // With no connection, the reply is ignored: nothing is stored, and the callback
            // neither fires nor is cleared.
            if (KNetProcessor.Instance.netIsConnected)
            {
                if (errorCode == (int)ErrorCode.None)
                {
                    // When the reply has no "data" table, the whole reply is used and the callback
                    // fires at once. The field updates below still run on it, and the later
                    // Callback call finds the callback already cleared. For example,
                    // SuccessCallBack's reply holds only err_code, so it only fires the callback
                    // with (0, "").
                    this._dataTable = (Hashtable)recvTable[KProtocol.encodeKey];
                    
                    if (this._dataTable == null)
                    {
                        this._dataTable = recvTable;
                        this.Callback(errorCode, "");
                    }

                    if(this._dataTable.ContainsKey(accIDKey))
                    {
                        // These fields go through ToString and int.Parse, so they must be
                        // whole-number text. Level alone is parsed as a double and kept as a
                        // float.
                        KUser.accountID = int.Parse(this._dataTable[accIDKey].ToString());
                    }

                    if (this._dataTable.ContainsKey(accTokenKey))
                    {
                        KUser.accountToken = this._dataTable[accTokenKey].ToString();
                    }

					if (this._dataTable.ContainsKey(accNameKey))
                    {
                        KUser.accountName = this._dataTable[accNameKey].ToString();
                    }

					if (this._dataTable.ContainsKey(accPswdKey))
                    {
                        KUser.accountPswd = this._dataTable[accPswdKey].ToString();
                    }

					if (this._dataTable.ContainsKey(coinKey))
                    {
                        // Coin, gem and life overwrite the values stored in PlayerPrefs; they are
                        // not added to them.
                        KPointManager.point.setValue(KPointManager.PointKey.coin, int.Parse(this._dataTable[coinKey].ToString()));
                    }

					if (this._dataTable.ContainsKey(gemKey))
                    {
                        KPointManager.point.setValue(KPointManager.PointKey.gem, int.Parse(this._dataTable[gemKey].ToString()));
                    }

					if (this._dataTable.ContainsKey(lifeKey))
                    {
                        KPointManager.point.setValue(KPointManager.PointKey.life, int.Parse(this._dataTable[lifeKey].ToString()));
                    }

					if (this._dataTable.ContainsKey(lifeTimeKey))
                    {
                        KUser.lifeTime = int.Parse(this._dataTable[lifeTimeKey].ToString());
                    }

					if (this._dataTable.ContainsKey(levelKey))
                    {
						KUser.userLevel = (float)double.Parse(this._dataTable[levelKey].ToString());
                    }

					if (this._dataTable.ContainsKey(hiScoreKey))
                    {
                        KUser.highScore = int.Parse(this._dataTable[hiScoreKey].ToString());
                    }

					if (this._dataTable.ContainsKey(expKey))
                    {
                        KUser.userExp = int.Parse(this._dataTable[expKey].ToString());
                    }

                    if (this._dataTable.ContainsKey(gameIDKey))
                    {
                        KUser.gameID = int.Parse(this._dataTable[gameIDKey].ToString());
                        // Only a positive id counts as a game in progress; a game_id of 0 sets
                        // gameEntered to false.
                        KUser.gameEntered = KUser.gameID > 0;
                    }

                    this.Callback(errorCode, "");
                }
                else if (errorCode > (int)ErrorCode.NotNeedRetry) 
                {
                    this.HandlingError(recvTable);   //自处理，并重发
                }
                else 
                {
                    this.Callback(errorCode, _errorTable.ContainsKey(errorCode) ? _errorTable[errorCode] : "");
                }
            }
        }
    }

    /// <summary>
    /// The assigned value is not read: any transport failure reports Net (-1) with its table
    /// message.
    /// </summary>
    public string receiveError
    {
        set
        {
            int errorCode = (int)ErrorCode.Net;
            this.Callback(errorCode, _errorTable[errorCode]);
        }
    }

	public void Callback(Action<int, string> callback)
    {
        this._callback = callback;
    }

	/// <summary>
	/// Clearing after the call means a later reply for this packet reaches nobody unless a new
	/// callback is set first.
	/// </summary>
	public void Callback(int code, string message)
    {
        if (this._callback != null)
        {
            // 触发回调
		    this._callback(code, message);
        }

        this._callback = null;
    }
    
    /// <summary>
    /// Fakes a successful reply with no data, so the callback gets (0, "") through the normal
    /// receive path, provided the net is connected.
    /// </summary>
    public void SuccessCallBack()
    {
        this.receivePacket = KJson.Serialize(new Hashtable(){
            {errCodeKey, "0"},
            {KProtocol.encodeKey, null},
        });
    }

	/// <summary>
	/// 根据发包类型填充发包数据
	/// </summary>
	public virtual void GenerateData()
	{}
    
    /// <summary>
    /// 根据 errCode 处理错误
    /// </summary>
    public virtual void HandlingError(object error)
    {
        // 登录失效：重新登录后重发
        KUser.Login((code, message) => {
            if (code == (int)ErrorCode.None)
                KNetProcessor.Instance.AddCommand(this);
            else
                this.Callback(code, message);
        });
    }

    /// <summary>
    /// 重发上次发送中断的包
    /// </summary>
    public static void ResendPacket()
    {
        // Only sets a resend status on KNetProcessor; the resending itself happens there.
        KNetProcessor.Instance.SetResendStatus();
    }
}
