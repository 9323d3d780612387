using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;

// All requests to the game server go through here. A request is the body ({token, data}) as JSON, posted to
// the server's address (MyGameSetting.server) + the command; requests are sent one after another from a queue.
// A reply's callbacks get its text. A reply whose code (or a connection error, "ConnectError", or a time-out,
// "TimeUp") has an exception registered goes to that handler instead: "ClearSend" drops the queue,
// "ReSend" keeps the request to send again after the handler's own requests.
[Serializable]
public class ServerCommunicate : MonoBehaviour
{
	public delegate void OnReceive(string data);

	public enum URL
	{
		AgreeFriend, Announcement, AskFriend, AwardList, AwardTable, BuyStrength, ChangeToken, CheckToken,
		DailyAwardTable, DoTask, EquipProps, EventUpdate, FSActivity, FriendList, FriendMessage, GameConst,
		GameTime, GetAward, IapBuyAndroid, IapList, Login, PurchaseCharacter, PurchaseProps, PurchaseShield,
		Redeem, Register, ResetPw, RoleRevive, SearchFriend, SkillUp, StageChallenge, StageSettle, TaskChallenge,
		TaskList, TaskSettle, Teach, TraitGridPurchase, TraitLearn, TraitReset, TroopsList, VIPPurchase,
		WeaponCraft, WeaponEquip, WeaponUpgrade
	}

	private class Request
	{
		public string name;
		public string url;
		public Hashtable body;
		public OnReceive[] callbacks;
	}

	[NonSerialized]
	private static List<Request> queue = new List<Request>();
	[NonSerialized]
	private static Hashtable exceptions = new Hashtable();
	[NonSerialized]
	private static bool sending;
	[NonSerialized]
	private static ServerCommunicate self;

	public static void CreateCommunicate(string name, URL url, Hashtable body, params OnReceive[] callbacks)
	{
		CreateCommunicate(queue.Count, name, url.ToString(), body, true, callbacks);
	}

	public static void CreateCommunicate(string name, string url, Hashtable body, params OnReceive[] callbacks)
	{
		CreateCommunicate(queue.Count, name, url, body, true, callbacks);
	}

	public static void CreateCommunicate(string name, URL url, Hashtable body, bool immediately, params OnReceive[] callbacks)
	{
		CreateCommunicate(queue.Count, name, url.ToString(), body, immediately, callbacks);
	}

	// index: the request's place in the queue (0 goes first); immediately false leaves it for SendImmediately.
	public static void CreateCommunicate(int index, string name, URL url, Hashtable body, bool immediately, params OnReceive[] callbacks)
	{
		CreateCommunicate(index, name, url.ToString(), body, immediately, callbacks);
	}

	private static void CreateCommunicate(int index, string name, string url, Hashtable body, bool immediately, OnReceive[] callbacks)
	{
		Request r = new Request();
		r.name = name;
		r.url = url;
		r.body = body;
		r.callbacks = callbacks;
		queue.Insert(Mathf.Min(index, queue.Count), r);
		if (immediately)
			SendImmediately();
	}

	public static void SendImmediately()
	{
		if (sending || queue.Count == 0)
			return;
		if (self == null)
		{
			self = new GameObject("ServerCommunicate").AddComponent<ServerCommunicate>();
			DontDestroyOnLoad(self.gameObject);
		}
		sending = true;
		self.StartCoroutine(self.Send());
	}

	public static void AddException(string code, string mode, OnReceive handler)
	{
		exceptions[code] = new object[] { mode, handler };
	}

	// The patch server's address of the file; "" when there is no patch server.
	public static string FetchAssetBundleDownLoadPath(string file)
	{
		return MyGameSetting.patchServer.Length > 0 ? MyGameSetting.patchServer + file : string.Empty;
	}

	public virtual IEnumerator Send()
	{
		while (queue.Count > 0)
		{
			Request r = queue[0];
			if (r.body.ContainsKey("token"))
				r.body["token"] = MemberProfile.token;
			Hashtable headers = new Hashtable();
			headers["Content-Type"] = "application/json";
			WWW www = new WWW(MyGameSetting.server + r.url, Encoding.UTF8.GetBytes(JsonMapper.ToJson(r.body)), headers);
			yield return www;

			string code = null;
			if (www.error != null)
				code = www.error.IndexOf("timeout", StringComparison.OrdinalIgnoreCase) >= 0 ? "TimeUp" : "ConnectError";
			else
				code = ReplyCode(www.text);
			if (code != null && exceptions.ContainsKey(code))
			{
				object[] exception = (object[])exceptions[code];
				if ((string)exception[0] == "ClearSend")
					queue.Clear();
				sending = false;
				((OnReceive)exception[1])(code == "ConnectError" || code == "TimeUp" ? "network" : code);
				yield break;
			}
			queue.Remove(r);
			string text = www.error != null ? string.Empty : www.text;
			for (int i = 0; r.callbacks != null && i < r.callbacks.Length; i++)
			{
				try
				{
					r.callbacks[i](text);
				}
				catch (Exception e)
				{
					Debug.LogError("*ServerCommunicate " + r.name + " receive error - " + e);
				}
			}
		}
		sending = false;
	}

	// The code of a refused reply ({"result": not 1, "code": …}); null for an accepted one.
	private static string ReplyCode(string text)
	{
		try
		{
			JsonData json = JsonMapper.ToObject(text);
			if (json["result"].ToString() != "1" && ((IDictionary)json).Contains("code"))
				return json["code"].ToString();
		}
		catch (Exception)
		{
		}
		return null;
	}
}
