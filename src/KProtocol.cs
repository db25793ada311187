/*
 * _HttpPost sends the encrypted packet to the selected server, with the account token in the query
 * string. On success it leaves the reply in wwwText for KNetProcessor and calls success one frame
 * later; on a transport error it calls failure.
 */
using UnityEngine;
using System;
using System.Collections;


public static class KProtocol
{
	public const string encodeKey = "data";
	public const string numKey = "sn";

	public static KPacketLogin login = new KPacketLogin(KPacketLogin.LoginType.Login, null);
	public static KPacketLogin register = new KPacketLogin(KPacketLogin.LoginType.Register, null);
	public static KPacketLogin logout = new KPacketLogin(KPacketLogin.LoginType.Logout, null);

	// 回应包，KNetProcessor 在 RECEIVE 时取走
	public static string wwwText;

	private static WWW _www;

	public static IEnumerator _HttpPost(string packet, Action success, Action failure)
	{
		WWW www = _www = new WWW(KGameConstant.NETS_INFO[KGameConfig.NET_INDEX] + "?" + KNetPacket.accTokenKey + "=" + KUser.accountToken, KSecurity.Encrypt(packet));
		yield return www;

		// 已超时重发，旧的回应作废
		if (www != _www)
			yield break;

		if (string.IsNullOrEmpty(www.error))
		{
			wwwText = www.text;
			// 等 KNetProcessor 把回应交给发出的包
			yield return null;
			success();
		}
		else
		{
			failure();
		}
	}
}
