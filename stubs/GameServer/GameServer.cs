// Stand-in of the game's server (Fantashooting). A small HTTP server on 127.0.0.1 that answers the game's
// commands from state kept in memory (State.cs) by one handler a command (Commands.cs).
// A command is POST /<Command> with the UTF-8 JSON body {"token": "...", "data": {...}}; the answer is
// {"result": 1, "data": ...} or {"result": 0, "code": "<code>"}. GET /patch/<file> serves the patch folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
	// Refusals of this server's own. None is a code the client registers as an exception (GameInitial.cs
	// registers 1008-1012, 1018-1037, 1040-1061, 1065, 1066), so the caller's own handler gets them.
	public const string ShortOfFunds = "1013";  // not enough gold, gems, stamina or materials
	public const string NoSuchThing = "1014";   // no such member, hero, stage, mission, item, message, award or product
	public const string NotNow = "1015";        // already done today, mission over or above the player's level
	public const string BadRequest = "1016";    // a field is missing or wrong

	// While set, every command answers 1065 (the client's maintenance dialog).
	public bool maintenance;
	public TimeSpan tokenLifetime = TimeSpan.FromHours(24);
	public int redeemCooldownSeconds = 30;

	readonly string patchFolder;
	readonly Dictionary<string, Func<Account, JObject, object>> commands;
	HttpListener listener;
	Thread thread;

	public GameServer(string patchFolder)
	{
		this.patchFolder = Path.GetFullPath(patchFolder);
		Seed();
		commands = Commands();
	}

	// Listens on http://127.0.0.1:<port>/ (0: any free port) and returns the port.
	public int Start(int port)
	{
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
		thread.Start();
		return port;
	}

	public void Stop()
	{
		if (listener == null)
			return;
		listener.Close();
		thread.Join();
		listener = null;
	}

	// Every issued token becomes expired: the next command answers 1040, ChangeToken gives a new one.
	public void ExpireTokens()
	{
		lock (this)
			foreach (Account a in accounts)
				a.tokenExpires = DateTime.MinValue;
	}

	// Tells every member's next EventUpdate that the data of this event changed (4 announcement, 6 IAP list,
	// 7 daily award table, 8 award table, 9 forced version change, 10 game constants).
	public void Notify(int eventId)
	{
		lock (this)
			foreach (Account a in accounts)
				a.events.Add(eventId);
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; } // stopped
			try { Answer(context); }
			catch (Exception) { } // the game went away
			finally { context.Response.Close(); }
		}
	}

	void Answer(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		string path = Uri.UnescapeDataString(request.Url.AbsolutePath).TrimStart('/');
		if (request.HttpMethod == "GET" && path.StartsWith("patch/"))
		{
			string file = Path.GetFullPath(Path.Combine(patchFolder, path.Substring(6)));
			if (file.StartsWith(patchFolder + Path.DirectorySeparatorChar) && File.Exists(file))
				Reply(context, 200, "application/octet-stream", File.ReadAllBytes(file));
			else
				Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
			return;
		}
		if (request.HttpMethod != "POST" || !(commands.ContainsKey(path) || path == "Register" || path == "Login" || path == "CheckToken" || path == "ChangeToken"))
		{
			Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
			return;
		}
		string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
		string answer;
		lock (this)
			answer = JsonConvert.SerializeObject(Run(path, body));
		Reply(context, 200, "application/json", Encoding.UTF8.GetBytes(answer));
	}

	static void Reply(HttpListenerContext context, int status, string type, byte[] bytes)
	{
		context.Response.StatusCode = status;
		context.Response.ContentType = type;
		context.Response.ContentLength64 = bytes.Length;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
	}

	object Run(string command, string body)
	{
		try
		{
			if (maintenance)
				throw new Refusal("1065");
			JObject request = body.Trim().Length == 0 ? new JObject() : JObject.Parse(body);
			JObject data = request["data"] as JObject ?? new JObject();
			string token = (string)request["token"];
			object answer;
			switch (command)
			{
				case "Register": answer = Register(data); break;
				case "Login": answer = Login(data); break;
				case "CheckToken": answer = CheckToken(token); break;
				case "ChangeToken": answer = ChangeToken(token); break;
				default: answer = commands[command](Member(token), data); break;
			}
			return new Dictionary<string, object> { { "result", 1 }, { "data", answer ?? new JObject() } };
		}
		catch (Refusal r)
		{
			return new Dictionary<string, object> { { "result", 0 }, { "code", r.code } };
		}
		catch (Exception)
		{
			return new Dictionary<string, object> { { "result", 0 }, { "code", BadRequest } };
		}
	}

	// The member of a token: unknown 1059 (the client restarts), expired 1040 (the client asks ChangeToken).
	Account Member(string token)
	{
		Account a = MemberOfToken(token);
		if (a == null)
			throw new Refusal("1059");
		if (a.tokenExpires <= DateTime.UtcNow)
			throw new Refusal("1040");
		return a;
	}

	Account MemberOfToken(string token)
	{
		return string.IsNullOrEmpty(token) ? null : accounts.Find(a => a.token == token);
	}

	void NewToken(Account a)
	{
		a.token = Guid.NewGuid().ToString("N");
		a.tokenExpires = DateTime.UtcNow + tokenLifetime;
	}

	class Refusal : Exception
	{
		public readonly string code;
		public Refusal(string code) : base("refused " + code) { this.code = code; }
	}

	// ---------------------------------------------------------------- small helpers of the handlers

	// Server time, as the client compares it: UTC+8.
	static DateTime Now8 { get { return DateTime.UtcNow.AddHours(8); } }

	static string Date(DateTime time)
	{
		return time.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
	}

	static string Float(float value)
	{
		return value.ToString(CultureInfo.InvariantCulture);
	}

	static int Int(JObject data, string key)
	{
		return data[key].Value<int>();
	}

	// An int array field; a single number counts as an array of one.
	static int[] Ints(JToken token)
	{
		JArray array = token as JArray;
		return array != null ? array.Select(t => t.Value<int>()).ToArray() : new int[] { token.Value<int>() };
	}

	// A list answered column-wise, as the client reads it (data.id[i], data.nick_name[i]); other keys may be
	// added beside the columns.
	public class Table : Dictionary<string, object>
	{
		readonly string[] names;

		public Table(params string[] names)
		{
			this.names = names;
			foreach (string name in names)
				this[name] = new List<object>();
		}

		public void Row(params object[] values)
		{
			for (int i = 0; i < names.Length; i++)
				((List<object>)this[names[i]]).Add(values[i]);
		}
	}

	Account Find(int memberId)
	{
		Account a = accounts.Find(x => x.id == memberId);
		if (a == null)
			throw new Refusal(NoSuchThing);
		return a;
	}

	static Hero HeroOf(Account a, int heroId)
	{
		Hero h = a.heroes.Find(x => x.id == heroId);
		if (h == null)
			throw new Refusal(NoSuchThing);
		return h;
	}

	static void Pay(Account a, int gold, int gems)
	{
		if (a.money < gold || a.diamond < gems)
			throw new Refusal(ShortOfFunds);
		a.money -= gold;
		a.diamond -= gems;
	}

	int NewId()
	{
		return ++lastId;
	}

	// Stamina recovers one point every power_recover_time seconds while under the limit, counted from powerTime
	// (answered as challenge_time, from which the client counts the same way).
	void Recover(Account a)
	{
		if (a.powerTime == null)
			return;
		int step = gameConst.power_recover_time;
		int points = (int)((Now8 - a.powerTime.Value).TotalSeconds / step);
		a.power = Math.Max(a.power, Math.Min(PowerLimit, a.power + points));
		a.powerTime = a.power >= PowerLimit ? (DateTime?)null : a.powerTime.Value.AddSeconds(points * step);
	}

	void SpendPower(Account a, int amount)
	{
		Recover(a);
		if (a.power < amount)
			throw new Refusal(ShortOfFunds);
		a.power -= amount;
		if (a.power < PowerLimit && a.powerTime == null)
			a.powerTime = Now8;
	}

	void AddPower(Account a, int amount)
	{
		Recover(a);
		a.power += amount;
		if (a.power >= PowerLimit)
			a.powerTime = null;
	}

	int PowerLimit { get { return gameConst.master_level_0.power_limit; } }

	static void AddProp(Account a, int propId, int amount)
	{
		Prop p = a.props.Find(x => x.id == propId);
		if (p == null)
			a.props.Add(p = new Prop { rowId = a.props.Count + 1, id = propId });
		p.amount += amount;
	}

	static void AddMaterial(Account a, int materialId, int amount)
	{
		int had;
		a.materials.TryGetValue(materialId, out had);
		a.materials[materialId] = had + amount;
	}

	// An award of the award table into the member's inbox (type: 1 daily, 2 mission, 3 invite, 4 maintenance,
	// 5 tutorial, 6 gift code).
	void Give(Account a, int awardId, int type)
	{
		inbox.Add(new MemberAward { id = NewId(), member = a.id, award = awardId, type = type });
		a.events.Add(2);
	}

	void SendMessage(Account from, Account to, int type, int result)
	{
		messages.Add(new Message { id = NewId(), from = from.id, to = to.id, type = type, result = result });
		to.events.Add(1);
	}

	// The member's friends see changed data (level, stage, kills, last login, VIP) in their friend list.
	void FriendsChanged(Account a)
	{
		foreach (Account f in accounts.Where(x => a.friends.Contains(x.id)))
			f.events.Add(3);
	}

	static int HeroLevel(Account a)
	{
		Hero h = a.heroes.Find(x => x.id == a.hero);
		return h == null ? 1 : h.level;
	}

	static string LastLogin(Account a)
	{
		return a.lastLogin == DateTime.MinValue ? "false" : Date(a.lastLogin);
	}

	// The mission's counts of the member today (challenges taken) and in all (points).
	MissionProgress Progress(Account a, int missionId)
	{
		MissionProgress p;
		if (!a.missions.TryGetValue(missionId, out p))
			a.missions[missionId] = p = new MissionProgress();
		if (p.day != Now8.Date)
		{
			p.day = Now8.Date;
			p.rows = 0;
		}
		return p;
	}

	Mission OpenMission(int missionId)
	{
		Mission m = missions.Find(x => x.id == missionId);
		if (m == null)
			throw new Refusal(NoSuchThing);
		if (m.end <= Now8)
			throw new Refusal(NotNow);
		return m;
	}

	StageRule Stage(int stageId)
	{
		StageRule s = rules.stages.Find(x => x.id == stageId);
		if (s == null)
			throw new Refusal(NoSuchThing);
		return s;
	}
}
