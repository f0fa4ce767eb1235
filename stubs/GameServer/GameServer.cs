// Stand-in for the game's web servers (game-server.example, pvp-server.example, cpi-partner.example):
// one loopback HTTP server that answers the scripts' requests in the text or JSON they parse, all data in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

/// <summary>
/// Answers the game's HTTP calls from memory, one request at a time: Main reads the port argument
/// and the blacklist, coupon, partner-app and PvP-reward settings from environment variables, then
/// loops on the listener, and a request that throws gets its response aborted while the loop goes
/// on. Handle splits the raw URL itself, so a '+' in a value stays a '+', serves the icon, and
/// sends Answer's text as JSON when it starts with '{' and as plain text otherwise, or 404 "NoPage"
/// when Answer gives null. Answer picks its reply from the path /test2.php or else from the value
/// of a parameter whose name starts with "Type", and keeps a Player record per ID that P creates on
/// first use. Signed requests pass only when the Key parameter equals the MD5 hex of a salted
/// string built from other parameters. Nothing is written to disk, so all state is lost when the
/// process ends.
/// </summary>
public class Player
{
	public string device = string.Empty;
	public string nick = string.Empty;
	public Dictionary<string, string> data = new Dictionary<string, string>();	// uploads by kind
	public HashSet<string> coupons = new HashSet<string>();

	// PvP
	public bool pvp;
	public string seat, attack, energy, speed;
	public int clearDungeon, score;
	public int tickets = 5;
	public int fireCount = 3;
	public bool rewarded;
}

public static class GameServer
{
	static int port = 5080;
	static Dictionary<string, Player> players = new Dictionary<string, Player>();
	static HashSet<string> cpiPaid = new HashSet<string>();	// User/Package

	static HashSet<string> blackList;
	static Dictionary<string, string> coupons;
	static Dictionary<string, string> cpiApps;
	static string pvpReward;

	// 2x2 RGB PNG for the cross-promotion icons
	static readonly byte[] iconPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAEklEQVR42mP4z8DAAMIM/4EAAB/uBfvxq7p3AAAAAElFTkSuQmCC");

	// the restore code reads the fields back in upload order
	static readonly string[] playerFields = { "Admob", "UserGold", "UserRuby", "UserStone", "UserMission", "GameStart" };
	static readonly string[] gameFields = { "ClearHero", "LevelHero", "UpgradeHero", "RareHeroLevel", "PowerUpLevel", "GuardianLevel", "BossClear", "BossKill", "BossReward",
		"SlimeClearNum", "SlimeRewardNum", "GodMonLevel", "GodMonClear", "ClearDungeon", "DontEvo", "RandomRareHero" };
	static readonly string[] itemFields = { "ItemUpgrade", "AutoSpawn", "AutoEvolution", "AutoRuby", "SpeedItem", "MoveItem", "SpeedPackage", "BuyPackage", "ReviewRequest" };

	public static void Main(string[] args)
	{
		for (int i = 0; i < args.Length - 1; i++)
		{
			if (args[i] == "--port")
				port = int.Parse(args[i + 1]);
		}
		blackList = new HashSet<string>(Env("STUB_BLACKLIST").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
		coupons = Pairs("STUB_COUPONS");
		cpiApps = Pairs("STUB_CPI_APPS");
		pvpReward = Env("STUB_PVP_REWARD");

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
		listener.Start();
		Console.WriteLine("listening on " + port);

		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			try
			{
				Handle(context);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				context.Response.Abort();
			}
		}
	}

	static string Env(string name)
	{
		return Environment.GetEnvironmentVariable(name) ?? string.Empty;
	}

