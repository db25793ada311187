// Stand-in for the game's HTTP game server: accounts and balances in memory, answering the client's request codes on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public class GameServer
{
	class Account
	{
		public string name, pswd, token;
		public int id, coin = 1000, gem = 10, life = 5, exp, highScore, gameID, actor = 1, pet;
		// props: counts; prop_lv, actors, pets: levels
		public Dictionary<string, Dictionary<int, int>> items = new Dictionary<string, Dictionary<int, int>> {
			["props"] = new Dictionary<int, int>(), ["prop_lv"] = new Dictionary<int, int>(),
			["actors"] = new Dictionary<int, int> { [1] = 1 }, ["pets"] = new Dictionary<int, int>() };
		public HashSet<string> rewards = new HashSet<string>();
	}

	const int MaxLevel = 5;
	// the packet cipher's table, as the client's KSecurity builds it
	static readonly byte[] table = SHA256.HashData(Encoding.UTF8.GetBytes("YOUR_CRYPT_CODE"));
	readonly List<Account> accounts = new List<Account>();
	HttpListener listener;
	int games;
	string notice = "Welcome";
	public int requests;

	public static void Main(string[] args)
	{
		new GameServer().Start(int.Parse(args[0]));
		Console.WriteLine("game server on http://127.0.0.1:" + args[0] + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	public void Start(int port)
	{
		var l = listener = new HttpListener();
		l.Prefixes.Add("http://127.0.0.1:" + port + "/");
		l.Start();
		Task.Run(async () => {
			while (l.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await l.GetContextAsync(); } catch (Exception) { return; }
				try { lock (accounts) Answer(ctx); }
				catch (Exception e) { Console.WriteLine(e.Message); ctx.Response.Abort(); }
			}
		});
	}

	public void Stop() { listener.Close(); }

	public int Coins(string name) { lock (accounts) return accounts.Find(a => a.name == name).coin; }

	void Answer(HttpListenerContext ctx)
	{
		requests++;
		var body = new MemoryStream();
		ctx.Request.InputStream.CopyTo(body);
		byte[] bytes = body.ToArray();
		for (int i = 0; i < bytes.Length; i++) bytes[i] ^= table[i % table.Length];
		string text = Encoding.UTF8.GetString(bytes);
		// commands come base64-wrapped, the heartbeat as plain JSON
		if (!text.StartsWith("{")) text = Encoding.UTF8.GetString(Convert.FromBase64String(text));
		var request = JsonNode.Parse(text).AsObject();
		var data = request["data"] as JsonObject ?? new JsonObject();
		string token = ctx.Request.QueryString["op_token"];
		Account acc = accounts.Find(a => a.token != null && a.token == token);
		var reply = new Dictionary<string, object>();
		int err = Handle(int.Parse(request["code"].ToString()), data, acc, reply);
		byte[] output = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new Dictionary<string, object> {
			["err_code"] = err, ["data"] = err == 0 ? reply : null }));
		ctx.Response.OutputStream.Write(output, 0, output.Length);
		ctx.Response.Close();
	}

	static string Str(JsonObject d, string key) { return d[key] == null ? "" : d[key].ToString(); }
	static int Int(JsonObject d, string key) { return d[key] == null ? 0 : int.Parse(d[key].ToString()); }
	static string NewToken() { return Convert.ToHexString(RandomNumberGenerator.GetBytes(8)).ToLower(); }

	// 0 = done; < 0 final (wrong password -2, too poor -3, unknown code -4, name taken or not allowed -5); 1 = sign in again and resend
	int Handle(int code, JsonObject d, Account acc, Dictionary<string, object> r)
	{
		string name = Str(d, "account_name"), pswd = Str(d, "account_passwd");
		switch (code)
		{
			case 0: return 0;	// heartbeat
			case 10001:	// register: the client sends name + password
				string pw = pswd.Substring(Math.Min(name.Length, pswd.Length));
				if (name == "") name = "guest" + (1001 + accounts.Count);
				if (pw == "") pw = NewToken();
				if (accounts.Exists(a => a.name == name)) return -5;
				acc = new Account { id = 1001 + accounts.Count, name = name, pswd = name + pw };
				accounts.Add(acc);
				r["account_passwd"] = pw;
				break;
			case 10000:	// login: name + password with a "control" hash, or on kMvn the password as typed and no hash
				acc = accounts.Find(a => a.name == name);
				if (acc == null || acc.pswd != (d["control"] == null ? name : "") + pswd) return -2;
				r["is_new"] = acc.exp == 0 && acc.highScore == 0 ? 1 : 0;
				break;
		}
		if (acc == null) return 1;
		int id = Int(d, "prop_id") + Int(d, "pet_id") + Int(d, "actor_id");
		switch (code)
		{
			case 10000: case 10001: acc.token = NewToken(); break;
			case 10003: acc.token = null; break;
			case 1: break;	// find account: the account data below
			case 2: r["pets"] = acc.items["pets"]; break;
			case 4: r["actors"] = acc.items["actors"]; break;
			case 8: r["props"] = acc.items["props"]; break;
			case 16: r["sign"] = acc.rewards.Count(k => k.StartsWith("50003")); break;
			case 32: r["notice"] = notice; break;
			case 64: r["rank"] = accounts.OrderByDescending(a => a.highScore).Select(a => new Dictionary<string, object> { ["account_name"] = a.name, ["hightest_score"] = a.highScore }).ToList(); break;
			case 128: r["finish"] = acc.rewards.ToList(); break;
			case 20000:	// buy props
				if (!Pay(acc, 100 * Int(d, "num"), 0)) return -3;
				Add(acc, "props", id, Int(d, "num"));
				r["props"] = acc.items["props"];
				break;
			case 40002: if (!Pay(acc, 0, 1)) return -3; break;	// revive
			case 20001: case 20002:	// draw a pet: the next one not owned
				if (!(code == 20001 ? Pay(acc, 500, 0) : Pay(acc, 0, 5))) return -3;
				Add(acc, "pets", 101 + acc.items["pets"].Count, 1);
				r["pets"] = acc.items["pets"];
				break;
			case 30006:	// buy, unlock or select a player
				if (!acc.items["actors"].ContainsKey(id) && !Pay(acc, 1000, 0)) return -3;
				if (!acc.items["actors"].ContainsKey(id)) Add(acc, "actors", id, 1);
				acc.actor = id;
				r["actors"] = acc.items["actors"];
				break;
			case 30007:
				if (!acc.items["pets"].ContainsKey(id)) return -5;
				acc.pet = id;
				break;
			case 30000: case 30001: case 30002: case 30003: case 30004: case 30005:	// upgrade one level, or full
				string kind = code < 30002 ? "prop_lv" : code < 30004 ? "pets" : "actors";
				if (kind != "prop_lv" && !acc.items[kind].ContainsKey(id)) return -5;
				acc.items[kind].TryGetValue(id, out int lv);
				int to = code % 2 == 1 ? MaxLevel : lv + 1;
				if (lv >= MaxLevel) return -5;
				if (!Pay(acc, 100 * (to - lv), 0)) return -3;
				acc.items[kind][id] = to;
				r[kind] = acc.items[kind];
				break;
			case 40000:	// game in: costs a life
				if (acc.life == 0) return -5;
				acc.life--;
				acc.gameID = ++games;
				break;
			case 40001:	// game out: the run's coins, exp and score
				if (acc.gameID == 0) return -5;
				acc.coin += Int(d, "game_coin");
				acc.exp += Int(d, "game_exp");
				acc.highScore = Math.Max(acc.highScore, Int(d, "game_socre"));
				acc.gameID = 0;
				break;
			case 50001: case 50002: case 50003: case 50004:	// rewards, once each
				if (!acc.rewards.Add(code + ":" + (Int(d, "account_id") + Int(d, "actor_id")))) return -5;
				acc.coin += 100;
				break;
			default: return -4;
		}
		r["account_id"] = acc.id; r["account_name"] = acc.name;
		r["coin"] = acc.coin; r["gem"] = acc.gem; r["life"] = acc.life; r["lv"] = 1 + acc.exp / 1000;
		r["exp"] = acc.exp; r["hightest_score"] = acc.highScore; r["game_id"] = acc.gameID;
		if (acc.token != null) r["op_token"] = acc.token;
		return 0;
	}

	static bool Pay(Account acc, int coin, int gem)
	{
		if (acc.coin < coin || acc.gem < gem) return false;
		acc.coin -= coin;
		acc.gem -= gem;
		return true;
	}

	static void Add(Account acc, string kind, int id, int n)
	{
		acc.items[kind].TryGetValue(id, out int have);
		acc.items[kind][id] = have + n;
	}
}
