using UnityEngine;
using System.Collections;

using Message;


public class KUser : MonoBehaviour 
{
    private const string localMessage = "localMessage";

    public static int accountID
    {
        set
		{
            KPlayerPrefs.SetInt("accID", value);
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
        set
		{
            KPlayerPrefs.SetString("opToken", value);
        }
    }

    public static string accountName
    {
        set
		{
            KPlayerPrefs.SetString("accName", value);
        }
    }

    public static string accountPswd
    {
        set
		{
            KPlayerPrefs.SetString("accPwd", value);
        }
    }

    public static string accountDKey
    {
        set
		{
            KPlayerPrefs.SetString("accDKey", value);
        }
    }

    public static bool accountBind
    {
        set
		{
            KPlayerPrefs.SetInt("accBind", value ? 1 : 0);
        }
    }

    public static bool accountFirst
    {
        set
		{
            KPlayerPrefs.SetInt("accFirst", value ? 0 : 1);
        }
    }

    public static bool accountLogin
    {
        set
		{
            KPlayerPrefs.SetInt("accLogined", value ? 1 : 0);
        }
    }

    public static int gameID
    {
        set
		{
            KPlayerPrefs.SetInt("gameID", value);
        }
    }

    public static bool gameGuided
    {
        set
		{
            KPlayerPrefs.SetInt("gameGuided", value ? 1 : 0);
        }
    }

    // 进入游戏
    public static bool gameEntered
    {
        set
		{
            KPlayerPrefs.SetInt("gameEntered", value ? 1 : 0);
        }
    }

    public static string gameNotice
    {
        set
		{
            KPlayerPrefs.SetString("userNotice", value);
        }
    }

    public static string selectPet
    {
        set
		{
			PlayerPrefsManager.SetSelectPet( value );
        }
    }

    public static string selectPlayer
    {
        set
		{
            KPlayerPrefs.SetString("playerSelectID", value);
        }
    }

    public static int highScore
    {
        set
		{
            KPlayerPrefs.SetInt("userHighScore", value);
        }
    }

    public static int weekScore
    {
        set
		{
            KPlayerPrefs.SetInt("userWeekScore", value);
        }
    }
    
    public static float userLevel
    {
        set
		{
            KPlayerPrefs.SetFloat("userLv", value);
        }
    }
    
    public static int userExp
    {
        set
		{
			KPlayerPrefs.SetInt("userExp", value);
        }
    }
    
    public static int gameLife
    {
        set
		{
            KPlayerPrefs.SetInt("userGameLife", value);
        }
    }

    public static int ranking
    {
        set
		{
            KPlayerPrefs.SetInt("userRanking", value);
        }
    }

    public static int reliveCount
    {
        set
		{
            KPlayerPrefs.SetInt("reliveCount", value);
        }
    }

    public static bool hasNewAchivement
    {
        set
		{
            KPlayerPrefs.SetInt("HasNewAchivement", value ? 1 : 0);
        }
    }

    public static bool hasNewDaily
    {
        set
		{
            KPlayerPrefs.SetInt("hasNewDaily", value ? 1 : 0);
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
            isLoging = true;

            //自动登录
            accountLogin = true;
                
            var packet = KProtocol.login;
            packet.Init(KUser.accountName, KUser.accountPswd);
            packet.GenerateData();
            
            packet.Callback((code, message) => {
                
				KLoadingView.instance.HideLoading();
                    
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
			
			if(accName == "" || accPw == ""){
				KUser.Register(accName, accPw, (code, message) => {
					if (code == (int)KNetPacket.ErrorCode.None)
            		{
						//判断是否进行新注册了账号的人
						PlayerPrefsManager.SetIsFirstLoginTrueOrFalse(false);
						
						//获取初始奖励数据
		                Hashtable reward = BeginnerConfiger.CreateBeginnerReward();
		                Debug.Log("reward:"+reward.ToString());
						
						UMengProcessor.ReportClick(ChannelManager.customEventKey.fg_datieyuming, null);
						
		                KPointManager.point.getValue((Hashtable)reward);
		                Debug.Log("gem:"+reward[Message.KPacket.gemKey].ToString()+" "+"coin: "+reward[Message.KPacket.coinKey].ToString());
						
	                    if (reward[Message.KPacket.gemKey].ToString() != "0")
	                        UMengProcessor.ReportClick(ChannelManager.customEventKey.first_get_gem, reward[Message.KPacket.gemKey].ToString());
	                    if (reward[Message.KPacket.coinKey].ToString() != "0")
	                        UMengProcessor.ReportClick(ChannelManager.customEventKey.first_get_coin, reward[Message.KPacket.coinKey].ToString());
	                    if (reward["diamond"].ToString() != "0")
	                        UMengProcessor.ReportClick(ChannelManager.customEventKey.first_get_diamond, reward["diamond"].ToString());
					}
					else
					{
						isLoging = false;
					}
						KLoadingView.instance.HideLoading();
				});
			}
			else
			{
				//自动登录
	            accountLogin = true;
	            
	            var packet = KProtocol.login;
				
				if(ChannelManager.channelManager.CurrentEnterChannelType == ChannelManager.SDKAttributes.ENTERCHANNEL.kMvn)
					packet.Init(accName, accPw);
				else
	            	packet.Init(KUser.accountName, KUser.accountPswd);

	            packet.GenerateData();
	            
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
        KUser.accountLogin = false;
        KPlayerPrefs.DeleteKey("op_token");
        KPlayerPrefs.DeleteKey("cityInfoGeted");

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
            
            packet.Callback((code, message) => {
                
                if (code == (int)KNetPacket.ErrorCode.None)
                {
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
    
    public static void Buy(KPacketBuy.BuyType buyType, int id, int count, System.Action<int, string> callback)
    {
        KPacketBuy packet = new KPacketBuy(buyType, (code, message) => {
            KLoadingView.instance.HideLoading();
            callback(code, message);
        });
        
        packet.Init(id, count);
        KNetProcessor.Instance.AddCommand(packet);
    }
    
    public static void Find(KPacketFind.FindType findType, System.Action<int, string> callback)
    {
        KPacketFind packet = new KPacketFind(findType, (code, message) => {
            KLoadingView.instance.HideLoading();
            callback(code, message);
        });
        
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
        if (!isGameEntering) 
        {
            isGameEntering = true;
            
            KPacketGame packet = new KPacketGame(KPacketGame.GameType.In, (code, message) => {
                
                KLoadingView.instance.HideLoading();
                
                KPlayerPrefs.DeleteKey("op_token");
                KPlayerPrefs.Save();
                isGameEntering = false;
                callback(code, message);
            });
            
            KNetProcessor.Instance.AddCommand(packet);
        }
    }
    
    public static void GameOut(System.Action<int, string> callback)
    {
        if (KUser.gameID != 0) 
        {
            KPacketGame packet = new KPacketGame(KPacketGame.GameType.Out, (code, message) => {
                KLoadingView.instance.HideLoading();
                callback(code, message);
            });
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
        KNetProcessor.Instance.AddCommand(packet);
    }
    
    public static void Select(KPacketSelect.SelectType selectType, int id, System.Action<int, string> callback)
    {
        KPacketSelect packet = new KPacketSelect(selectType, (code, message) => {
            KLoadingView.instance.HideLoading();
            callback(code, message);
        });
        
        packet.Init(id);
        KNetProcessor.Instance.AddCommand(packet);
    }
    
    public static void Upgrade(KPacketUpgrade.UpgradeType upgradeType, int id, System.Action<int, string> callback)
    {
        KPacketUpgrade packet = new KPacketUpgrade(upgradeType, (code, message) => {
            KLoadingView.instance.HideLoading();
            callback(code, message);
        });
        
        packet.Init(id);
        KNetProcessor.Instance.AddCommand(packet);
    }
}