	// "A=x,B=y" -> { A: x, B: y }
	static Dictionary<string, string> Pairs(string name)
	{
		Dictionary<string, string> pairs = new Dictionary<string, string>();
		foreach (string item in Env(name).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
		{
			int eq = item.IndexOf('=');
			if (eq > 0)
				pairs[item.Substring(0, eq)] = item.Substring(eq + 1);
		}
		return pairs;
	}

	static void Handle(HttpListenerContext context)
	{
		// the scripts escape with Uri.EscapeUriString: '+' stays '+', so parse the raw query ourselves
		string raw = context.Request.RawUrl;
		int mark = raw.IndexOf('?');
		string path = mark < 0 ? raw : raw.Substring(0, mark);
		Dictionary<string, string> q = new Dictionary<string, string>();
		if (mark >= 0)
		{
			foreach (string part in raw.Substring(mark + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = part.IndexOf('=');
				string key = eq < 0 ? part : part.Substring(0, eq);
				q[Uri.UnescapeDataString(key)] = eq < 0 ? string.Empty : Uri.UnescapeDataString(part.Substring(eq + 1));
			}
		}

		if (path == "/icon.png")
		{
			Send(context, 200, "image/png", iconPng);
			return;
		}

		string host = context.Request.Headers["Host"] ?? ("127.0.0.1:" + port);
		string text = Answer(path, q, host);
		if (text == null)
			Send(context, 404, "text/plain", Encoding.UTF8.GetBytes("NoPage"));
		else
			Send(context, 200, text.StartsWith("{") ? "application/json" : "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text));
	}

	static void Send(HttpListenerContext context, int status, string type, byte[] body)
	{
		context.Response.StatusCode = status;
		context.Response.ContentType = type;
		context.Response.ContentLength64 = body.Length;
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}

	static string Get(Dictionary<string, string> q, string key)
	{
		string value;
		return q.TryGetValue(key, out value) ? value : string.Empty;
	}

	static int Int(Dictionary<string, string> q, string key)
	{
		int value;
		return int.TryParse(Get(q, key), out value) ? value : 0;
	}

	static Player P(string id)
	{
		Player p;
		if (!players.TryGetValue(id, out p))
		{
			p = new Player();
			players[id] = p;
		}
		return p;
	}

	// same as the scripts' getMD5
	static bool KeyOk(Dictionary<string, string> q, string value)
	{
		string md5 = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(value))).ToLowerInvariant();
		return string.Equals(md5, Get(q, "Key"), StringComparison.OrdinalIgnoreCase);
	}

	static string Upload(Player p, string kind, string value)
	{
		bool had = p.data.ContainsKey(kind);
		p.data[kind] = value;
		return had ? "update_OK" : "insert_OK";
	}

	static string Fields(Dictionary<string, string> q, string[] fields)
	{
		return string.Join(";", fields.Select(f => Get(q, f)));
	}

	// every field but ID, Key and the Type, as "A=1&B=2"
	static string Rest(Dictionary<string, string> q)
	{
		return string.Join("&", q.Where(e => e.Key != "ID" && e.Key != "Key" && !e.Key.StartsWith("Type")).Select(e => e.Key + "=" + e.Value));
	}

	static string Download(string id, string kind)
	{
		Player p;
		string value;
		if (players.TryGetValue(id, out p) && p.data.TryGetValue(kind, out value))
			return value;
		return "NoData";
	}

	static int Rank(int score)
	{
		return 1 + players.Values.Count(o => o.pvp && o.score > score);
	}

	static string Answer(string path, Dictionary<string, string> q, string host)
	{
		string id = Get(q, "ID");
		string type = q.Where(e => e.Key.StartsWith("Type")).Select(e => e.Value).FirstOrDefault() ?? string.Empty;
		Player p;

		// ServerTest: two forms of test2.php
		if (path == "/test2.php")
		{
			bool match;
			if (q.ContainsKey("Type"))
			{
				match = KeyOk(q, "KEY_SALT_PLACEHOLDER" + type + id);
				if (match)
					P(id).data["test_" + type] = Get(q, "Data");
			}
			else
				match = KeyOk(q, "KEY_SALT_PLACEHOLDER" + id + Get(q, "GID"));
			return match ? "match" : "mismatch";
		}

		switch (type)
		{
		// ---- ServerDataManager
		case "devicechecking":
			if (blackList.Contains(id))
				return "BlackList";
			if (!players.TryGetValue(id, out p) || p.device.Length == 0)
				return "ID_NO";
			return p.device == Get(q, "GID") ? "Same_Device" : "Other_Device";
		case "devicechange":
			string device = q.ContainsKey("GID") ? Get(q, "GID") : Get(q, "AID");
			if (device.Length == 0)
				return "Change_Fail";
			P(id).device = device;
			return "Change_Ok";
		case "idchecking":
			return players.TryGetValue(id, out p) && p.nick.Length > 0 ? "ID_OK" : "ID_NO";
		case "restorerun":
			bool backup = players.TryGetValue(id, out p) && (p.data.ContainsKey("player") || p.data.ContainsKey("game") || p.data.ContainsKey("item"));
			return backup ? "Restore_Enable" : "Restore_Disable";
		case "nickname_regist":
			string nick = Get(q, "NICK");
			if (!KeyOk(q, "SALT_PLACEHOLDER" + nick + id))
				return "nick_nokey";
			if (nick.Length == 0 || players.Any(e => e.Key != id && e.Value.nick == nick))
				return "nick_rep";
			P(id).nick = nick;
			return "nick_ok";
		case "playerdata_upload":
			if (!KeyOk(q, "SALT_PLACEHOLDER" + id + Get(q, "Admob")))
				return "Key_Error";
			p = P(id);
			if (p.device.Length == 0)
				p.device = Get(q, "GID");
			return Upload(p, "player", Fields(q, playerFields));
		case "gamedata_upload":
			if (!KeyOk(q, "SALT_PLACEHOLDER" + id + Get(q, "ClearHero")))
				return "Key_Error";
			return Upload(P(id), "game", Fields(q, gameFields));
		case "itemdata_upload":
			if (!KeyOk(q, "SALT_PLACEHOLDER" + id + Get(q, "AutoSpawn") + Get(q, "SpeedItem")))
				return "Key_Error";
			return Upload(P(id), "item", Fields(q, itemFields));
		case "playerdata_download":
		case "gamedata_download":
		case "itemdata_download":
			if (!KeyOk(q, "RESTORE_SALT_PLACEHOLDER" + id))
				return "Key Error";
			return Download(id, type.Substring(0, type.IndexOf("data")));

		// ---- ServerDataManager, ServerShopManager
		case "pushdata_upload":
		case "pushdataTest_upload":
			if (!KeyOk(q, "SALT_PLACEHOLDER" + id + "pushdata"))
				return "Key_Error";
			return Upload(P(id), type, Rest(q));
		case "shopdata_upload":
			if (!KeyOk(q, "KEY_SALT_PLACEHOLDER" + id + "shopdata"))
				return "Key_Error";
			return Upload(P(id), "shop", Rest(q));
		case "coupon_daily":
			if (!KeyOk(q, "KEY_SALT_PLACEHOLDER" + id + "dailycoupon"))
				return "Key Error";
			string code = Get(q, "CouponNum");
			string gift;
			if (!coupons.TryGetValue(code, out gift))
				return "NoCoupon";
			return P(id).coupons.Add(code) ? gift : "Used";

		// ---- PvpServerManager
		case "pvpmemberdata_upload":
			if (!KeyOk(q, "KEY_SALT_PLACEHOLDER" + id + Get(q, "ClearDungeon")))
				return "Key_Error";
			p = P(id);
			bool had = p.seat != null;
			p.pvp = true;
			p.clearDungeon = Int(q, "ClearDungeon");
			p.seat = Get(q, "PvpHeroSeat");
			p.attack = Get(q, "PvpHeroAttack");
			p.energy = Get(q, "PvpHeroEnergy");
			p.speed = Get(q, "PvpHeroSpeed");
			return had ? "update_OK" : "insert_OK";
		case "pvpPlayData":
			if (!KeyOk(q, "KEY_SALT_PLACEHOLDER" + id + Get(q, "ClearDungeon")))
				return "Key_Error";
			p = P(id);
			p.pvp = true;
			p.clearDungeon = Int(q, "ClearDungeon");
			p.score += Int(q, "GetPvpScore");
			p.tickets = Math.Max(0, p.tickets - Int(q, "TicketUsed"));
			p.fireCount = Math.Max(0, p.fireCount + Int(q, "FireCharge") - Int(q, "FireUsed"));
			// fireInfinite: a DragonPack above 0 in the stored shop upload
			bool dragonPack = Download(id, "shop").Split('&').Any(f => f.StartsWith("DragonPack=") && int.TryParse(f.Substring(11), out int n) && n > 0);
			return string.Format("{0};{1};{2};{3};{4}", p.nick, p.tickets, p.score, dragonPack ? 1 : 0, p.fireCount);
		case "pvpBattleSetting":
			if (!KeyOk(q, "KEY_SALT_PLACEHOLDER" + id + Get(q, "ClearDungeon")))
				return "Key_Error";
			// the other player whose cleared floor is nearest the asked one
			int floor = Int(q, "MatchingNum");
			Player opp = players.Where(e => e.Key != id && e.Value.seat != null).Select(e => e.Value)
				.OrderBy(o => Math.Abs(o.clearDungeon - floor)).FirstOrDefault();
			if (opp == null)
				return "Matching_Fail";
			return string.Join(";", opp.nick, opp.seat, opp.attack, opp.energy, opp.speed, opp.score);
		case "pvpranking_receive":
			// its key uses ClearDungeon, which the request does not carry: not checked
			List<Player> ranked = players.Values.Where(o => o.pvp).OrderByDescending(o => o.score).Take(100).ToList();
			if (ranked.Count == 0)
				return "Ranker_NO";
			return string.Join("#", ranked.Select(o => o.nick + ";" + o.score));
		case "myranking":
			return Rank(Int(q, "PlayerPvpScore")).ToString();
		case "oppranking":
			return Rank(Int(q, "OppPvpScore")).ToString();
		case "pvprankingreward_receive":
			// the caller reads any text as "ruby;stone": no reward is the empty answer
			if (!KeyOk(q, "KEY_SALT_PLACEHOLDER" + id + Get(q, "ClearDungeon")))
				return string.Empty;
			p = P(id);
			if (pvpReward.Length == 0 || p.rewarded)
				return string.Empty;
			p.rewarded = true;
			return pvpReward;

		// ---- cpi-partner.example/GetList.php (AllianceManager)
		case "GetList_V2":
			string user = Get(q, "User");
			string icon = "http://" + host + "/icon.png";
			var list = cpiApps.Where(a => a.Key != Get(q, "MyPackage")).Select(a => new {
				AppName = a.Value, Package = a.Key, Icon = icon, Featured = "0", Result = cpiPaid.Contains(user + "/" + a.Key) ? 0 : 1 });
			return JsonSerializer.Serialize(new { list = list.ToList() });
		case "SetPoint":
			string package = Get(q, "Package");
			bool known = cpiApps.ContainsKey(package);
			bool paid = known && cpiPaid.Add(Get(q, "User") + "/" + package);
			return JsonSerializer.Serialize(new { Success = known, Package = package, Result = paid ? 1 : 0 });
		}
		return null;
	}
}
