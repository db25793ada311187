/*
 * Static front end for account state and server calls. Account and game values live in PlayerPrefs
 * behind properties, many of them write-only. Each request method builds a packet, runs
 * GenerateData, wraps the caller's callback so the loading view is hidden first, and queues the
 * packet on KNetProcessor; the answer comes later through the callback. The isLoging and
 * isGameEntering flags ignore repeat calls while one is outstanding, so a second Login before the
 * first answers does nothing and its callback never runs.
 */
using UnityEngine;
using System.Collections;



public class KUser : MonoBehaviour 
{
    private const string localMessage = "localMessage";

    public static int accountID
    {
        set
		{
            PlayerPrefs.SetInt("accID", value);
        }
    }

    /// <summary>
    /// 包含以下两类 saveToken
    /// 1. 普通账号 每次返回之后刷新
    /// 2. 试玩账号 存储即可，无需刷新
    /// </summary>
    /// <value>The account token.</value>
    public static string accountToken
    {
        // An empty string when no token was saved.
        get { return PlayerPrefs.GetString("opToken"); }
        set
		{
            PlayerPrefs.SetString("opToken", value);
        }
    }

    public static string accountName
    {
        get { return PlayerPrefs.GetString("accName"); }
        set
		{
            PlayerPrefs.SetString("accName", value);
        }
    }

    public static string accountPswd
    {
        get { return PlayerPrefs.GetString("accPwd"); }
        set
		{
            PlayerPrefs.SetString("accPwd", value);
        }
    }

    public static string accountDKey
    {
        set
		{
            PlayerPrefs.SetString("accDKey", value);
        }
    }

    public static bool accountBind
    {
        set
		{
            PlayerPrefs.SetInt("accBind", value ? 1 : 0);
        }
    }

    public static bool accountFirst
    {
        set
		{
            // Stored inverted: true saves 0 and false saves 1.
            PlayerPrefs.SetInt("accFirst", value ? 0 : 1);
        }
    }

    public static bool accountLogin
    {
        set
		{
            PlayerPrefs.SetInt("accLogined", value ? 1 : 0);
        }
    }

    public static int gameID
    {
        // 0 when never saved; GameOut and KPacketGame treat 0 as no game id.
        get { return PlayerPrefs.GetInt("gameID"); }
        set
		{
            PlayerPrefs.SetInt("gameID", value);
        }
    }

    public static bool gameGuided
    {
        set
		{
            PlayerPrefs.SetInt("gameGuided", value ? 1 : 0);
        }
    }

    // 进入游戏
    public static bool gameEntered
    {
        set
		{
            PlayerPrefs.SetInt("gameEntered", value ? 1 : 0);
        }
    }

    public static string gameNotice
    {
        set
		{
            PlayerPrefs.SetString("userNotice", value);
        }
    }

    public static string selectPet
    {
        get { return PlayerPrefsManager.GetSelectPet(); }
        set
		{
			PlayerPrefsManager.SetSelectPet( value );
        }
    }

    public static string selectPlayer
    {
        // Defaults to "1" when no actor was chosen.
        get { return PlayerPrefs.GetString("playerSelectID", "1"); }
        set
		{
            PlayerPrefs.SetString("playerSelectID", value);
        }
    }

    public static int lifeTime
    {
        set { PlayerPrefs.SetInt("userLifeTime", value); }
    }

    public static int highScore
    {
        set
		{
            PlayerPrefs.SetInt("userHighScore", value);
        }
    }

    public static int weekScore
    {
        set
		{
            PlayerPrefs.SetInt("userWeekScore", value);
        }
    }
    
    public static float userLevel
    {
        set
		{
            PlayerPrefs.SetFloat("userLv", value);
        }
    }
    
    public static int userExp
    {
        set
		{
			PlayerPrefs.SetInt("userExp", value);
        }
    }
    
    public static int gameLife
    {
        set
		{
            PlayerPrefs.SetInt("userGameLife", value);
        }
    }

    public static int ranking
    {
        set
		{
            PlayerPrefs.SetInt("userRanking", value);
        }
    }

    public static int reliveCount
    {
        set
		{
            PlayerPrefs.SetInt("reliveCount", value);
        }
    }

    public static bool hasNewAchivement
    {
        set
		{
            PlayerPrefs.SetInt("HasNewAchivement", value ? 1 : 0);
        }
    }

    public static bool hasNewDaily
    {
        set
		{
            PlayerPrefs.SetInt("hasNewDaily", value ? 1 : 0);
        }
    }


    //=========================================================================/
    //                              user
    //=========================================================================/

    static bool isLoging;
    static bool isRefreshing;
    static bool isGameEntering;
    
    static int curDistance;
    static int curScore;
    static bool isInNetState;
    static bool isSending;

