/*
 * Login, register, bind and logout requests. LoginType is the _netType, and Init stores the name
 * and password for GenerateData. Login on the kMvn channel sends the name and password as given;
 * on other channels it sends the name and a joined name and password string, after passing that
 * string and its HMAC-SHA256 to ComputeHashControl. Register and SinaBind send the name and the
 * joined string, and Logout adds no fields.
 */
using System;
using System.Security.Cryptography;
using System.Collections;
using System.Text;

using UnityEngine;


public partial class KPacketLogin : KNetPacket
{
    public enum LoginType : int
    {
        Login = 10000,
        Register = 10001,
        SinaBind = 10002,
        Logout = 10003,
    }

    public const string accIsBindKey = "is_bind";
    
    private string _accName;
    private string _accPswd;
    private LoginType _loginType;

    // 登陆注册
    public KPacketLogin(LoginType loginType, Action<int, string> callback) : base(callback)
    {
        this._loginType = loginType;
        this._netType = (int)loginType;
		this._dataTable = new Hashtable();
    }

    public void Init(string accName, string accPswd)
    {
        this._accName = accName;
        this._accPswd = accPswd;
    }

    public override void GenerateData()
    {
        switch (this._loginType)
        {
		case LoginType.Login:
			
	        	// The channel decides the form of the login fields.
	        	if(ChannelManager.channelManager.CurrentEnterChannelType == ChannelManager.SDKAttributes.ENTERCHANNEL.kMvn)
				{
					this._dataTable[accNameKey] = this._accName;
					this._dataTable[accPswdKey] = this._accPswd;
				} else {
	                // Name and password are joined directly: "ann" and "pw1" give "annpw1".
	                var pstr  = this._accName + this._accPswd;

	                HMACSHA256 hmac256=new HMACSHA256();
	                // The HMAC key is the UTF-8 bytes of the KGameSource object's name, so
	                // KGameSource.Instance has to exist before a non-kMvn login.
	                hmac256.Key = System.Text.Encoding.UTF8.GetBytes(KGameSource.Instance.gameObject.name);

					// ComputeHashControl gets both the joined string and its hash.
					ComputeHashControl(pstr, hmac256.ComputeHash(Encoding.UTF8.GetBytes(pstr)));
					hmac256.Clear();

	                this._dataTable[accNameKey] = this._accName;
	                this._dataTable[accPswdKey] = pstr;
	            }

				break;
            // Register and SinaBind send the same two fields and differ only by _netType.
            case LoginType.Register:
                this._dataTable[accNameKey] = this._accName;
                this._dataTable[accPswdKey] = this._accName + this._accPswd;
                break;
            case LoginType.SinaBind:
                this._dataTable[accNameKey] = this._accName;
                this._dataTable[accPswdKey] = this._accName + this._accPswd;
                break;
        }
    }
}
