/*
 * Server address lists. MVN_LOGIN_NETS_INFO is the same array object as NETS_INFO, so a change to
 * either shows in both.
 */
using System;


public static class KGameConstant
{
	// 服务器地址由环境变量 KGAME_SERVER 指定，默认本机
	public static string[] NETS_INFO = { Environment.GetEnvironmentVariable("KGAME_SERVER") ?? "http://127.0.0.1:8080/" };
	public static string[] MVN_LOGIN_NETS_INFO = NETS_INFO;
}