    public static void Login(System.Action<int, string> callback)
    {
        if (!isLoging) 
        {
            // The flag is set before sending and cleared inside the callback, so no second login
            // starts while this one is waiting.
            isLoging = true;

            //自动登录
            accountLogin = true;
                
            // Uses the stored name and password, not any passed in.
            var packet = KProtocol.login;
            packet.Init(KUser.accountName, KUser.accountPswd);
            packet.GenerateData();
            
            packet.Callback((code, message) => {
                
				KLoadingView.instance.HideLoading();
                    
                // Cleared before the caller's callback, so the callback can log in again.
                isLoging = false;
                callback(code, message);
            });
            
            KNetProcessor.Instance.AddCommand(packet);
        }
    }

    public static void Login(string accName, string accPw, System.Action<int, string> callback)
    {
        if (!isLoging) 
        {
            isLoging = true;
			
			// An empty name or password turns the call into registration; the flag is cleared
			// first because Register checks it.
			if(accName == "" || accPw == ""){
				isLoging = false;
				// On success Register logs in and passes this same lambda as the login callback,
				// so the beginner reward below runs after the login reply. On failure the lambda
				// gets the register error directly.
				KUser.Register(accName, accPw, (code, message) => {
					if (code == (int)KNetPacket.ErrorCode.None)
            		{
						//判断是否进行新注册了账号的人
						PlayerPrefsManager.SetIsFirstLoginTrueOrFalse(false);
						
						//获取初始奖励数据
		                Hashtable reward = BeginnerConfiger.CreateBeginnerReward();
		                Debug.Log("reward:"+reward.ToString());
						
						UMengProcessor.ReportClick(ChannelManager.customEventKey.fg_datieyuming, null);
						
		                // The beginner reward is added to points; gem, coin and diamond are
		                // reported only when they are not "0".
		                KPointManager.point.getValue(reward);
		                Debug.Log("gem:"+reward[KNetPacket.gemKey].ToString()+" "+"coin: "+reward[KNetPacket.coinKey].ToString());
						
	                    if (reward[KNetPacket.gemKey].ToString() != "0")
	                        UMengProcessor.ReportClick(ChannelManager.customEventKey.first_get_gem, reward[KNetPacket.gemKey].ToString());
	                    if (reward[KNetPacket.coinKey].ToString() != "0")
	                        UMengProcessor.ReportClick(ChannelManager.customEventKey.first_get_coin, reward[KNetPacket.coinKey].ToString());
	                    if (reward["diamond"].ToString() != "0")
	                        UMengProcessor.ReportClick(ChannelManager.customEventKey.first_get_diamond, reward["diamond"].ToString());
					}
					else
					{
						isLoging = false;
					}
						KLoadingView.instance.HideLoading();
						callback(code, message);
				});
			}
			else
			{
				//自动登录
	            accountLogin = true;
	            
	            var packet = KProtocol.login;
				
				// Only kMvn uses the arguments; other channels log in with the stored name and
				// password.
				if(ChannelManager.channelManager.CurrentEnterChannelType == ChannelManager.SDKAttributes.ENTERCHANNEL.kMvn)
					packet.Init(accName, accPw);
				else
	            	packet.Init(KUser.accountName, KUser.accountPswd);

	            packet.GenerateData();
	            
	            // The first-login flag is set false, then true only when the reply data has is_new
	            // equal to "1"; a missing key leaves it false.
	            packet.Callback((code, message) => {
					//判断是否进行新注册了账号的人
					PlayerPrefsManager.SetIsFirstLoginTrueOrFalse(false);

					if(KProtocol.login._dataTable.ContainsKey("is_new")){
						if(KProtocol.login._dataTable["is_new"].ToString() == "1"){
							PlayerPrefsManager.SetIsFirstLoginTrueOrFalse(true);
						}
						else{
							PlayerPrefsManager.SetIsFirstLoginTrueOrFalse(false);
						}
					}
	                
					KLoadingView.instance.HideLoading();
	                    
	                isLoging = false;
	                callback(code, message);
	            });
	            
	            KNetProcessor.Instance.AddCommand(packet);
			}
        }
    }

    public static void LogOut(System.Action<int, string> callback)
    {
        // Clears the login flag and removes the op_token and cityInfoGeted keys before sending,
        // whatever the server answers.
        KUser.accountLogin = false;
        PlayerPrefs.DeleteKey("op_token");
        PlayerPrefs.DeleteKey("cityInfoGeted");

        var packet = KProtocol.logout;
        packet.GenerateData();
        packet.Callback((code, message) => {
            KLoadingView.instance.HideLoading();
            callback(code, message);
        });
        
        KNetProcessor.Instance.AddCommand(packet);
    }

