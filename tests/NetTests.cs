using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class NetTests : IDisposable
{
	internal class Reply
	{
		public int? code;
		public string message;
		public void Set(int c, string m) { code = c; message = m; }
	}

	GameServer server = new GameServer();
	int port;

	// the game-server stand-in on a free port, the game pointed at it, and the scene's net processor
	internal void Serve()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server.Start(port);
		KGameConstant.NETS_INFO[KGameConfig.NET_INDEX] = "http://127.0.0.1:" + port + "/";
		KProtocol.wwwText = null;
		new GameObject("KNetProcessor").AddComponent<KNetProcessor>();
		KGameSource.Instance = new KGameSource(new GameObject("KGameSource"));
	}

	public void Dispose() { if (port != 0) server.Stop(); }

	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
			EngineLoop.RunFrames(1);
		Assert.True(done());
	}

	internal static Reply Await(Action<Action<int, string>> call)
	{
		var reply = new Reply();
		call(reply.Set);
		RunUntil(() => reply.code != null);
		return reply;
	}

	internal static void SignIn()
	{
		Assert.Equal(0, Await(cb => KUser.Register("alice", "pw", cb)).code);
	}

	[Fact]
	public void RegisterThenLoginFillsUserAndPoints()
	{
		EngineLoop.Reset();
		Serve();
		SignIn();
		Assert.Equal(1001, PlayerPrefs.GetInt("accID"));
		Assert.Equal("alice", KUser.accountName);
		Assert.Equal(16, KUser.accountToken.Length);
		Assert.Equal(1000, PlayerPrefs.GetInt("coin"));
		Assert.Equal(5, PlayerPrefs.GetInt("life"));

		// kMvn sends the password as typed
		ChannelManager.channelManager.CurrentEnterChannelType = ChannelManager.SDKAttributes.ENTERCHANNEL.kMvn;
		var codes = new[] { Await(cb => KUser.Login("alice", "pw", cb)).code, Await(cb => KUser.Login("alice", "wrong", cb)).code };
		ChannelManager.channelManager.CurrentEnterChannelType = ChannelManager.SDKAttributes.ENTERCHANNEL.kDefault;
		Assert.Equal(new int?[] { 0, -2 }, codes);

		// an empty name registers a guest, logs it in and grants the beginner reward on top of the server's coins
		Assert.Equal(0, Await(cb => KUser.Login("", "", cb)).code);
		Assert.Equal("guest1002", KUser.accountName);
		Assert.Equal(1002, PlayerPrefs.GetInt("accID"));
		Assert.Equal(2000, PlayerPrefs.GetInt("coin"));
	}

	[Fact]
	public void BuyChangesCoinsOnServerAndInPoints()
	{
		EngineLoop.Reset();
		Serve();
		SignIn();
		Assert.Equal(0, Await(cb => KUser.Buy(KPacketBuy.BuyType.Prop, 7, 3, cb)).code);
		Assert.Equal(700, server.Coins("alice"));
		Assert.Equal(700, PlayerPrefs.GetInt("coin"));
	}

	[Fact]
	public void ErrorCodesFinalOrHandledAndResent()
	{
		EngineLoop.Reset();
		Serve();
		SignIn();
		// a positive code (stale token) is handled: sign in again, then the buy is resent
		KUser.accountToken = "stale";
		Assert.Equal(0, Await(cb => KUser.Buy(KPacketBuy.BuyType.Prop, 7, 1, cb)).code);
		Assert.Equal(900, server.Coins("alice"));
		Assert.Equal(900, PlayerPrefs.GetInt("coin"));

		// a negative code is final and reaches the callback with the table's text
		KUser.accountPswd = "wrong";
		var reply = Await(cb => KUser.Login(cb));
		Assert.Equal(-2, reply.code);
		Assert.Equal("账号或密码错误。", reply.message);
	}

	[Fact]
	public void QueueResendsAfterDisconnectResendsAndBeatsWhenIdle()
	{
		EngineLoop.Reset();
		Serve();
		SignIn();
		server.Stop();
		var buy = new Reply();
		var find = new Reply();
		KUser.Buy(KPacketBuy.BuyType.Prop, 7, 2, buy.Set);
		KUser.FindProps(find.Set);
		RunUntil(() => buy.code != null);
		// network failure reaches receiveError; the commands stay queued
		Assert.Equal(-1, buy.code);
		Assert.Equal("网络异常，请检查网络连接后重试。", buy.message);
		Assert.Null(find.code);

		server.Start(port);
		RunUntil(() => find.code != null);
		Assert.Equal(0, find.code);
		Assert.Equal(800, server.Coins("alice"));
		Assert.Equal(800, PlayerPrefs.GetInt("coin"));

		// resend sends the current command again
		int requests = server.requests;
		KNetPacket.ResendPacket();
		EngineLoop.RunFrames(5);
		Assert.Equal(++requests, server.requests);

		// idle: one heartbeat after Constant.HEARTBEAT seconds
		EngineLoop.RunFrames((int)(Constant.HEARTBEAT / Time.deltaTime) - 10);
		Assert.Equal(requests, server.requests);
		EngineLoop.RunFrames(20);
		Assert.Equal(requests + 1, server.requests);

		// a heartbeat lost with the server leaves the queue running
		server.Stop();
		EngineLoop.RunFrames((int)((Constant.HEARTBEAT + Constant.TIMEOUT) / Time.deltaTime) + 50);
		server.Start(port);
		Assert.Equal(0, Await(KUser.FindProps).code);

		// a resend with no current command (after a heartbeat) leaves the queue running
		KNetPacket.ResendPacket();
		Assert.Equal(0, Await(KUser.FindProps).code);
	}

	[Fact]
	public void JsonRoundTrip()
	{
		EngineLoop.Reset();
		var table = new Hashtable {
			{"s", "a\"b\\c/\n\t\u0001é"}, {"i", 42}, {"d", -2.5}, {"t", true}, {"f", false}, {"n", null},
			{"l", new ArrayList { 1, "x", new Hashtable { {"k", 3.25f} }, new ArrayList() }},
		};
		var back = (Hashtable)KJson.Deserialize(KJson.Serialize(table));
		Assert.Equal(7, back.Count);
		Assert.Equal(table["s"], back["s"]);
		Assert.Equal(42L, back["i"]);
		Assert.Equal(-2.5, back["d"]);
		Assert.Equal(true, back["t"]);
		Assert.Equal(false, back["f"]);
		Assert.True(back.ContainsKey("n") && back["n"] == null);
		var list = (IList)back["l"];
		Assert.Equal(new object[] { 1L, "x" }, new[] { list[0], list[1] });
		Assert.Equal(3.25, ((Hashtable)list[2])["k"]);
		Assert.Empty((IList)list[3]);

		var parsed = (Hashtable)KJson.Deserialize(" { \"u\" : \"\\u00e9\\/\" ,\n \"e\" : 1e2 } ");
		Assert.Equal("é/", parsed["u"]);
		Assert.Equal(100.0, parsed["e"]);
	}
}
