/*
 * Builds server requests and handles their JSON replies, copying parsed values into static
 * game-state classes such as MemberProfile, CacheData, MyCharacterInfo, GameConst and FSActivity.
 * Each request is a Hashtable holding the current MemberProfile.token plus an optional "data"
 * Hashtable, handed to ServerCommunicate.CreateCommunicate together with the handler(s) that
 * receive the reply string. Most handlers parse the reply with LitJson and change state only when
 * "result" reads "1". Several senders chain: SendPurchaseProp ends in SendEquipProp, and
 * SendWeaponCraft ends in SendWeaponUpgrade, which ends in SendWeaponEquip. Error handlers lead to
 * alert dialogs whose confirm button runs either OnConfirmRestartGame, which resets cached lobby
 * state and reloads through Scene_Loading, or OnClickRetry, which resends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Every method except the empty constructor and Main is static, so the handlers are used as plain
/// delegates and no instance state is involved.
/// </summary>
[Serializable]
public class ManagerReceive : MonoBehaviour
{
	public ManagerReceive()
	{
	}

	/// <summary>
	/// Rebuilds the player's profile from a reply. Nothing changes unless result is "1" and data
	/// has at least one member.
	/// </summary>
	public static void ReceiveMemberProfile(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1" && jsonData["data"].Count > 0)
		{
			int index = 0;
			// IDictionary view of data, used to test optional keys with Contains before reading
			// them. Keys read without such a test, like power or money, must be present in every
			// reply.
			IDictionary dictionary = jsonData["data"] as IDictionary;
			// The name is cleared first so that a null nick_name leaves it empty rather than
			// keeping the previous player's name. The null test is needed because ToString on a
			// null entry would throw.
			MemberProfile.name = string.Empty;
			if (!RuntimeServices.EqualityOperator(jsonData["data"]["nick_name"], null))
			{
				MemberProfile.name = jsonData["data"]["nick_name"].ToString();
			}
			MemberProfile.strength = UnityBuiltins.parseInt(jsonData["data"]["power"].ToString());
			MemberProfile.lv = UnityBuiltins.parseInt(jsonData["data"]["master_level"].ToString());
			MemberProfile.exp = UnityBuiltins.parseInt(jsonData["data"]["master_exp"].ToString());
			MemberProfile.lastStage = UnityBuiltins.parseInt(jsonData["data"]["stage_f_id"].ToString());
			// Both fields hold the same value right after each profile load.
			MemberProfile.server_last_stage = MemberProfile.lastStage;
			MemberProfile.kill = UnityBuiltins.parseInt(jsonData["data"]["total_kill"].ToString());
			MemberProfile.killBoss = UnityBuiltins.parseInt(jsonData["data"]["boss_kill"].ToString());
			// challenge_time is kept as the raw string, unparsed.
			CacheData.costStrengthTime = jsonData["data"]["challenge_time"].ToString();
			// Unlike the name, inviteCode is not cleared first, so a missing or null invite_code
			// keeps the previous value.
			if (dictionary.Contains("invite_code"))
			{
				if (!RuntimeServices.EqualityOperator(jsonData["data"]["invite_code"], null))
				{
					MemberProfile.inviteCode = jsonData["data"]["invite_code"].ToString();
				}
			}
			MemberProfile.gold = UnityBuiltins.parseInt(jsonData["data"]["money"].ToString());
			MemberProfile.gem = UnityBuiltins.parseInt(jsonData["data"]["diamond"].ToString());
			// When role_f_id is absent, useCharacter keeps its previous value.
			if (dictionary.Contains("role_f_id"))
			{
				MemberProfile.useCharacter = UnityBuiltins.parseInt(jsonData["data"]["role_f_id"].ToString());
			}
			// Weapons come from two parallel arrays read at the same index: weapon_f_id [3, 7]
			// with weapon_level [2, 5] gives AssignWeaponLv(3, 2) then AssignWeaponLv(7, 5).
			// weapon_f_id is read without a Contains test, so it must be present.
			MemberProfile.weapon.Clear();
			index = 0;
			while (index < jsonData["data"]["weapon_f_id"].Count)
			{
				MemberProfile.AssignWeaponLv(UnityBuiltins.parseInt(jsonData["data"]["weapon_f_id"][index].ToString()), UnityBuiltins.parseInt(jsonData["data"]["weapon_level"][index].ToString()));
				index++;
			}
			// The list is cleared before the key test, so a reply without teaching_id leaves the
			// tutorial list empty rather than stale.
			MemberProfile.tutorial.Clear();
			if (dictionary.Contains("teaching_id"))
			{
				index = 0;
				while (index < jsonData["data"]["teaching_id"].Count)
				{
					MemberProfile.tutorial.Add(UnityBuiltins.parseInt(jsonData["data"]["teaching_id"][index].ToString()));
					index++;
				}
			}
			// Cleared before the key test like the tutorial list; source_f_id and source_amount
			// are parallel arrays paired by index.
			MemberProfile.material.Clear();
			if (dictionary.Contains("source_f_id"))
			{
				index = 0;
				while (index < jsonData["data"]["source_f_id"].Count)
				{
					MemberProfile.AddMaterial(UnityBuiltins.parseInt(jsonData["data"]["source_f_id"][index].ToString()), UnityBuiltins.parseInt(jsonData["data"]["source_amount"][index].ToString()));
					index++;
				}
			}
			// When vip is present, vip_diamond and vip_spiderweb are read unconditionally and must
			// also be present; all three are passed on as raw strings.
			if (dictionary.Contains("vip"))
			{
				VIP.SetVIP(dictionary["vip"].ToString());
				VIP.CountDownFetchGemTime(dictionary["vip_diamond"].ToString());
				VIP.CountDownFetchSpiderWebTime(dictionary["vip_spiderweb"].ToString());
			}
			if (dictionary.Contains("is_buyed_iap"))
			{
				// purchased becomes true only when the text is exactly "1"; without the key the
				// previous value stays.
				MemberProfile.purchased = jsonData["data"]["is_buyed_iap"].ToString().Equals("1");
			}
		}
	}

	/// <summary>
	/// Rebuilds FriendInfo.list from column arrays in data, where index i of every column belongs
	/// to the same friend.
	/// </summary>
	public static void ReceiveFriendList(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			// Cleared before the type test, so a data value that is not an object leaves an empty
			// list and returns without setting resetFriendList.
			FriendInfo.list.Clear();
			if (jsonData["data"].GetJsonType() != LitJson.JsonType.Object)
			{
				return;
			}
			// The id column sets the row count; every other column must have at least as many
			// entries.
			for (int i = 0; i < jsonData["data"]["id"].Count; i++)
			{
				int friendId = UnityBuiltins.parseInt(jsonData["data"]["id"][i].ToString());
				FriendInfo friendInfo = new FriendInfo();
				friendInfo.sID = friendId;
				friendInfo.name = jsonData["data"]["nick_name"][i].ToString();
				friendInfo.memberLv = UnityBuiltins.parseInt(jsonData["data"]["master_level"][i].ToString());
				// The stored stage is what MemberProfile.GetNextStage returns for the sent stage,
				// not the raw value.
				friendInfo.lastStage = MemberProfile.GetNextStage(UnityBuiltins.parseInt(jsonData["data"]["stage"][i].ToString()), false);
				friendInfo.bossKill = UnityBuiltins.parseInt(jsonData["data"]["boss_kill"][i].ToString());
				friendInfo.totalKill = UnityBuiltins.parseInt(jsonData["data"]["total_kill"][i].ToString());
				friendInfo.login = jsonData["data"]["last_login"][i].ToString();
				friendInfo.characterID = UnityBuiltins.parseInt(jsonData["data"]["current_role"][i].ToString());
				// Only the first ability level is filled, from role_level.
				friendInfo.abilityLv[0] = UnityBuiltins.parseInt(jsonData["data"]["role_level"][i].ToString());
				friendInfo.vip.TransformData(jsonData["data"]["vip"][i].ToString());
				// Entries are keyed by the friend's server id rather than by row position.
				FriendInfo.list[friendId] = friendInfo;
			}
			// Reached only after a full rebuild, so this flag marks a fresh list.
			CacheData.resetFriendList = true;
		}
	}

	/// <summary>
	/// Rebuilds the player's character list from parallel role columns plus optional per-role
	/// sub-objects keyed by role_id.
	/// </summary>
	public static void OnReceiveCharacterInfo(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			int roleCount = jsonData["data"]["role_f_id"].Count;
			IDictionary dictionary = jsonData["data"] as IDictionary;
			MyCharacterInfo.locals.Clear();
			// current is cleared before the rebuild and this method assigns no new one, so code
			// relying on current must run after something sets it again.
			MyCharacterInfo.current = null;
			for (int i = 0; i < roleCount; i++)
			{
				// Levels are stored one less than sent: role_level 5 becomes 4, special_skills 1
				// becomes 0; the third slot is 0.
				int[] levels = new int[]
				{
					UnityBuiltins.parseInt(jsonData["data"]["role_level"][i].ToString()) - 1,
					UnityBuiltins.parseInt(jsonData["data"]["special_skills"][i].ToString()) - 1,
					0
				};
				// Only the first experience slot comes from the server; the other two are 0.
				int[] exps = new int[]
				{
					UnityBuiltins.parseInt(jsonData["data"]["role_exp"][i].ToString()),
					0,
					0
				};
				int roleId = UnityBuiltins.parseInt(jsonData["data"]["role_f_id"][i].ToString());
				// Slots not listed by the server stay 0. The per-role weapon_f_id array must not
				// be longer than MemberProfile.maxWeapon, or the write below goes out of range.
				int[] weapons = new int[MemberProfile.maxWeapon];
				// role_id, not role_f_id, names the sub-object under data that holds this role's
				// weapons and trait grid; roles without one keep an all-zero weapon array.
				string key = jsonData["data"]["role_id"][i].ToString();
				if (dictionary.Contains(key))
				{
					for (int j = 0; j < jsonData["data"][key]["weapon_f_id"].Count; j++)
					{
						weapons[j] = UnityBuiltins.parseInt(jsonData["data"][key]["weapon_f_id"][j].ToString());
					}
					IDictionary roleData = jsonData["data"][key] as IDictionary;
					// grid_level sets the slot count; skill_f_id may be missing or shorter, giving
					// id 0 for those slots. Slots are numbered from 1 and grid levels stored one
					// less: grid_level [3, 1] with skill_f_id [12] gives Restore(role, common, 1,
					// 12, 2) and Restore(role, common, 2, 0, 0).
					if (roleData.Contains("grid_level"))
					{
						bool hasSkillIds = roleData.Contains("skill_f_id");
						for (int j = 0; j < jsonData["data"][key]["grid_level"].Count; j++)
						{
							int id = 0;
							if (hasSkillIds && j < jsonData["data"][key]["skill_f_id"].Count)
							{
								id = UnityBuiltins.parseInt(jsonData["data"][key]["skill_f_id"][j].ToString());
							}
							int gridLevel = UnityBuiltins.parseInt(jsonData["data"][key]["grid_level"][j].ToString());
							PlayerTrait.Restore(roleId, TraitType.common, j + 1, id, gridLevel - 1);
						}
					}
				}
				// The shield flag is set on the object Add returns, from arcane_shield equal to 1.
				MyCharacterInfo myCharacterInfo = MyCharacterInfo.Add(roleId, 2, levels, exps, weapons);
				myCharacterInfo.purchasedShield = (UnityBuiltins.parseInt(jsonData["data"]["arcane_shield"][i].ToString()) == 1);
			}
		}
	}

	/// <summary>
	/// Rebuilds MemberProfile.item from column arrays and finds the first equipped item whose table
	/// type is 0.
	/// </summary>
	public static void ReceivePropInfo(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			// Cleared before the type test, so a non-object data value leaves no items.
			MemberProfile.item.Clear();
			if (jsonData["data"].GetJsonType() != LitJson.JsonType.Object)
			{
				return;
			}
			// Once one equipped type-0 item is found, later ones are ignored; if none is found,
			// PopPanelPropShop.manualEquipID keeps its previous value.
			bool findManualEquip = true;
			for (int i = 0; i < jsonData["data"]["id"].Count; i++)
			{
				int key = UnityBuiltins.parseInt(jsonData["data"]["id"][i].ToString());
				TransferItem transferItem = new TransferItem();
				transferItem.id = UnityBuiltins.parseInt(jsonData["data"]["business_id"][i].ToString());
				transferItem.count = UnityBuiltins.parseInt(jsonData["data"]["amount"][i].ToString());
				// The equip column is read only when the count is positive, so items with count 0
				// or less keep isEquip at its default.
				if (transferItem.count > 0)
				{
					transferItem.isEquip = (UnityBuiltins.parseInt(jsonData["data"]["equip"][i].ToString()) == 1);
				}
				// Items are keyed by business_id, so two rows with the same business_id leave only
				// the later one.
				MemberProfile.item[transferItem.id] = transferItem;
				if (findManualEquip && transferItem.isEquip)
				{
					TableItem tableItem = TableItem.GetData(transferItem.id);
					if (tableItem.type == 0)
					{
						PopPanelPropShop.manualEquipID = tableItem.id;
						findManualEquip = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Offline this returns before anything is sent, including the equip update. Online, cached
	/// purchases go out when there are any, and the equip state is sent in both cases.
	/// </summary>
	public static void SendPurchaseProp()
	{
		if (!MyGameSetting.isOnline)
		{
			return;
		}
		Hashtable cachePurchaseForServer = CacheData.GetCachePurchaseForServer();
		if (!RuntimeServices.EqualityOperator(cachePurchaseForServer, null))
		{
			Hashtable value = new Hashtable();
			value.Add("token", MemberProfile.token);
			value.Add("data", cachePurchaseForServer);
			// false is passed as the fourth argument, unlike the shorter overload used by
			// SendEquipProp.
			ServerCommunicate.CreateCommunicate("PurchaseProp", ServerCommunicate.URL.PurchaseProps, value, false, new ServerCommunicate.OnReceive[]
			{
				new ServerCommunicate.OnReceive(ReceivePurchaseProp)
			});
		}
		ManagerReceive.SendEquipProp();
	}

	public static void ReceivePurchaseProp(string data)
	{
	}

	/// <summary>
	/// Sends the player's equipped props: with an equip array, business_id carries that array and
	/// type is 1; with none, business_id is 0 and type is 2.
	/// </summary>
	public static void SendEquipProp()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("token", MemberProfile.token);
		int[] equipForServer = MemberProfile.GetEquipForServer();
		Hashtable data = new Hashtable();
		if (!RuntimeServices.EqualityOperator(equipForServer, null))
		{
			data.Add("business_id", equipForServer);
			data.Add("type", 1);
		}
		else
		{
			data.Add("business_id", 0);
			data.Add("type", 2);
		}
		hashtable.Add("data", data);
		ServerCommunicate.CreateCommunicate("EquipProp", ServerCommunicate.URL.EquipProps, hashtable, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ReceiveEquipProp)
		});
	}

	public static void ReceiveEquipProp(string data)
	{
	}

	/// <summary>
	/// Rebuilds MissionData.listMissionData from parallel task columns, then attaches rewards in a
	/// second pass.
	/// </summary>
	public static void OnReceiveMissionList(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			IDictionary dictionary = jsonData["data"] as IDictionary;
			// The list is cleared and resetNow set before the task_f_id test, so a reply without
			// missions leaves an empty list that is still flagged for reset.
			MissionData.listMissionData.Clear();
			MissionData.resetNow = true;
			if (!dictionary.Contains("task_f_id"))
			{
				return;
			}
			for (int i = 0; i < jsonData["data"]["task_f_id"].Count; i++)
			{
				MissionData missionData = new MissionData();
				// The task id string is kept because it also names this task's optional sub-object
				// under data.
				string text = jsonData["data"]["task_f_id"][i].ToString();
				missionData.id = UnityBuiltins.parseInt(text);
				missionData.endTime = jsonData["data"]["end_time"][i].ToString();
				missionData.challengeCount = UnityBuiltins.parseInt(jsonData["data"]["challenge_time"][i].ToString());
				// Remaining attempts start equal to the daily limit and are lowered below when
				// today's count is known.
				missionData.remainChallengeCount = missionData.challengeCount;
				missionData.gem = UnityBuiltins.parseInt(jsonData["data"]["costs"][i].ToString());
				missionData.unitPoint = UnityBuiltins.parseInt(jsonData["data"]["integral_unit"][i].ToString());
				missionData.map = UnityBuiltins.parseInt(jsonData["data"]["bg_photo_id"][i].ToString());
				missionData.music = jsonData["data"]["task_music"][i].ToString();
				missionData.gameTime = UnityBuiltins.parseInt(jsonData["data"]["available_time"][i].ToString());
				missionData.plusHp = UnityBuiltins.parseFloat(jsonData["data"]["addition_blood"][i].ToString());
				missionData.limitLv = UnityBuiltins.parseInt(jsonData["data"]["level_limit"][i].ToString());
				missionData.subject = jsonData["data"]["subject"][i].ToString();
				missionData.description = jsonData["data"]["description"][i].ToString();
				missionData.dialogStart = jsonData["data"]["beginning_lines"][i].ToString();
				missionData.dialogEnd = jsonData["data"]["end_lines"][i].ToString();
				if (dictionary.Contains(text))
				{
					IDictionary taskData = jsonData["data"][text] as IDictionary;
					if (taskData.Contains("today_rows"))
					{
						// Clamped at zero: challenge_time 3 with today_rows 1 gives 2 left, and
						// with today_rows 5 gives max(0, -2) = 0.
						missionData.remainChallengeCount = Mathf.Max(0, missionData.challengeCount - UnityBuiltins.parseInt(jsonData["data"][text]["today_rows"].ToString()));
					}
					if (taskData.Contains("sum"))
					{
						missionData.nowPoint = UnityBuiltins.parseInt(jsonData["data"][text]["sum"].ToString());
					}
				}
				MissionData.listMissionData.Add(missionData);
			}
			// Each mission scans every award row and appends the matching ones, so rewardPoint[k]
			// and reward[k] come from the same row. data.award.task_f_id must exist whenever at
			// least one mission was read.
			for (int i = 0; i < MissionData.listMissionData.Count; i++)
			{
				var mission = MissionData.listMissionData[i];
				for (int j = 0; j < jsonData["data"]["award"]["task_f_id"].Count; j++)
				{
					int taskId = UnityBuiltins.parseInt(jsonData["data"]["award"]["task_f_id"][j].ToString());
					if (taskId == mission.id)
					{
						mission.rewardPoint.Add(UnityBuiltins.parseInt(jsonData["data"]["award"]["integral"][j].ToString()));
						mission.reward.Add(UnityBuiltins.parseInt(jsonData["data"]["award"]["award_f_id"][j].ToString()));
					}
				}
			}
		}
	}

	/// <summary>
	/// The str argument is not used; the current token is sent and OnReceiveChangeToken stores the
	/// token that comes back.
	/// </summary>
	public static void ChangeToken(string str)
	{
		Hashtable value = new Hashtable();
		value.Add("token", MemberProfile.token);
		ServerCommunicate.CreateCommunicate(0, "ChangeToken", ServerCommunicate.URL.ChangeToken, value, true, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveChangeToken)
		});
	}

	/// <summary>
	/// Maintenance replies go through the shared relogin prompt under the "maintenance" keyword.
	/// </summary>
	public static void OnMaintenance(string data)
	{
		ManagerReceive.ReLogin("maintenance");
	}

	/// <summary>
	/// The token is cleared and that cleared value saved before the prompt, so the stored token no
	/// longer holds the old one.
	/// </summary>
	public static void ReStartGame(string data)
	{
		MemberProfile.token = string.Empty;
		GameSaveLoad.SaveToken();
		ManagerReceive.ReLogin("restart");
	}

	/// <summary>
	/// Hides the wait indicator, then shows a confirm dialog. The three keywords pick their own
	/// message; any other string is shown after tip 7029 and a newline, so "timeout" displays that
	/// tip's text, a line break, then "timeout". All four branches confirm through
	/// OnConfirmRestartGame.
	/// </summary>
	public static void ReLogin(string data)
	{
		ManagerWaitReceive.Hide("Camera");
		if (data == "network")
		{
			PopPanelAlertMessage.ActiveConfirm(MyTips.GetTip(10002), MyTips.GetTip(10003), MyTips.GetTip(10001), new AlertCallback(ManagerReceive.OnConfirmRestartGame));
			return;
		}
		if (data == "restart")
		{
			PopPanelAlertMessage.ActiveConfirm(MyTips.GetTip(10002), MyTips.GetTip(7033), MyTips.GetTip(10001), new AlertCallback(ManagerReceive.OnConfirmRestartGame));
			return;
		}
		if (data == "maintenance")
		{
			PopPanelAlertMessage.ActiveConfirm(MyTips.GetTip(10002), MyTips.GetTip(10006), MyTips.GetTip(10001), new AlertCallback(ManagerReceive.OnConfirmRestartGame));
			return;
		}
		PopPanelAlertMessage.ActiveConfirm(MyTips.GetTip(10002), RuntimeServices.op_Addition(RuntimeServices.op_Addition(MyTips.GetTip(7029), "\n"), data), MyTips.GetTip(10001), new AlertCallback(ManagerReceive.OnConfirmRestartGame));
	}

	/// <summary>
	/// Uses the same message as the "network" case of ReLogin, but confirming retries the queued
	/// sends instead of restarting.
	/// </summary>
	public static void ConnectError(string data)
	{
		PopPanelAlertMessage.ActiveConfirm(MyTips.GetTip(10002), MyTips.GetTip(10003), MyTips.GetTip(10001), new AlertCallback(ManagerReceive.OnClickRetry));
	}

	public static void OnClickRetry(int button)
	{
		ServerCommunicate.SendImmediately();
	}

	/// <summary>
	/// Forwards with button 0; OnConfirmRestartGame does not read the button value.
	/// </summary>
	public static void OnConfirmChangeVer(int button)
	{
		ManagerReceive.OnConfirmRestartGame(0);
	}

	/// <summary>
	/// Resets rank store, lobby type, stage type, active mission, advance flag, notifications,
	/// master stage and the asset-bundle flag, then goes to the lobby through Scene_Loading.
	/// nextScene and isAuto are set before LoadLevel so they are in place when the loading scene
	/// starts.
	/// </summary>
	public static void OnConfirmRestartGame(int button)
	{
		RankStore.Initial();
		CacheData.lobbyType = 0;
		TableStageSetting.currentType = 0;
		CacheData.missionActive = -1;
		CacheData.isAdvanceStage = false;
		CacheData.lobbyNotification.Clear();
		CacheData.newMasterStage = 0;
		GameInitial.isAssetBundleLoad = false;
		ManagerLoading.isAuto = true;
		ManagerLoading.nextScene = "Scene_NewLobby";
		Application.LoadLevel("Scene_Loading");
	}

	/// <summary>
	/// The token is replaced and saved only on result "1"; otherwise the old token stays.
	/// </summary>
	public static void OnReceiveChangeToken(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			MemberProfile.token = jsonData["data"]["token"].ToString();
			GameSaveLoad.SaveToken();
		}
	}

	/// <summary>
	/// Returns to the lobby through the loading scene but, unlike OnConfirmRestartGame, resets only
	/// lobbyType and leaves isAuto and the other cached fields as they are.
	/// </summary>
	public static void CommunicateTimeUp(string data)
	{
		CacheData.lobbyType = 0;
		ManagerLoading.nextScene = "Scene_NewLobby";
		Application.LoadLevel("Scene_Loading");
	}

	/// <summary>
	/// Same route back to the lobby as a communication timeout.
	/// </summary>
	public static void CommunicateDataError(string data)
	{
		CacheData.lobbyType = 0;
		ManagerLoading.nextScene = "Scene_NewLobby";
		Application.LoadLevel("Scene_Loading");
	}

	/// <summary>
	/// Requests a trait reset for the character in MemberProfile.useCharacter at the time of the
	/// call.
	/// </summary>
	public static void SendResetTrait()
	{
		Hashtable hashtable = new Hashtable();
		Hashtable value = new Hashtable();
		hashtable.Add("token", MemberProfile.token);
		value.Add("role_f_id", MemberProfile.useCharacter);
		hashtable.Add("data", value);
		ServerCommunicate.CreateCommunicate(0, "TraitReset", ServerCommunicate.URL.TraitReset, hashtable, true, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveTraitReset)
		});
	}

	public static void OnReceiveTraitReset(string data)
	{
	}

	/// <summary>
	/// Logs the id, then reports the tutorial step under teaching_id.
	/// </summary>
	public static void SendTeach(int id)
	{
		UnityEngine.Debug.Log("teach id = " + id);
		Hashtable hashtable = new Hashtable();
		Hashtable value = new Hashtable();
		value.Add("teaching_id", id);
		hashtable.Add("token", MemberProfile.token);
		hashtable.Add("data", value);
		ServerCommunicate.CreateCommunicate("Teach", ServerCommunicate.URL.Teach, hashtable, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveTeach)
		});
	}

	public static void OnReceiveTeach(string data)
	{
	}

	/// <summary>
	/// Replaces TableReward.list only when data has an id column. The save runs on any result "1",
	/// so a reply without ids saves the table unchanged.
	/// </summary>
	public static void OnReceiveAwardTable(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			IDictionary dictionary = jsonData["data"] as IDictionary;
			if (dictionary.Contains("id"))
			{
				TableReward.list.Clear();
				// The id column only sets the row count; each entry's id comes from award_f_id, so
				// several rows may share one award id.
				for (int i = 0; i < jsonData["data"]["id"].Count; i++)
				{
					TableReward tableReward = new TableReward();
					tableReward.id = UnityBuiltins.parseInt(jsonData["data"]["award_f_id"][i].ToString());
					tableReward.idItem = UnityBuiltins.parseInt(jsonData["data"]["tool_f_id"][i].ToString());
					tableReward.atlasName = jsonData["data"]["icon_id"][i].ToString();
					tableReward.spriteName = jsonData["data"]["photo_id"][i].ToString();
					tableReward.count = UnityBuiltins.parseInt(jsonData["data"]["amount"][i].ToString());
					tableReward.type = UnityBuiltins.parseInt(jsonData["data"]["type"][i].ToString());
					TableReward.list.Add(tableReward);
				}
			}
			GameSaveLoad.SaveTableReward();
		}
	}

	/// <summary>
	/// Same pattern as the award table: the list is replaced only when award_f_id is present, and
	/// saved on any result "1".
	/// </summary>
	public static void OnReceiveDailyAwardTable(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			IDictionary dictionary = jsonData["data"] as IDictionary;
			if (dictionary.Contains("award_f_id"))
			{
				TableDailyAward.list.Clear();
				for (int i = 0; i < jsonData["data"]["award_f_id"].Count; i++)
				{
					TableDailyAward.list.Add(UnityBuiltins.parseInt(jsonData["data"]["award_f_id"][i].ToString()));
				}
			}
			GameSaveLoad.SaveTableDailyAward();
		}
	}

	/// <summary>
	/// Creates count identical requests, one per skill level, then calls SendImmediately once. With
	/// count 0 no request is made but SendImmediately still runs.
	/// </summary>
	public static void SendSkillUp(int character, int count)
	{
		for (int i = 0; i < count; i++)
		{
			Hashtable hashtable = new Hashtable();
			Hashtable value = new Hashtable();
			hashtable.Add("token", MemberProfile.token);
			value.Add("role_f_id", character);
			hashtable.Add("data", value);
			// Each request is created with false as the fourth argument; the single
			// SendImmediately after the loop follows them.
			ServerCommunicate.CreateCommunicate("SkillUp", ServerCommunicate.URL.SkillUp, hashtable, false, new ServerCommunicate.OnReceive[]
			{
				new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveSkillUp)
			});
		}
		ServerCommunicate.SendImmediately();
	}

	public static void OnReceiveSkillUp(string data)
	{
	}

	/// <summary>
	/// The reply is not parsed here; OnReceiveMemberReward stores it for later reading.
	/// </summary>
	public static void SendGetMemberRewardList()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("token", MemberProfile.token);
		ServerCommunicate.CreateCommunicate("MemberAwardList", ServerCommunicate.URL.AwardList, hashtable, false, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveMemberReward)
		});
	}

	public static void OnReceiveMemberReward(string data)
	{
		// Stores the parsed reply as is and raises isReceived, leaving all parsing to whatever
		// reads ReceiveData.rewardList.
		ReceiveData.rewardList.json = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		ReceiveData.rewardList.isReceived = true;
	}

	public static void OnReceiveMessageList(string data)
	{
		// Same pattern as the reward list, for messages.
		ReceiveData.messageList.json = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		ReceiveData.messageList.isReceived = true;
	}

	/// <summary>
	/// Offline this returns before anything is sent. Online, each pending craft i first sends an
	/// upgrade for its required weapon when WeaponConsume has one, then the craft itself; after the
	/// loop the pending crafts are cleared. The upgrade and equip chain below runs whether or not
	/// there were new crafts.
	/// </summary>
	public static void SendWeaponCraft()
	{
		if (!MyGameSetting.isOnline)
		{
			return;
		}
		List<int> craftQuality = WeaponConsume.GetCraftQuality();
		if (WeaponConsume.HaveNewCraft())
		{
			// WeaponConsume.craft, craftType and craft_require_wpn are read at the same index and
			// must be at least as long as craft.
			for (int i = 0; i < WeaponConsume.craft.Count; i++)
			{
				Hashtable upgrade = WeaponConsume.GetUpgrade(WeaponConsume.craft_require_wpn[i]);
				if (!RuntimeServices.EqualityOperator(upgrade, null))
				{
					Hashtable hashtable = new Hashtable();
					hashtable.Add("token", MemberProfile.token);
					hashtable.Add("data", upgrade);
					ServerCommunicate.CreateCommunicate("WeaponUpgrade", ServerCommunicate.URL.WeaponUpgrade, hashtable, new ServerCommunicate.OnReceive[]
					{
						new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveWeaponUpgrade)
					});
				}
				Hashtable data = new Hashtable();
				data.Add("weapon_f_id", WeaponConsume.craft[i]);
				data.Add("make_mode", WeaponConsume.craftType[i]);
				Hashtable request = new Hashtable();
				request.Add("token", MemberProfile.token);
				request.Add("data", data);
				// The request name gets the index appended, giving "WeaponCraft#0",
				// "WeaponCraft#1" and so on, so each craft has its own name.
				ServerCommunicate.CreateCommunicate(RuntimeServices.op_Addition("WeaponCraft#", i), ServerCommunicate.URL.WeaponCraft, request, new ServerCommunicate.OnReceive[]
				{
					new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveNone)
				});
			}
			// Pending crafts are cleared only after every request for them has been created.
			WeaponConsume.ClearCraft();
		}
		ManagerReceive.SendWeaponUpgrade();
	}

	/// <summary>
	/// For each quality in list whose weapon count is exactly 12, sends game time under CCB id 4
	/// plus the quality. The time is read at most once and reused: list [1, 3] with both full sends
	/// ids 5 and 7 with the same time, and with neither full GetTime is not called.
	/// </summary>
	public static void SendCCBCraftAllQualityWeapon(List<int> list)
	{
		int gameTime = 0;
		for (int i = 0; i < list.Count; i++)
		{
			if (MemberProfile.GetWeaponCountByQuality(list[i]) == 12)
			{
				if (gameTime == 0)
				{
					gameTime = CalculateGameTime.GetTime();
				}
				ManagerReceive.SendCCBGameTime(4 + list[i], gameTime);
			}
		}
	}

	/// <summary>
	/// Sends pending upgrades when WeaponConsume has any, then sends the equip state in both cases.
	/// </summary>
	public static void SendWeaponUpgrade()
	{
		Hashtable upgradeData = WeaponConsume.GetUpgradeData();
		if (!RuntimeServices.EqualityOperator(upgradeData, null))
		{
			Hashtable hashtable = new Hashtable();
			hashtable.Add("token", MemberProfile.token);
			hashtable.Add("data", upgradeData);
			ServerCommunicate.CreateCommunicate("WeaponUpgrade", ServerCommunicate.URL.WeaponUpgrade, hashtable, new ServerCommunicate.OnReceive[]
			{
				new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveWeaponUpgrade)
			});
		}
		ManagerReceive.SendWeaponEquip();
	}

	/// <summary>
	/// Sends the weapons equipped by the current character under MemberProfile.useCharacter.
	/// MyCharacterInfo.current must be set, since GetEquipWeapon is called on it directly.
	/// </summary>
	public static void SendWeaponEquip()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("role_f_id", MemberProfile.useCharacter);
		hashtable.Add("weapon_f_id", MyCharacterInfo.current.GetEquipWeapon());
		Hashtable request = new Hashtable();
		request.Add("token", MemberProfile.token);
		request.Add("data", hashtable);
		ServerCommunicate.CreateCommunicate("WeaponEquip", ServerCommunicate.URL.WeaponEquip, request, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveWeaponEquip)
		});
	}

	public static void OnReceiveWeaponCraft(string data)
	{
	}

	public static void OnReceiveWeaponUpgrade(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
		}
	}

	public static void OnReceiveWeaponEquip(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
		}
	}

	/// <summary>
	/// Applies star counts from parallel stage_f_id and award_star arrays, only when data is an
	/// object.
	/// </summary>
	public static void OnReceiveStageStar(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1" && jsonData["data"].GetJsonType() == LitJson.JsonType.Object)
		{
			for (int i = 0; i < jsonData["data"]["stage_f_id"].Count; i++)
			{
				MemberProfile.SetStar(UnityBuiltins.parseInt(jsonData["data"]["stage_f_id"][i].ToString()), UnityBuiltins.parseInt(jsonData["data"]["award_star"][i].ToString()));
			}
		}
	}

	/// <summary>
	/// Wraps the caller's ReceiveCallback into the reply delegate and passes the immediately flag
	/// through to CreateCommunicate.
	/// </summary>
	public static void SendPurchaseCharacter(int id, bool immediately, CompilerGenerated.ReceiveCallback call)
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("r_id", id);
		Hashtable hashtable2 = new Hashtable();
		hashtable2.Add("token", MemberProfile.token);
		hashtable2.Add("data", hashtable);
		ServerCommunicate.CreateCommunicate("PurchaseCharacter", ServerCommunicate.URL.PurchaseCharacter, hashtable2, immediately, new ServerCommunicate.OnReceive[]
		{
			CompilerGenerated.ReceiveCallbackAdapter.Adapt(call)
		});
	}

	/// <summary>
	/// An empty list returns without sending. Otherwise each purchase is created with immediately
	/// false and one SendImmediately follows the loop.
	/// </summary>
	public static void SendPurchaseCharacter(List<int> list)
	{
		if (list.Count == 0)
		{
			return;
		}
		for (int i = 0; i < list.Count; i++)
		{
			ManagerReceive.SendPurchaseCharacter(list[i], false, new CompilerGenerated.ReceiveCallback(ManagerReceive.OnReceivePurchaseCharacter));
		}
		ServerCommunicate.SendImmediately();
	}

	public static void OnReceivePurchaseCharacter(string data)
	{
	}

	/// <summary>
	/// continousLogin is zeroed before the result test, so a failed or non-object reply leaves 0;
	/// the daily reward is saved only when day was read.
	/// </summary>
	public static void OnReceiveAwardDaily(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		CacheData.continousLogin = 0;
		if (jsonData["result"].ToString() == "1")
		{
			LitJson.JsonType jsonType = jsonData["data"].GetJsonType();
			if (jsonType == LitJson.JsonType.Object)
			{
				CacheData.continousLogin = UnityBuiltins.parseInt(jsonData["data"]["day"].ToString());
				GameSaveLoad.SaveDailyReward();
			}
		}
	}

	/// <summary>
	/// Reports play time for a CCB id; SendCCBCraftAllQualityWeapon is one caller.
	/// </summary>
	public static void SendCCBGameTime(int id, int time)
	{
		Hashtable hashtable = new Hashtable();
		Hashtable value = new Hashtable();
		value.Add("ccb_id", id);
		value.Add("play_time", time);
		hashtable.Add("token", MemberProfile.token);
		hashtable.Add("data", value);
		ServerCommunicate.CreateCommunicate("GameTime", ServerCommunicate.URL.GameTime, hashtable, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveGameTime)
		});
	}

	public static void OnReceiveGameTime(string data)
	{
	}

	/// <summary>
	/// Does not test result. When data is an array, each id not already cached is appended and the
	/// set is saved; ids already cached are never removed here.
	/// </summary>
	public static void OnReceiveEventUpdate(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		LitJson.JsonType jsonType = jsonData["data"].GetJsonType();
		if (jsonType == LitJson.JsonType.Array)
		{
			for (int i = 0; i < jsonData["data"].Count; i++)
			{
				int eventId = UnityBuiltins.parseInt(jsonData["data"][i].ToString());
				if (!CacheData.eventUpdate.Contains(eventId))
				{
					CacheData.eventUpdate.Add(eventId);
				}
			}
			GameSaveLoad.SaveEventUpdate();
		}
	}

	/// <summary>
	/// Rebuilds the announcement text from parallel subject and content columns, each followed by a
	/// newline: two rows give "S1\nC1\nS2\nC2\n". On any other result the previous text stays.
	/// </summary>
	public static void OnReceiveAnnouncement(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			CacheData.announcement = string.Empty;
			for (int i = 0; i < jsonData["data"]["id"].Count; i++)
			{
				CacheData.announcement = RuntimeServices.op_Addition(CacheData.announcement, jsonData["data"]["subject"][i]);
				CacheData.announcement = RuntimeServices.op_Addition(CacheData.announcement, "\n");
				CacheData.announcement = RuntimeServices.op_Addition(CacheData.announcement, jsonData["data"]["content"][i]);
				CacheData.announcement = RuntimeServices.op_Addition(CacheData.announcement, "\n");
			}
		}
	}

	public static void OnReceiveNone(string data)
	{
	}

	/// <summary>
	/// Null or empty data returns before parsing. On result "1" the list is cleared even when data
	/// is not an object, but the save and ReceiveData update happen only on the object path.
	/// </summary>
	public static void OnReceiveIap(string data)
	{
		if (data == null || data.Length == 0)
		{
			return;
		}
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			LitJson.JsonType jsonType = jsonData["data"].GetJsonType();
			TableIapInfo.list.Clear();
			if (jsonType == LitJson.JsonType.Object)
			{
				for (int i = 0; i < jsonData["data"]["id"].Count; i++)
				{
					TableIapInfo tableIapInfo = new TableIapInfo();
					tableIapInfo.id = UnityBuiltins.parseInt(jsonData["data"]["f_id"][i].ToString());
					// c1 is stored less 3000: c1 3002 gives type 2.
					tableIapInfo.type = UnityBuiltins.parseInt(jsonData["data"]["c1"][i].ToString()) - 3000;
					tableIapInfo.atlasName = jsonData["data"]["c2"][i].ToString();
					tableIapInfo.spriteName = jsonData["data"]["c3"][i].ToString();
					tableIapInfo.quantity = UnityBuiltins.parseInt(jsonData["data"]["resource"][i].ToString());
					// The price is parsed as a float, unlike the other integer columns.
					tableIapInfo.price = UnityBuiltins.parseFloat(jsonData["data"]["fee"][i].ToString());
					TableIapInfo.list.Add(tableIapInfo);
				}
				// The raw reply string is saved, not the rebuilt list.
				GameSaveLoad.SaveIap(data);
				ReceiveData.iapList.json = jsonData;
				ReceiveData.iapList.isReceived = true;
			}
		}
	}

	public static void SendBuyStrength()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("token", MemberProfile.token);
		ServerCommunicate.CreateCommunicate("BuyStrength", ServerCommunicate.URL.BuyStrength, hashtable, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveNone)
		});
	}

	/// <summary>
	/// isSet is cleared before the request, so readers see false until a successful reply sets it
	/// again. With a callback, the adapted callback is listed after OnReceiveGameConst.
	/// </summary>
	public static void FetchGameConst(CompilerGenerated.ReceiveCallback callback)
	{
		GameConst.isSet = false;
		Hashtable hashtable = new Hashtable();
		hashtable.Add("token", MemberProfile.token);
		if (callback != null)
		{
			ServerCommunicate.CreateCommunicate("GameConst", ServerCommunicate.URL.GameConst, hashtable, new ServerCommunicate.OnReceive[]
			{
				new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveGameConst),
				CompilerGenerated.ReceiveCallbackAdapter.Adapt(callback)
			});
		}
		else
		{
			ServerCommunicate.CreateCommunicate("GameConst", ServerCommunicate.URL.GameConst, hashtable, new ServerCommunicate.OnReceive[]
			{
				new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveGameConst)
			});
		}
	}

	/// <summary>
	/// Fills GameConst from the reply; isSet and the save happen only when result is "1" and data
	/// is an object.
	/// </summary>
	public static void OnReceiveGameConst(string data)
	{
		if (data == null || data.Length == 0)
		{
			return;
		}
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			LitJson.JsonType jsonType = jsonData["data"].GetJsonType();
			if (jsonType == LitJson.JsonType.Object)
			{
				GameConst.maxStage = UnityBuiltins.parseInt(jsonData["data"]["stage_available"].ToString());
				GameConst.maxUniqueWeaponLv = UnityBuiltins.parseInt(jsonData["data"]["exweapon_level_limit"].ToString());
				// Stored one less than sent, matching the one-less character levels in
				// OnReceiveCharacterInfo: role_level_limit 60 gives 59.
				GameConst.maxCharacterLv = UnityBuiltins.parseInt(jsonData["data"]["role_level_limit"].ToString()) - 1;
				GameConst.recoverTimeForStg = UnityBuiltins.parseInt(jsonData["data"]["power_recover_time"].ToString());
				GameConst.gemForRevive = UnityBuiltins.parseInt(jsonData["data"]["revive_diamond"].ToString());
				GameConst.gemForStgRestore = UnityBuiltins.parseInt(jsonData["data"]["power_restore_diamond"].ToString());
				GameConst.gemForResetTrait = UnityBuiltins.parseInt(jsonData["data"]["skill_reset_diamond"].ToString());
				GameConst.amountForStgRestore = UnityBuiltins.parseInt(jsonData["data"]["power_restore_quantity"].ToString());
				GameConst.priceForShield = UnityBuiltins.parseInt(jsonData["data"]["diamond_arcane_shield"].ToString());
				// The starting values come from the master_level_0 sub-object.
				GameConst.initStg = UnityBuiltins.parseInt(jsonData["data"]["master_level_0"]["power_limit"].ToString());
				GameConst.initFriend = UnityBuiltins.parseInt(jsonData["data"]["master_level_0"]["friend_limit"].ToString());
				GameConst.initRoleBonusExp = UnityBuiltins.parseInt(jsonData["data"]["master_level_0"]["role_exp_bonus"].ToString());
				// Rows come from the JSON count and columns from the array's second dimension.
				// Each JSON row needs at least that many values, and the row count must fit the
				// first dimension.
				int length = GameConst.gemForVIP.GetLength(1);
				for (int i = 0; i < jsonData["data"]["vip_diamond"].Count; i++)
				{
					for (int j = 0; j < length; j++)
					{
						GameConst.gemForVIP[i, j] = UnityBuiltins.parseInt(jsonData["data"]["vip_diamond"][i][j].ToString());
					}
				}
				// If reading giftcode throws KeyNotFoundException, a warning is logged,
				// open_redeem keeps its previous value, and isSet and the save still happen.
				try
				{
					GameConst.open_redeem = (UnityBuiltins.parseInt(jsonData["data"]["giftcode"].ToString()) == 1);
				}
				catch (KeyNotFoundException catchException)
				{
					UnityEngine.Debug.LogWarning(RuntimeServices.op_Addition("*OnReceiveGameConst catch - ", catchException.TargetSite));
				}
				GameConst.isSet = true;
				GameSaveLoad.SaveGameConst(data);
			}
		}
	}

	public static void SendRevival()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("token", MemberProfile.token);
		ServerCommunicate.CreateCommunicate("RoleRevive", ServerCommunicate.URL.RoleRevive, hashtable, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveNone)
		});
	}

	/// <summary>
	/// Takes its URL from the caller and ignores the reply.
	/// </summary>
	public static void SendVIPFetch(string api)
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("token", MemberProfile.token);
		ServerCommunicate.CreateCommunicate("RoleRevive", api, hashtable, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveNone)
		});
	}

	/// <summary>
	/// Does nothing unless a VIP purchase is pending; the flag is cleared before sending, so each
	/// pending purchase is sent once.
	/// </summary>
	public static void SendPurchaseVIP()
	{
		if (!VIP.isPurchase)
		{
			return;
		}
		VIP.isPurchase = false;
		Hashtable hashtable = new Hashtable();
		Hashtable hashtable2 = new Hashtable();
		hashtable2.Add("vip_target", VIP.CombineLocalVIP());
		hashtable.Add("token", MemberProfile.token);
		hashtable.Add("data", hashtable2);
		ServerCommunicate.CreateCommunicate("PurchaseVIP", ServerCommunicate.URL.VIPPurchase, hashtable, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveNone)
		});
	}

	public static void SendPurchaseShield(int id)
	{
		Hashtable hashtable = new Hashtable();
		Hashtable hashtable2 = new Hashtable();
		// The role id is sent as a string here, while the other requests send role ids as ints.
		hashtable2.Add("role_f_id", id.ToString());
		hashtable.Add("token", MemberProfile.token);
		hashtable.Add("data", hashtable2);
		ServerCommunicate.CreateCommunicate("PurchaseShield", ServerCommunicate.URL.PurchaseShield, hashtable, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveNone)
		});
	}

	/// <summary>
	/// When FriendInfo.CanInviteFriend refuses, an alert is shown and the callback runs at once
	/// with an empty string, with no request made. Otherwise friend_id goes out as a one-element
	/// array with mess_type 1, and the caller's callback is listed after OnReceiveInviteFriend.
	/// </summary>
	public static void SendInviteFriend(int id_friend, CompilerGenerated.ReceiveCallback callback)
	{
		if (!FriendInfo.CanInviteFriend())
		{
			PopPanelAlertMessage.ActiveConfirm(MyTips.GetTip(10002), MyTips.GetTip(3044), MyTips.GetTip(10001));
			callback(string.Empty);
			return;
		}
		Hashtable hashtable = new Hashtable();
		Hashtable data = new Hashtable();
		data.Add("friend_id", new int[]
		{
			id_friend
		});
		data.Add("mess_type", 1);
		hashtable.Add("token", MemberProfile.token);
		hashtable.Add("data", data);
		ServerCommunicate.CreateCommunicate("InviteFriend", ServerCommunicate.URL.AskFriend, hashtable, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveInviteFriend),
			CompilerGenerated.ReceiveCallbackAdapter.Adapt(callback)
		});
	}

	/// <summary>
	/// On success shows tip 3027 with an empty title. On failure only code "1039" shows a message;
	/// other codes show nothing.
	/// </summary>
	public static void OnReceiveInviteFriend(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			PopPanelAlertMessage.ActiveConfirm(string.Empty, MyTips.GetTip(3027), MyTips.GetTip(10001));
		}
		else
		{
			string errorCode = jsonData["code"].ToString();
			if (errorCode == "1039")
			{
				PopPanelAlertMessage.ActiveConfirm(MyTips.GetTip(10002), MyTips.GetTip(3043), MyTips.GetTip(10001));
			}
		}
	}

	/// <summary>
	/// Requests the current activities; OnReceiveActivity merges them into FSActivity.
	/// </summary>
	public static void FetchActivity()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("token", MemberProfile.token);
		ServerCommunicate.CreateCommunicate("FSActivity", ServerCommunicate.URL.FSActivity, hashtable, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveActivity)
		});
	}

	/// <summary>
	/// Merges each entry of data.activity into an FSActivity, reusing the one FSActivity.FetchAct
	/// returns for the same id. Values from earlier fetches stay unless this reply overwrites them,
	/// because keys are only added or updated here, never removed.
	/// </summary>
	public static void OnReceiveActivity(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			LitJson.JsonType jsonType = jsonData["data"].GetJsonType();
			if (jsonType == LitJson.JsonType.Object && (jsonData["data"] as IDictionary).Contains("activity") && jsonData["data"]["activity"].GetJsonType() == LitJson.JsonType.Array)
			{
				for (int i = 0; i < jsonData["data"]["activity"].Count; i++)
				{
					// Working variables reset for each activity.
					KeyValuePair<string, LitJson.JsonData> keyValuePair = default(KeyValuePair<string, LitJson.JsonData>);
					LitJson.JsonData section = null;
					int[] discounts = null;
					int valueCount = 0;
					int index = 0;
					IDictionary dictionary = jsonData["data"]["activity"][i] as IDictionary;
					int activityId = UnityBuiltins.parseInt(dictionary["id"].ToString());
					FSActivity fSActivity = FSActivity.FetchAct(activityId);
					if (RuntimeServices.EqualityOperator(fSActivity, null))
					{
						fSActivity = new FSActivity();
					}
					fSActivity.id = activityId;
					fSActivity.desc = dictionary["description"].ToString();
					fSActivity.time_start = dictionary["start_date"].ToString();
					fSActivity.time_end = dictionary["end_date"].ToString();
					// Every bargains section is optional and is handled independently.
					if (dictionary.Contains("bargains"))
					{
						IDictionary bargains = jsonData["data"]["activity"][i]["bargains"] as IDictionary;
						// Maps role id strings to one integer each: {"5": 80} sets
						// discount_role[5] to 80.
						if (bargains.Contains("role_available"))
						{
							// The value is converted to JsonData when the dictionary view does not
							// already return one.
							object rawValue = bargains["role_available"];
							if (!(rawValue is LitJson.JsonData))
							{
								rawValue = RuntimeServices.Coerce(rawValue, typeof(LitJson.JsonData));
							}
							section = (LitJson.JsonData)rawValue;
							IEnumerator entries = UnityRuntimeServices.GetEnumerator(section);
							while (entries.MoveNext())
							{
								keyValuePair = (KeyValuePair<string, LitJson.JsonData>)entries.Current;
								int key = UnityBuiltins.parseInt(keyValuePair.Key);
								UnityRuntimeServices.Update(entries, keyValuePair);
								if (fSActivity.discount_role.ContainsKey(key))
								{
									fSActivity.discount_role[key] = UnityBuiltins.parseInt(section[keyValuePair.Key].ToString());
									UnityRuntimeServices.Update(entries, keyValuePair);
								}
								else
								{
									fSActivity.discount_role.Add(key, UnityBuiltins.parseInt(section[keyValuePair.Key].ToString()));
									UnityRuntimeServices.Update(entries, keyValuePair);
								}
							}
						}
						// Each prop key maps to an array; missing entries default to 100 and only
						// the first two are read. [50] gives [50, 100], and [50, 60, 70] gives
						// [50, 100] because the second value is read only when the count is
						// exactly 2. Empty arrays are skipped.
						if (bargains.Contains("buy_props"))
						{
							object rawValue = bargains["buy_props"];
							if (!(rawValue is LitJson.JsonData))
							{
								rawValue = RuntimeServices.Coerce(rawValue, typeof(LitJson.JsonData));
							}
							section = (LitJson.JsonData)rawValue;
							IEnumerator entries = UnityRuntimeServices.GetEnumerator(section);
							while (entries.MoveNext())
							{
								keyValuePair = (KeyValuePair<string, LitJson.JsonData>)entries.Current;
								valueCount = section[keyValuePair.Key].Count;
								UnityRuntimeServices.Update(entries, keyValuePair);
								if (valueCount > 0)
								{
									discounts = new int[]
									{
										100,
										100
									};
									discounts[0] = UnityBuiltins.parseInt(section[keyValuePair.Key][0].ToString());
									UnityRuntimeServices.Update(entries, keyValuePair);
									if (valueCount == 2)
									{
										discounts[1] = UnityBuiltins.parseInt(section[keyValuePair.Key][1].ToString());
										UnityRuntimeServices.Update(entries, keyValuePair);
									}
									int key = UnityBuiltins.parseInt(keyValuePair.Key);
									UnityRuntimeServices.Update(entries, keyValuePair);
									if (fSActivity.discount_props.ContainsKey(key))
									{
										fSActivity.discount_props[key] = discounts;
									}
									else
									{
										fSActivity.discount_props.Add(key, discounts);
									}
								}
							}
						}
						// Same one-or-two-value rule as buy_props, stored in discount_trait_slot.
						if (bargains.Contains("buy_grid"))
						{
							object rawValue = bargains["buy_grid"];
							if (!(rawValue is LitJson.JsonData))
							{
								rawValue = RuntimeServices.Coerce(rawValue, typeof(LitJson.JsonData));
							}
							section = (LitJson.JsonData)rawValue;
							IEnumerator entries = UnityRuntimeServices.GetEnumerator(section);
							while (entries.MoveNext())
							{
								keyValuePair = (KeyValuePair<string, LitJson.JsonData>)entries.Current;
								valueCount = section[keyValuePair.Key].Count;
								UnityRuntimeServices.Update(entries, keyValuePair);
								if (valueCount > 0)
								{
									discounts = new int[]
									{
										100,
										100
									};
									discounts[0] = UnityBuiltins.parseInt(section[keyValuePair.Key][0].ToString());
									UnityRuntimeServices.Update(entries, keyValuePair);
									if (valueCount == 2)
									{
										discounts[1] = UnityBuiltins.parseInt(section[keyValuePair.Key][1].ToString());
										UnityRuntimeServices.Update(entries, keyValuePair);
									}
									int key = UnityBuiltins.parseInt(keyValuePair.Key);
									UnityRuntimeServices.Update(entries, keyValuePair);
									if (fSActivity.discount_trait_slot.ContainsKey(key))
									{
										fSActivity.discount_trait_slot[key] = discounts;
									}
									else
									{
										fSActivity.discount_trait_slot.Add(key, discounts);
									}
								}
							}
						}
						// Either an array, keyed by position, or an object, keyed by parsed name.
						// Each entry holds up to five values with the rest defaulting to 100.
						if (bargains.Contains("vip"))
						{
							object rawValue = bargains["vip"];
							if (!(rawValue is LitJson.JsonData))
							{
								rawValue = RuntimeServices.Coerce(rawValue, typeof(LitJson.JsonData));
							}
							section = (LitJson.JsonData)rawValue;
							if (section.GetJsonType() == LitJson.JsonType.Array)
							{
								// In the array form an empty row is still stored as five 100s, and
								// a row longer than five would overflow discounts.
								for (int j = 0; j < section.Count; j++)
								{
									discounts = new int[]
									{
										100,
										100,
										100,
										100,
										100
									};
									for (int k = 0; k < section[j].Count; k++)
									{
										discounts[k] = UnityBuiltins.parseInt(section[j][k].ToString());
									}
									if (fSActivity.discount_vip.ContainsKey(j))
									{
										fSActivity.discount_vip[j] = discounts;
									}
									else
									{
										fSActivity.discount_vip.Add(j, discounts);
									}
								}
							}
							else
							{
								// In the object form empty arrays are skipped, and each array must
								// hold at most five values.
								IEnumerator entries = UnityRuntimeServices.GetEnumerator(section);
								while (entries.MoveNext())
								{
									keyValuePair = (KeyValuePair<string, LitJson.JsonData>)entries.Current;
									valueCount = section[keyValuePair.Key].Count;
									UnityRuntimeServices.Update(entries, keyValuePair);
									if (valueCount > 0)
									{
										discounts = new int[]
										{
											100,
											100,
											100,
											100,
											100
										};
										index = 0;
										while (index < valueCount)
										{
											discounts[index] = UnityBuiltins.parseInt(section[keyValuePair.Key][index].ToString());
											UnityRuntimeServices.Update(entries, keyValuePair);
											index++;
										}
										int key = UnityBuiltins.parseInt(keyValuePair.Key);
										UnityRuntimeServices.Update(entries, keyValuePair);
										if (fSActivity.discount_vip.ContainsKey(key))
										{
											fSActivity.discount_vip[key] = discounts;
										}
										else
										{
											fSActivity.discount_vip.Add(key, discounts);
										}
									}
								}
							}
						}
						// Scalar discounts, stored as sent.
						if (bargains.Contains("reset_skill"))
						{
							fSActivity.discount_reset_trait = UnityBuiltins.parseInt(bargains["reset_skill"].ToString());
						}
						if (bargains.Contains("revive"))
						{
							fSActivity.discount_revive = UnityBuiltins.parseInt(bargains["revive"].ToString());
						}
						if (bargains.Contains("arcane_shield"))
						{
							fSActivity.discount_shield = UnityBuiltins.parseInt(bargains["arcane_shield"].ToString());
						}
						// All values are read by the loop, so each array must hold at most two; a
						// single value leaves the second at 100.
						if (bargains.Contains("upgrade_weapon"))
						{
							object rawValue = bargains["upgrade_weapon"];
							if (!(rawValue is LitJson.JsonData))
							{
								rawValue = RuntimeServices.Coerce(rawValue, typeof(LitJson.JsonData));
							}
							section = (LitJson.JsonData)rawValue;
							IEnumerator entries = UnityRuntimeServices.GetEnumerator(section);
							while (entries.MoveNext())
							{
								keyValuePair = (KeyValuePair<string, LitJson.JsonData>)entries.Current;
								valueCount = section[keyValuePair.Key].Count;
								UnityRuntimeServices.Update(entries, keyValuePair);
								if (valueCount > 0)
								{
									discounts = new int[]
									{
										100,
										100
									};
									index = 0;
									while (index < valueCount)
									{
										discounts[index] = UnityBuiltins.parseInt(section[keyValuePair.Key][index].ToString());
										UnityRuntimeServices.Update(entries, keyValuePair);
										index++;
									}
									int key = UnityBuiltins.parseInt(keyValuePair.Key);
									UnityRuntimeServices.Update(entries, keyValuePair);
									if (fSActivity.discount_upgrade_wpn.ContainsKey(key))
									{
										fSActivity.discount_upgrade_wpn[key] = discounts;
									}
									else
									{
										fSActivity.discount_upgrade_wpn.Add(key, discounts);
									}
								}
							}
						}
						// Same rule as upgrade_weapon, stored in discount_craft_wpn.
						if (bargains.Contains("make_weapon"))
						{
							object rawValue = bargains["make_weapon"];
							if (!(rawValue is LitJson.JsonData))
							{
								rawValue = RuntimeServices.Coerce(rawValue, typeof(LitJson.JsonData));
							}
							section = (LitJson.JsonData)rawValue;
							IEnumerator entries = UnityRuntimeServices.GetEnumerator(section);
							while (entries.MoveNext())
							{
								keyValuePair = (KeyValuePair<string, LitJson.JsonData>)entries.Current;
								valueCount = section[keyValuePair.Key].Count;
								UnityRuntimeServices.Update(entries, keyValuePair);
								if (valueCount > 0)
								{
									discounts = new int[]
									{
										100,
										100
									};
									index = 0;
									while (index < valueCount)
									{
										discounts[index] = UnityBuiltins.parseInt(section[keyValuePair.Key][index].ToString());
										UnityRuntimeServices.Update(entries, keyValuePair);
										index++;
									}
									int key = UnityBuiltins.parseInt(keyValuePair.Key);
									UnityRuntimeServices.Update(entries, keyValuePair);
									if (fSActivity.discount_craft_wpn.ContainsKey(key))
									{
										fSActivity.discount_craft_wpn[key] = discounts;
									}
									else
									{
										fSActivity.discount_craft_wpn.Add(key, discounts);
									}
								}
							}
						}
					}
					// Stage numbers in the reply are positions in TableStageSetting.list counted
					// from 1 and are converted to stage ids: stage 3 becomes list[2].id. Each
					// number must be between 1 and the list length.
					int stageNumber = 0;
					int stageId = 0;
					// Runs only when power_reduced is an object; its discount key is then required
					// and is applied to every listed stage.
					if (dictionary.Contains("power_reduced") && jsonData["data"]["activity"][i]["power_reduced"].GetJsonType() == LitJson.JsonType.Object)
					{
						int strengthDiscount = UnityBuiltins.parseInt(jsonData["data"]["activity"][i]["power_reduced"]["discount"].ToString());
						IDictionary powerReduced = jsonData["data"]["activity"][i]["power_reduced"] as IDictionary;
						if (powerReduced.Contains("stage"))
						{
							index = 0;
							while (index < jsonData["data"]["activity"][i]["power_reduced"]["stage"].Count)
							{
								stageNumber = UnityBuiltins.parseInt(jsonData["data"]["activity"][i]["power_reduced"]["stage"][index].ToString());
								stageId = TableStageSetting.list[stageNumber - 1].id;
								if (fSActivity.discount_stage_strength.ContainsKey(stageId))
								{
									fSActivity.discount_stage_strength[stageId] = strengthDiscount;
								}
								else
								{
									fSActivity.discount_stage_strength.Add(stageId, strengthDiscount);
								}
								index++;
							}
						}
						if (powerReduced.Contains("master"))
						{
							index = 0;
							while (index < jsonData["data"]["activity"][i]["power_reduced"]["master"].Count)
							{
								stageNumber = UnityBuiltins.parseInt(jsonData["data"]["activity"][i]["power_reduced"]["master"][index].ToString());
								stageId = TableStageSetting.list[stageNumber - 1].id;
								if (fSActivity.discount_master_strength.ContainsKey(stageId))
								{
									fSActivity.discount_master_strength[stageId] = strengthDiscount;
								}
								else
								{
									fSActivity.discount_master_strength.Add(stageId, strengthDiscount);
								}
								index++;
							}
						}
					}
					// bonus holds loot, money and role_exp, with 0 for any missing one. The stage
					// list has no Contains test and must be present, and every listed stage shares
					// the same bonus array.
					if (dictionary.Contains("loot_bonus") && jsonData["data"]["activity"][i]["loot_bonus"].GetJsonType() == LitJson.JsonType.Object)
					{
						int[] bonus = new int[3];
						IDictionary lootBonus = jsonData["data"]["activity"][i]["loot_bonus"] as IDictionary;
						if (lootBonus.Contains("loot"))
						{
							bonus[0] = UnityBuiltins.parseInt(jsonData["data"]["activity"][i]["loot_bonus"]["loot"].ToString());
						}
						if (lootBonus.Contains("money"))
						{
							bonus[1] = UnityBuiltins.parseInt(jsonData["data"]["activity"][i]["loot_bonus"]["money"].ToString());
						}
						if (lootBonus.Contains("role_exp"))
						{
							bonus[2] = UnityBuiltins.parseInt(jsonData["data"]["activity"][i]["loot_bonus"]["role_exp"].ToString());
						}
						section = jsonData["data"]["activity"][i]["loot_bonus"]["stage"];
						index = 0;
						while (index < section.Count)
						{
							stageNumber = UnityBuiltins.parseInt(section[index].ToString());
							stageId = TableStageSetting.list[stageNumber - 1].id;
							if (fSActivity.bonus_stage.ContainsKey(stageId))
							{
								fSActivity.bonus_stage[stageId] = bonus;
							}
							else
							{
								fSActivity.bonus_stage.Add(stageId, bonus);
							}
							index++;
						}
					}
					// first_time and normal each hold optional diamond and money maps from a key
					// to an integer bonus, stored in four separate FSActivity tables.
					if (dictionary.Contains("iap_bonus"))
					{
						int key4 = 0;
						if ((dictionary["iap_bonus"] as IDictionary).Contains("first_time"))
						{
							if ((jsonData["data"]["activity"][i]["iap_bonus"]["first_time"] as IDictionary).Contains("diamond"))
							{
								section = jsonData["data"]["activity"][i]["iap_bonus"]["first_time"]["diamond"];
								IEnumerator entries = UnityRuntimeServices.GetEnumerator(section);
								while (entries.MoveNext())
								{
									keyValuePair = (KeyValuePair<string, LitJson.JsonData>)entries.Current;
									key4 = UnityBuiltins.parseInt(keyValuePair.Key);
									UnityRuntimeServices.Update(entries, keyValuePair);
									if (fSActivity.bonus_iap_gem_first.ContainsKey(key4))
									{
										fSActivity.bonus_iap_gem_first[key4] = UnityBuiltins.parseInt(section[keyValuePair.Key].ToString());
										UnityRuntimeServices.Update(entries, keyValuePair);
									}
									else
									{
										fSActivity.bonus_iap_gem_first.Add(key4, UnityBuiltins.parseInt(section[keyValuePair.Key].ToString()));
										UnityRuntimeServices.Update(entries, keyValuePair);
									}
								}
							}
							if ((jsonData["data"]["activity"][i]["iap_bonus"]["first_time"] as IDictionary).Contains("money"))
							{
								section = jsonData["data"]["activity"][i]["iap_bonus"]["first_time"]["money"];
								IEnumerator entries = UnityRuntimeServices.GetEnumerator(section);
								while (entries.MoveNext())
								{
									keyValuePair = (KeyValuePair<string, LitJson.JsonData>)entries.Current;
									key4 = UnityBuiltins.parseInt(keyValuePair.Key);
									UnityRuntimeServices.Update(entries, keyValuePair);
									if (fSActivity.bonus_iap_money_first.ContainsKey(key4))
									{
										fSActivity.bonus_iap_money_first[key4] = UnityBuiltins.parseInt(section[keyValuePair.Key].ToString());
										UnityRuntimeServices.Update(entries, keyValuePair);
									}
									else
									{
										fSActivity.bonus_iap_money_first.Add(key4, UnityBuiltins.parseInt(section[keyValuePair.Key].ToString()));
										UnityRuntimeServices.Update(entries, keyValuePair);
									}
								}
							}
						}
						if ((dictionary["iap_bonus"] as IDictionary).Contains("normal"))
						{
							if ((jsonData["data"]["activity"][i]["iap_bonus"]["normal"] as IDictionary).Contains("diamond"))
							{
								section = jsonData["data"]["activity"][i]["iap_bonus"]["normal"]["diamond"];
								IEnumerator entries = UnityRuntimeServices.GetEnumerator(section);
								while (entries.MoveNext())
								{
									keyValuePair = (KeyValuePair<string, LitJson.JsonData>)entries.Current;
									key4 = UnityBuiltins.parseInt(keyValuePair.Key);
									UnityRuntimeServices.Update(entries, keyValuePair);
									if (fSActivity.bonus_iap_gem_normal.ContainsKey(key4))
									{
										fSActivity.bonus_iap_gem_normal[key4] = UnityBuiltins.parseInt(section[keyValuePair.Key].ToString());
										UnityRuntimeServices.Update(entries, keyValuePair);
									}
									else
									{
										fSActivity.bonus_iap_gem_normal.Add(key4, UnityBuiltins.parseInt(section[keyValuePair.Key].ToString()));
										UnityRuntimeServices.Update(entries, keyValuePair);
									}
								}
							}
							if ((jsonData["data"]["activity"][i]["iap_bonus"]["normal"] as IDictionary).Contains("money"))
							{
								section = jsonData["data"]["activity"][i]["iap_bonus"]["normal"]["money"];
								IEnumerator entries = UnityRuntimeServices.GetEnumerator(section);
								while (entries.MoveNext())
								{
									keyValuePair = (KeyValuePair<string, LitJson.JsonData>)entries.Current;
									key4 = UnityBuiltins.parseInt(keyValuePair.Key);
									UnityRuntimeServices.Update(entries, keyValuePair);
									if (fSActivity.bonus_iap_money_normal.ContainsKey(key4))
									{
										fSActivity.bonus_iap_money_normal[key4] = UnityBuiltins.parseInt(section[keyValuePair.Key].ToString());
										UnityRuntimeServices.Update(entries, keyValuePair);
									}
									else
									{
										fSActivity.bonus_iap_money_normal.Add(key4, UnityBuiltins.parseInt(section[keyValuePair.Key].ToString()));
										UnityRuntimeServices.Update(entries, keyValuePair);
									}
								}
							}
						}
					}
					// Runs for new and reused activities alike, after every section has been
					// applied.
					fSActivity.CountDownInit();
					FSActivity.Add(fSActivity);
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