    public static void Register(string accName, string accPw, System.Action<int, string> callback)
    {
        if (!isLoging) 
        {
            isLoging = true;
            
            var packet = KProtocol.register;
            packet.Init(accName, accPw);
            packet.GenerateData();
            
            // Success goes straight into Login with the caller's callback, so the caller gets the
            // login result and the loading view is hidden there.
            packet.Callback((code, message) => {
                
                if (code == (int)KNetPacket.ErrorCode.None)
                {
                    // Cleared before Login, which checks the same flag.
                    isLoging = false;
                    KUser.Login(callback);
                }
                else
                {
                    KLoadingView.instance.HideLoading();
                    
                    isLoging = false;
                    callback(code, message);
                }
            });
            
            KNetProcessor.Instance.AddCommand(packet);
        }
    }
    
    /// <summary>
    /// No busy flag here: every call queues its own packet.
    /// </summary>
    public static void Buy(KPacketBuy.BuyType buyType, int id, int count, System.Action<int, string> callback)
    {
        KPacketBuy packet = new KPacketBuy(buyType, (code, message) => {
            KLoadingView.instance.HideLoading();
            callback(code, message);
        });
        
        packet.Init(id, count);
        packet.GenerateData();
        KNetProcessor.Instance.AddCommand(packet);
    }
    
    public static void Find(KPacketFind.FindType findType, System.Action<int, string> callback)
    {
        KPacketFind packet = new KPacketFind(findType, (code, message) => {
            KLoadingView.instance.HideLoading();
            callback(code, message);
        });
        
        packet.GenerateData();
        KNetProcessor.Instance.AddCommand(packet);
    }

    public static void FindPets(System.Action<int, string> callback)
    {
        KUser.Find(KPacketFind.FindType.Pet, callback);
    }

    public static void FindPlayers(System.Action<int, string> callback)
    {
        KUser.Find(KPacketFind.FindType.Player, callback);
    }

    public static void FindProps(System.Action<int, string> callback)
    {
        KUser.Find(KPacketFind.FindType.Prop, callback);
    }

    public static void FindUser(System.Action<int, string> callback)
    {
        KUser.Find(KPacketFind.FindType.Account, callback);
    }

    public static void FindAchievement(System.Action<int, string> callback)
    {
        KUser.Find(KPacketFind.FindType.Achievement, callback);
    }

    public static void FindDailySign(System.Action<int, string> callback)
    {
        KUser.Find(KPacketFind.FindType.DaySign, callback);
    }

    public static void FindNotice(System.Action<int, string> callback)
    {
        KUser.Find(KPacketFind.FindType.Notice, callback);
    }

    public static void FindRanking(System.Action<int, string> callback)
    {
        KUser.Find(KPacketFind.FindType.Ranking, callback);
    }
    
    public static void GameIn(System.Action<int, string> callback)
    {
        // Repeat calls are ignored until the reply clears the flag.
        if (!isGameEntering) 
        {
            isGameEntering = true;
            
            KPacketGame packet = new KPacketGame(KPacketGame.GameType.In, (code, message) => {
                
                KLoadingView.instance.HideLoading();
                
                // The op_token key is removed and prefs are saved before the caller hears the
                // result.
                PlayerPrefs.DeleteKey("op_token");
                PlayerPrefs.Save();
                isGameEntering = false;
                callback(code, message);
            });
            
            packet.GenerateData();
            KNetProcessor.Instance.AddCommand(packet);
        }
    }
    
    public static void GameOut(System.Action<int, string> callback)
    {
        // With no game id nothing is sent and the callback never runs.
        if (KUser.gameID != 0) 
        {
            KPacketGame packet = new KPacketGame(KPacketGame.GameType.Out, (code, message) => {
                KLoadingView.instance.HideLoading();
                callback(code, message);
            });
            packet.GenerateData();
            KNetProcessor.Instance.AddCommand(packet);
        }
    }
    
    public static void Reward(KPacketReward.RewardType rewardType, int id, System.Action<int, string> callback)
    {
        KPacketReward packet = new KPacketReward(rewardType, (code, message) => {
            KLoadingView.instance.HideLoading();
            callback(code, message);
        });
        
        packet.Init(id);
        packet.GenerateData();
        KNetProcessor.Instance.AddCommand(packet);
    }
    
    public static void Select(KPacketSelect.SelectType selectType, int id, System.Action<int, string> callback)
    {
        KPacketSelect packet = new KPacketSelect(selectType, (code, message) => {
            KLoadingView.instance.HideLoading();
            callback(code, message);
        });
        
        packet.Init(id);
        packet.GenerateData();
        KNetProcessor.Instance.AddCommand(packet);
    }
    
    public static void Upgrade(KPacketUpgrade.UpgradeType upgradeType, int id, System.Action<int, string> callback)
    {
        KPacketUpgrade packet = new KPacketUpgrade(upgradeType, (code, message) => {
            KLoadingView.instance.HideLoading();
            callback(code, message);
        });
        
        packet.Init(id);
        packet.GenerateData();
        KNetProcessor.Instance.AddCommand(packet);
    }
}
