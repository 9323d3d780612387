using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ManagerReceive : MonoBehaviour
{
	public ManagerReceive()
	{
	}

	public static void ReceiveMemberProfile(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1" && jsonData["data"].Count > 0)
		{
			int num = 0;
			IDictionary dictionary = jsonData["data"] as IDictionary;
			MemberProfile.name = string.Empty;
			if (!RuntimeServices.EqualityOperator(jsonData["data"]["nick_name"], null))
			{
				MemberProfile.name = jsonData["data"]["nick_name"].ToString();
			}
			MemberProfile.strength = UnityBuiltins.parseInt(jsonData["data"]["power"].ToString());
			MemberProfile.lv = UnityBuiltins.parseInt(jsonData["data"]["master_level"].ToString());
			MemberProfile.exp = UnityBuiltins.parseInt(jsonData["data"]["master_exp"].ToString());
			MemberProfile.lastStage = UnityBuiltins.parseInt(jsonData["data"]["stage_f_id"].ToString());
			MemberProfile.server_last_stage = MemberProfile.lastStage;
			MemberProfile.kill = UnityBuiltins.parseInt(jsonData["data"]["total_kill"].ToString());
			MemberProfile.killBoss = UnityBuiltins.parseInt(jsonData["data"]["boss_kill"].ToString());
			CacheData.costStrengthTime = jsonData["data"]["challenge_time"].ToString();
			if (dictionary.Contains("invite_code"))
			{
				if (!RuntimeServices.EqualityOperator(jsonData["data"]["invite_code"], null))
				{
					MemberProfile.inviteCode = jsonData["data"]["invite_code"].ToString();
				}
			}
			MemberProfile.gold = UnityBuiltins.parseInt(jsonData["data"]["money"].ToString());
			MemberProfile.gem = UnityBuiltins.parseInt(jsonData["data"]["diamond"].ToString());
			if (dictionary.Contains("role_f_id"))
			{
				MemberProfile.useCharacter = UnityBuiltins.parseInt(jsonData["data"]["role_f_id"].ToString());
			}
			MemberProfile.weapon.Clear();
			num = 0;
			while (num < jsonData["data"]["weapon_f_id"].Count)
			{
				MemberProfile.AssignWeaponLv(UnityBuiltins.parseInt(jsonData["data"]["weapon_f_id"][num].ToString()), UnityBuiltins.parseInt(jsonData["data"]["weapon_level"][num].ToString()));
				num++;
			}
			MemberProfile.tutorial.Clear();
			if (dictionary.Contains("teaching_id"))
			{
				num = 0;
				while (num < jsonData["data"]["teaching_id"].Count)
				{
					MemberProfile.tutorial.Add(UnityBuiltins.parseInt(jsonData["data"]["teaching_id"][num].ToString()));
					num++;
				}
			}
			MemberProfile.material.Clear();
			if (dictionary.Contains("source_f_id"))
			{
				num = 0;
				while (num < jsonData["data"]["source_f_id"].Count)
				{
					MemberProfile.AddMaterial(UnityBuiltins.parseInt(jsonData["data"]["source_f_id"][num].ToString()), UnityBuiltins.parseInt(jsonData["data"]["source_amount"][num].ToString()));
					num++;
				}
			}
			if (dictionary.Contains("vip"))
			{
				VIP.SetVIP(dictionary["vip"].ToString());
				VIP.CountDownFetchGemTime(dictionary["vip_diamond"].ToString());
				VIP.CountDownFetchSpiderWebTime(dictionary["vip_spiderweb"].ToString());
			}
			if (dictionary.Contains("is_buyed_iap"))
			{
				MemberProfile.purchased = jsonData["data"]["is_buyed_iap"].ToString().Equals("1");
			}
		}
	}

	public static void ReceiveFriendList(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			FriendInfo.list.Clear();
			if (jsonData["data"].GetJsonType() != LitJson.JsonType.Object)
			{
				return;
			}
			for (int i = 0; i < jsonData["data"]["id"].Count; i++)
			{
				int num = UnityBuiltins.parseInt(jsonData["data"]["id"][i].ToString());
				FriendInfo friendInfo = new FriendInfo();
				friendInfo.sID = num;
				friendInfo.name = jsonData["data"]["nick_name"][i].ToString();
				friendInfo.memberLv = UnityBuiltins.parseInt(jsonData["data"]["master_level"][i].ToString());
				friendInfo.lastStage = MemberProfile.GetNextStage(UnityBuiltins.parseInt(jsonData["data"]["stage"][i].ToString()), false);
				friendInfo.bossKill = UnityBuiltins.parseInt(jsonData["data"]["boss_kill"][i].ToString());
				friendInfo.totalKill = UnityBuiltins.parseInt(jsonData["data"]["total_kill"][i].ToString());
				friendInfo.login = jsonData["data"]["last_login"][i].ToString();
				friendInfo.characterID = UnityBuiltins.parseInt(jsonData["data"]["current_role"][i].ToString());
				friendInfo.abilityLv[0] = UnityBuiltins.parseInt(jsonData["data"]["role_level"][i].ToString());
				friendInfo.vip.TransformData(jsonData["data"]["vip"][i].ToString());
				FriendInfo.list[num] = friendInfo;
			}
			CacheData.resetFriendList = true;
		}
	}

	public static void OnReceiveCharacterInfo(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			int num = jsonData["data"]["role_f_id"].Count;
			IDictionary dictionary = jsonData["data"] as IDictionary;
			MyCharacterInfo.locals.Clear();
			MyCharacterInfo.current = null;
			for (int i = 0; i < num; i++)
			{
				int[] array = new int[]
				{
					UnityBuiltins.parseInt(jsonData["data"]["role_level"][i].ToString()) - 1,
					UnityBuiltins.parseInt(jsonData["data"]["special_skills"][i].ToString()) - 1,
					0
				};
				int[] array2 = new int[]
				{
					UnityBuiltins.parseInt(jsonData["data"]["role_exp"][i].ToString()),
					0,
					0
				};
				int num2 = UnityBuiltins.parseInt(jsonData["data"]["role_f_id"][i].ToString());
				int[] array3 = new int[MemberProfile.maxWeapon];
				string key = jsonData["data"]["role_id"][i].ToString();
				if (dictionary.Contains(key))
				{
					for (int j = 0; j < jsonData["data"][key]["weapon_f_id"].Count; j++)
					{
						array3[j] = UnityBuiltins.parseInt(jsonData["data"][key]["weapon_f_id"][j].ToString());
					}
					IDictionary dictionary2 = jsonData["data"][key] as IDictionary;
					if (dictionary2.Contains("grid_level"))
					{
						bool flag = dictionary2.Contains("skill_f_id");
						for (int j = 0; j < jsonData["data"][key]["grid_level"].Count; j++)
						{
							int id = 0;
							if (flag && j < jsonData["data"][key]["skill_f_id"].Count)
							{
								id = UnityBuiltins.parseInt(jsonData["data"][key]["skill_f_id"][j].ToString());
							}
							int num3 = UnityBuiltins.parseInt(jsonData["data"][key]["grid_level"][j].ToString());
							PlayerTrait.Restore(num2, TraitType.common, j + 1, id, num3 - 1);
						}
					}
				}
				MyCharacterInfo myCharacterInfo = MyCharacterInfo.Add(num2, 2, array, array2, array3);
				myCharacterInfo.purchasedShield = (UnityBuiltins.parseInt(jsonData["data"]["arcane_shield"][i].ToString()) == 1);
			}
		}
	}

	public static void ReceivePropInfo(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			MemberProfile.item.Clear();
			if (jsonData["data"].GetJsonType() != LitJson.JsonType.Object)
			{
				return;
			}
			bool flag = true;
			for (int i = 0; i < jsonData["data"]["id"].Count; i++)
			{
				int key = UnityBuiltins.parseInt(jsonData["data"]["id"][i].ToString());
				TransferItem transferItem = new TransferItem();
				transferItem.id = UnityBuiltins.parseInt(jsonData["data"]["business_id"][i].ToString());
				transferItem.count = UnityBuiltins.parseInt(jsonData["data"]["amount"][i].ToString());
				if (transferItem.count > 0)
				{
					transferItem.isEquip = (UnityBuiltins.parseInt(jsonData["data"]["equip"][i].ToString()) == 1);
				}
				MemberProfile.item[transferItem.id] = transferItem;
				if (flag && transferItem.isEquip)
				{
					TableItem data2 = TableItem.GetData(transferItem.id);
					if (data2.type == 0)
					{
						PopPanelPropShop.manualEquipID = data2.id;
						flag = false;
					}
				}
			}
		}
	}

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

	public static void SendEquipProp()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("token", MemberProfile.token);
		int[] equipForServer = MemberProfile.GetEquipForServer();
		Hashtable hashtable2 = new Hashtable();
		if (!RuntimeServices.EqualityOperator(equipForServer, null))
		{
			hashtable2.Add("business_id", equipForServer);
			hashtable2.Add("type", 1);
		}
		else
		{
			hashtable2.Add("business_id", 0);
			hashtable2.Add("type", 2);
		}
		hashtable.Add("data", hashtable2);
		ServerCommunicate.CreateCommunicate("EquipProp", ServerCommunicate.URL.EquipProps, hashtable, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ReceiveEquipProp)
		});
	}

	public static void ReceiveEquipProp(string data)
	{
	}

	public static void OnReceiveMissionList(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			IDictionary dictionary = jsonData["data"] as IDictionary;
			MissionData.listMissionData.Clear();
			MissionData.resetNow = true;
			if (!dictionary.Contains("task_f_id"))
			{
				return;
			}
			for (int i = 0; i < jsonData["data"]["task_f_id"].Count; i++)
			{
				MissionData missionData = new MissionData();
				string text = jsonData["data"]["task_f_id"][i].ToString();
				missionData.id = UnityBuiltins.parseInt(text);
				missionData.endTime = jsonData["data"]["end_time"][i].ToString();
				missionData.challengeCount = UnityBuiltins.parseInt(jsonData["data"]["challenge_time"][i].ToString());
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
					IDictionary dictionary2 = jsonData["data"][text] as IDictionary;
					if (dictionary2.Contains("today_rows"))
					{
						missionData.remainChallengeCount = Mathf.Max(0, missionData.challengeCount - UnityBuiltins.parseInt(jsonData["data"][text]["today_rows"].ToString()));
					}
					if (dictionary2.Contains("sum"))
					{
						missionData.nowPoint = UnityBuiltins.parseInt(jsonData["data"][text]["sum"].ToString());
					}
				}
				MissionData.listMissionData.Add(missionData);
			}
			for (int i = 0; i < MissionData.listMissionData.Count; i++)
			{
				var missionData2 = MissionData.listMissionData[i];
				for (int j = 0; j < jsonData["data"]["award"]["task_f_id"].Count; j++)
				{
					int num = UnityBuiltins.parseInt(jsonData["data"]["award"]["task_f_id"][j].ToString());
					if (num == missionData2.id)
					{
						missionData2.rewardPoint.Add(UnityBuiltins.parseInt(jsonData["data"]["award"]["integral"][j].ToString()));
						missionData2.reward.Add(UnityBuiltins.parseInt(jsonData["data"]["award"]["award_f_id"][j].ToString()));
					}
				}
			}
		}
	}

	public static void ChangeToken(string str)
	{
		Hashtable value = new Hashtable();
		value.Add("token", MemberProfile.token);
		ServerCommunicate.CreateCommunicate(0, "ChangeToken", ServerCommunicate.URL.ChangeToken, value, true, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveChangeToken)
		});
	}

	public static void OnMaintenance(string data)
	{
		ManagerReceive.ReLogin("maintenance");
	}

	public static void ReStartGame(string data)
	{
		MemberProfile.token = string.Empty;
		GameSaveLoad.SaveToken();
		ManagerReceive.ReLogin("restart");
	}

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

	public static void ConnectError(string data)
	{
		PopPanelAlertMessage.ActiveConfirm(MyTips.GetTip(10002), MyTips.GetTip(10003), MyTips.GetTip(10001), new AlertCallback(ManagerReceive.OnClickRetry));
	}

	public static void OnClickRetry(int button)
	{
		ServerCommunicate.SendImmediately();
	}

	public static void OnConfirmChangeVer(int button)
	{
		ManagerReceive.OnConfirmRestartGame(0);
	}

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

	public static void OnReceiveChangeToken(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			MemberProfile.token = jsonData["data"]["token"].ToString();
			GameSaveLoad.SaveToken();
		}
	}

	public static void CommunicateTimeUp(string data)
	{
		CacheData.lobbyType = 0;
		ManagerLoading.nextScene = "Scene_NewLobby";
		Application.LoadLevel("Scene_Loading");
	}

	public static void CommunicateDataError(string data)
	{
		CacheData.lobbyType = 0;
		ManagerLoading.nextScene = "Scene_NewLobby";
		Application.LoadLevel("Scene_Loading");
	}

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

	public static void OnReceiveAwardTable(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			IDictionary dictionary = jsonData["data"] as IDictionary;
			if (dictionary.Contains("id"))
			{
				TableReward.list.Clear();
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

	public static void SendSkillUp(int character, int count)
	{
		for (int i = 0; i < count; i++)
		{
			Hashtable hashtable = new Hashtable();
			Hashtable value = new Hashtable();
			hashtable.Add("token", MemberProfile.token);
			value.Add("role_f_id", character);
			hashtable.Add("data", value);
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
		ReceiveData.rewardList.json = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		ReceiveData.rewardList.isReceived = true;
	}

	public static void OnReceiveMessageList(string data)
	{
		ReceiveData.messageList.json = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		ReceiveData.messageList.isReceived = true;
	}

	public static void SendWeaponCraft()
	{
		if (!MyGameSetting.isOnline)
		{
			return;
		}
		List<int> craftQuality = WeaponConsume.GetCraftQuality();
		if (WeaponConsume.HaveNewCraft())
		{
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
				Hashtable hashtable2 = new Hashtable();
				hashtable2.Add("weapon_f_id", WeaponConsume.craft[i]);
				hashtable2.Add("make_mode", WeaponConsume.craftType[i]);
				Hashtable hashtable3 = new Hashtable();
				hashtable3.Add("token", MemberProfile.token);
				hashtable3.Add("data", hashtable2);
				ServerCommunicate.CreateCommunicate(RuntimeServices.op_Addition("WeaponCraft#", i), ServerCommunicate.URL.WeaponCraft, hashtable3, new ServerCommunicate.OnReceive[]
				{
					new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveNone)
				});
			}
			WeaponConsume.ClearCraft();
		}
		ManagerReceive.SendWeaponUpgrade();
	}

	public static void SendCCBCraftAllQualityWeapon(List<int> list)
	{
		int num = 0;
		for (int i = 0; i < list.Count; i++)
		{
			if (MemberProfile.GetWeaponCountByQuality(list[i]) == 12)
			{
				if (num == 0)
				{
					num = CalculateGameTime.GetTime();
				}
				ManagerReceive.SendCCBGameTime(4 + list[i], num);
			}
		}
	}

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

	public static void SendWeaponEquip()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("role_f_id", MemberProfile.useCharacter);
		hashtable.Add("weapon_f_id", MyCharacterInfo.current.GetEquipWeapon());
		Hashtable hashtable2 = new Hashtable();
		hashtable2.Add("token", MemberProfile.token);
		hashtable2.Add("data", hashtable);
		ServerCommunicate.CreateCommunicate("WeaponEquip", ServerCommunicate.URL.WeaponEquip, hashtable2, new ServerCommunicate.OnReceive[]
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

	public static void OnReceiveEventUpdate(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		LitJson.JsonType jsonType = jsonData["data"].GetJsonType();
		if (jsonType == LitJson.JsonType.Array)
		{
			for (int i = 0; i < jsonData["data"].Count; i++)
			{
				int num = UnityBuiltins.parseInt(jsonData["data"][i].ToString());
				if (!CacheData.eventUpdate.Contains(num))
				{
					CacheData.eventUpdate.Add(num);
				}
			}
			GameSaveLoad.SaveEventUpdate();
		}
	}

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
					tableIapInfo.type = UnityBuiltins.parseInt(jsonData["data"]["c1"][i].ToString()) - 3000;
					tableIapInfo.atlasName = jsonData["data"]["c2"][i].ToString();
					tableIapInfo.spriteName = jsonData["data"]["c3"][i].ToString();
					tableIapInfo.quantity = UnityBuiltins.parseInt(jsonData["data"]["resource"][i].ToString());
					tableIapInfo.price = UnityBuiltins.parseFloat(jsonData["data"]["fee"][i].ToString());
					TableIapInfo.list.Add(tableIapInfo);
				}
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
				GameConst.maxCharacterLv = UnityBuiltins.parseInt(jsonData["data"]["role_level_limit"].ToString()) - 1;
				GameConst.recoverTimeForStg = UnityBuiltins.parseInt(jsonData["data"]["power_recover_time"].ToString());
				GameConst.gemForRevive = UnityBuiltins.parseInt(jsonData["data"]["revive_diamond"].ToString());
				GameConst.gemForStgRestore = UnityBuiltins.parseInt(jsonData["data"]["power_restore_diamond"].ToString());
				GameConst.gemForResetTrait = UnityBuiltins.parseInt(jsonData["data"]["skill_reset_diamond"].ToString());
				GameConst.amountForStgRestore = UnityBuiltins.parseInt(jsonData["data"]["power_restore_quantity"].ToString());
				GameConst.priceForShield = UnityBuiltins.parseInt(jsonData["data"]["diamond_arcane_shield"].ToString());
				GameConst.initStg = UnityBuiltins.parseInt(jsonData["data"]["master_level_0"]["power_limit"].ToString());
				GameConst.initFriend = UnityBuiltins.parseInt(jsonData["data"]["master_level_0"]["friend_limit"].ToString());
				GameConst.initRoleBonusExp = UnityBuiltins.parseInt(jsonData["data"]["master_level_0"]["role_exp_bonus"].ToString());
				int length = GameConst.gemForVIP.GetLength(1);
				for (int i = 0; i < jsonData["data"]["vip_diamond"].Count; i++)
				{
					for (int j = 0; j < length; j++)
					{
						GameConst.gemForVIP[i, j] = UnityBuiltins.parseInt(jsonData["data"]["vip_diamond"][i][j].ToString());
					}
				}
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

	public static void SendVIPFetch(string api)
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("token", MemberProfile.token);
		ServerCommunicate.CreateCommunicate("RoleRevive", api, hashtable, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveNone)
		});
	}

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
		hashtable2.Add("role_f_id", id.ToString());
		hashtable.Add("token", MemberProfile.token);
		hashtable.Add("data", hashtable2);
		ServerCommunicate.CreateCommunicate("PurchaseShield", ServerCommunicate.URL.PurchaseShield, hashtable, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveNone)
		});
	}

	public static void SendInviteFriend(int id_friend, CompilerGenerated.ReceiveCallback callback)
	{
		if (!FriendInfo.CanInviteFriend())
		{
			PopPanelAlertMessage.ActiveConfirm(MyTips.GetTip(10002), MyTips.GetTip(3044), MyTips.GetTip(10001));
			callback(string.Empty);
			return;
		}
		Hashtable hashtable = new Hashtable();
		Hashtable hashtable2 = new Hashtable();
		hashtable2.Add("friend_id", new int[]
		{
			id_friend
		});
		hashtable2.Add("mess_type", 1);
		hashtable.Add("token", MemberProfile.token);
		hashtable.Add("data", hashtable2);
		ServerCommunicate.CreateCommunicate("InviteFriend", ServerCommunicate.URL.AskFriend, hashtable, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveInviteFriend),
			CompilerGenerated.ReceiveCallbackAdapter.Adapt(callback)
		});
	}

	public static void OnReceiveInviteFriend(string data)
	{
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
			PopPanelAlertMessage.ActiveConfirm(string.Empty, MyTips.GetTip(3027), MyTips.GetTip(10001));
		}
		else
		{
			string a = jsonData["code"].ToString();
			if (a == "1039")
			{
				PopPanelAlertMessage.ActiveConfirm(MyTips.GetTip(10002), MyTips.GetTip(3043), MyTips.GetTip(10001));
			}
		}
	}

	public static void FetchActivity()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("token", MemberProfile.token);
		ServerCommunicate.CreateCommunicate("FSActivity", ServerCommunicate.URL.FSActivity, hashtable, new ServerCommunicate.OnReceive[]
		{
			new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveActivity)
		});
	}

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
					KeyValuePair<string, LitJson.JsonData> keyValuePair = default(KeyValuePair<string, LitJson.JsonData>);
					LitJson.JsonData jsonData2 = null;
					int[] array = null;
					int num = 0;
					int num2 = 0;
					IDictionary dictionary = jsonData["data"]["activity"][i] as IDictionary;
					int num3 = UnityBuiltins.parseInt(dictionary["id"].ToString());
					FSActivity fSActivity = FSActivity.FetchAct(num3);
					if (RuntimeServices.EqualityOperator(fSActivity, null))
					{
						fSActivity = new FSActivity();
					}
					fSActivity.id = num3;
					fSActivity.desc = dictionary["description"].ToString();
					fSActivity.time_start = dictionary["start_date"].ToString();
					fSActivity.time_end = dictionary["end_date"].ToString();
					if (dictionary.Contains("bargains"))
					{
						IDictionary dictionary2 = jsonData["data"]["activity"][i]["bargains"] as IDictionary;
						if (dictionary2.Contains("role_available"))
						{
							object obj = dictionary2["role_available"];
							if (!(obj is LitJson.JsonData))
							{
								obj = RuntimeServices.Coerce(obj, typeof(LitJson.JsonData));
							}
							jsonData2 = (LitJson.JsonData)obj;
							IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(jsonData2);
							while (enumerator.MoveNext())
							{
								keyValuePair = (KeyValuePair<string, LitJson.JsonData>)enumerator.Current;
								int key = UnityBuiltins.parseInt(keyValuePair.Key);
								UnityRuntimeServices.Update(enumerator, keyValuePair);
								if (fSActivity.discount_role.ContainsKey(key))
								{
									fSActivity.discount_role[key] = UnityBuiltins.parseInt(jsonData2[keyValuePair.Key].ToString());
									UnityRuntimeServices.Update(enumerator, keyValuePair);
								}
								else
								{
									fSActivity.discount_role.Add(key, UnityBuiltins.parseInt(jsonData2[keyValuePair.Key].ToString()));
									UnityRuntimeServices.Update(enumerator, keyValuePair);
								}
							}
						}
						if (dictionary2.Contains("buy_props"))
						{
							object obj2 = dictionary2["buy_props"];
							if (!(obj2 is LitJson.JsonData))
							{
								obj2 = RuntimeServices.Coerce(obj2, typeof(LitJson.JsonData));
							}
							jsonData2 = (LitJson.JsonData)obj2;
							IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(jsonData2);
							while (enumerator2.MoveNext())
							{
								keyValuePair = (KeyValuePair<string, LitJson.JsonData>)enumerator2.Current;
								num = jsonData2[keyValuePair.Key].Count;
								UnityRuntimeServices.Update(enumerator2, keyValuePair);
								if (num > 0)
								{
									array = new int[]
									{
										100,
										100
									};
									array[0] = UnityBuiltins.parseInt(jsonData2[keyValuePair.Key][0].ToString());
									UnityRuntimeServices.Update(enumerator2, keyValuePair);
									if (num == 2)
									{
										array[1] = UnityBuiltins.parseInt(jsonData2[keyValuePair.Key][1].ToString());
										UnityRuntimeServices.Update(enumerator2, keyValuePair);
									}
									int num4 = UnityBuiltins.parseInt(keyValuePair.Key);
									UnityRuntimeServices.Update(enumerator2, keyValuePair);
									if (fSActivity.discount_props.ContainsKey(num4))
									{
										fSActivity.discount_props[num4] = array;
									}
									else
									{
										fSActivity.discount_props.Add(num4, array);
									}
								}
							}
						}
						if (dictionary2.Contains("buy_grid"))
						{
							object obj3 = dictionary2["buy_grid"];
							if (!(obj3 is LitJson.JsonData))
							{
								obj3 = RuntimeServices.Coerce(obj3, typeof(LitJson.JsonData));
							}
							jsonData2 = (LitJson.JsonData)obj3;
							IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(jsonData2);
							while (enumerator3.MoveNext())
							{
								keyValuePair = (KeyValuePair<string, LitJson.JsonData>)enumerator3.Current;
								num = jsonData2[keyValuePair.Key].Count;
								UnityRuntimeServices.Update(enumerator3, keyValuePair);
								if (num > 0)
								{
									array = new int[]
									{
										100,
										100
									};
									array[0] = UnityBuiltins.parseInt(jsonData2[keyValuePair.Key][0].ToString());
									UnityRuntimeServices.Update(enumerator3, keyValuePair);
									if (num == 2)
									{
										array[1] = UnityBuiltins.parseInt(jsonData2[keyValuePair.Key][1].ToString());
										UnityRuntimeServices.Update(enumerator3, keyValuePair);
									}
									int num5 = UnityBuiltins.parseInt(keyValuePair.Key);
									UnityRuntimeServices.Update(enumerator3, keyValuePair);
									if (fSActivity.discount_trait_slot.ContainsKey(num5))
									{
										fSActivity.discount_trait_slot[num5] = array;
									}
									else
									{
										fSActivity.discount_trait_slot.Add(num5, array);
									}
								}
							}
						}
						if (dictionary2.Contains("vip"))
						{
							object obj4 = dictionary2["vip"];
							if (!(obj4 is LitJson.JsonData))
							{
								obj4 = RuntimeServices.Coerce(obj4, typeof(LitJson.JsonData));
							}
							jsonData2 = (LitJson.JsonData)obj4;
							if (jsonData2.GetJsonType() == LitJson.JsonType.Array)
							{
								for (int j = 0; j < jsonData2.Count; j++)
								{
									array = new int[]
									{
										100,
										100,
										100,
										100,
										100
									};
									for (int k = 0; k < jsonData2[j].Count; k++)
									{
										array[k] = UnityBuiltins.parseInt(jsonData2[j][k].ToString());
									}
									if (fSActivity.discount_vip.ContainsKey(j))
									{
										fSActivity.discount_vip[j] = array;
									}
									else
									{
										fSActivity.discount_vip.Add(j, array);
									}
								}
							}
							else
							{
								IEnumerator enumerator4 = UnityRuntimeServices.GetEnumerator(jsonData2);
								while (enumerator4.MoveNext())
								{
									keyValuePair = (KeyValuePair<string, LitJson.JsonData>)enumerator4.Current;
									num = jsonData2[keyValuePair.Key].Count;
									UnityRuntimeServices.Update(enumerator4, keyValuePair);
									if (num > 0)
									{
										array = new int[]
										{
											100,
											100,
											100,
											100,
											100
										};
										num2 = 0;
										while (num2 < num)
										{
											array[num2] = UnityBuiltins.parseInt(jsonData2[keyValuePair.Key][num2].ToString());
											UnityRuntimeServices.Update(enumerator4, keyValuePair);
											num2++;
										}
										int num6 = UnityBuiltins.parseInt(keyValuePair.Key);
										UnityRuntimeServices.Update(enumerator4, keyValuePair);
										if (fSActivity.discount_vip.ContainsKey(num6))
										{
											fSActivity.discount_vip[num6] = array;
										}
										else
										{
											fSActivity.discount_vip.Add(num6, array);
										}
									}
								}
							}
						}
						if (dictionary2.Contains("reset_skill"))
						{
							fSActivity.discount_reset_trait = UnityBuiltins.parseInt(dictionary2["reset_skill"].ToString());
						}
						if (dictionary2.Contains("revive"))
						{
							fSActivity.discount_revive = UnityBuiltins.parseInt(dictionary2["revive"].ToString());
						}
						if (dictionary2.Contains("arcane_shield"))
						{
							fSActivity.discount_shield = UnityBuiltins.parseInt(dictionary2["arcane_shield"].ToString());
						}
						if (dictionary2.Contains("upgrade_weapon"))
						{
							object obj5 = dictionary2["upgrade_weapon"];
							if (!(obj5 is LitJson.JsonData))
							{
								obj5 = RuntimeServices.Coerce(obj5, typeof(LitJson.JsonData));
							}
							jsonData2 = (LitJson.JsonData)obj5;
							IEnumerator enumerator5 = UnityRuntimeServices.GetEnumerator(jsonData2);
							while (enumerator5.MoveNext())
							{
								keyValuePair = (KeyValuePair<string, LitJson.JsonData>)enumerator5.Current;
								num = jsonData2[keyValuePair.Key].Count;
								UnityRuntimeServices.Update(enumerator5, keyValuePair);
								if (num > 0)
								{
									array = new int[]
									{
										100,
										100
									};
									num2 = 0;
									while (num2 < num)
									{
										array[num2] = UnityBuiltins.parseInt(jsonData2[keyValuePair.Key][num2].ToString());
										UnityRuntimeServices.Update(enumerator5, keyValuePair);
										num2++;
									}
									int num7 = UnityBuiltins.parseInt(keyValuePair.Key);
									UnityRuntimeServices.Update(enumerator5, keyValuePair);
									if (fSActivity.discount_upgrade_wpn.ContainsKey(num7))
									{
										fSActivity.discount_upgrade_wpn[num7] = array;
									}
									else
									{
										fSActivity.discount_upgrade_wpn.Add(num7, array);
									}
								}
							}
						}
						if (dictionary2.Contains("make_weapon"))
						{
							object obj6 = dictionary2["make_weapon"];
							if (!(obj6 is LitJson.JsonData))
							{
								obj6 = RuntimeServices.Coerce(obj6, typeof(LitJson.JsonData));
							}
							jsonData2 = (LitJson.JsonData)obj6;
							IEnumerator enumerator6 = UnityRuntimeServices.GetEnumerator(jsonData2);
							while (enumerator6.MoveNext())
							{
								keyValuePair = (KeyValuePair<string, LitJson.JsonData>)enumerator6.Current;
								num = jsonData2[keyValuePair.Key].Count;
								UnityRuntimeServices.Update(enumerator6, keyValuePair);
								if (num > 0)
								{
									array = new int[]
									{
										100,
										100
									};
									num2 = 0;
									while (num2 < num)
									{
										array[num2] = UnityBuiltins.parseInt(jsonData2[keyValuePair.Key][num2].ToString());
										UnityRuntimeServices.Update(enumerator6, keyValuePair);
										num2++;
									}
									int num8 = UnityBuiltins.parseInt(keyValuePair.Key);
									UnityRuntimeServices.Update(enumerator6, keyValuePair);
									if (fSActivity.discount_craft_wpn.ContainsKey(num8))
									{
										fSActivity.discount_craft_wpn[num8] = array;
									}
									else
									{
										fSActivity.discount_craft_wpn.Add(num8, array);
									}
								}
							}
						}
					}
					int key2 = 0;
					int key3 = 0;
					if (dictionary.Contains("power_reduced") && jsonData["data"]["activity"][i]["power_reduced"].GetJsonType() == LitJson.JsonType.Object)
					{
						int num9 = UnityBuiltins.parseInt(jsonData["data"]["activity"][i]["power_reduced"]["discount"].ToString());
						IDictionary dictionary3 = jsonData["data"]["activity"][i]["power_reduced"] as IDictionary;
						if (dictionary3.Contains("stage"))
						{
							num2 = 0;
							while (num2 < jsonData["data"]["activity"][i]["power_reduced"]["stage"].Count)
							{
								key2 = UnityBuiltins.parseInt(jsonData["data"]["activity"][i]["power_reduced"]["stage"][num2].ToString());
								key3 = TableStageSetting.list[key2 - 1].id;
								if (fSActivity.discount_stage_strength.ContainsKey(key3))
								{
									fSActivity.discount_stage_strength[key3] = num9;
								}
								else
								{
									fSActivity.discount_stage_strength.Add(key3, num9);
								}
								num2++;
							}
						}
						if (dictionary3.Contains("master"))
						{
							num2 = 0;
							while (num2 < jsonData["data"]["activity"][i]["power_reduced"]["master"].Count)
							{
								key2 = UnityBuiltins.parseInt(jsonData["data"]["activity"][i]["power_reduced"]["master"][num2].ToString());
								key3 = TableStageSetting.list[key2 - 1].id;
								if (fSActivity.discount_master_strength.ContainsKey(key3))
								{
									fSActivity.discount_master_strength[key3] = num9;
								}
								else
								{
									fSActivity.discount_master_strength.Add(key3, num9);
								}
								num2++;
							}
						}
					}
					if (dictionary.Contains("loot_bonus") && jsonData["data"]["activity"][i]["loot_bonus"].GetJsonType() == LitJson.JsonType.Object)
					{
						int[] array2 = new int[3];
						IDictionary dictionary4 = jsonData["data"]["activity"][i]["loot_bonus"] as IDictionary;
						if (dictionary4.Contains("loot"))
						{
							array2[0] = UnityBuiltins.parseInt(jsonData["data"]["activity"][i]["loot_bonus"]["loot"].ToString());
						}
						if (dictionary4.Contains("money"))
						{
							array2[1] = UnityBuiltins.parseInt(jsonData["data"]["activity"][i]["loot_bonus"]["money"].ToString());
						}
						if (dictionary4.Contains("role_exp"))
						{
							array2[2] = UnityBuiltins.parseInt(jsonData["data"]["activity"][i]["loot_bonus"]["role_exp"].ToString());
						}
						jsonData2 = jsonData["data"]["activity"][i]["loot_bonus"]["stage"];
						num2 = 0;
						while (num2 < jsonData2.Count)
						{
							key2 = UnityBuiltins.parseInt(jsonData2[num2].ToString());
							key3 = TableStageSetting.list[key2 - 1].id;
							if (fSActivity.bonus_stage.ContainsKey(key3))
							{
								fSActivity.bonus_stage[key3] = array2;
							}
							else
							{
								fSActivity.bonus_stage.Add(key3, array2);
							}
							num2++;
						}
					}
					if (dictionary.Contains("iap_bonus"))
					{
						int key4 = 0;
						if ((dictionary["iap_bonus"] as IDictionary).Contains("first_time"))
						{
							if ((jsonData["data"]["activity"][i]["iap_bonus"]["first_time"] as IDictionary).Contains("diamond"))
							{
								jsonData2 = jsonData["data"]["activity"][i]["iap_bonus"]["first_time"]["diamond"];
								IEnumerator enumerator7 = UnityRuntimeServices.GetEnumerator(jsonData2);
								while (enumerator7.MoveNext())
								{
									keyValuePair = (KeyValuePair<string, LitJson.JsonData>)enumerator7.Current;
									key4 = UnityBuiltins.parseInt(keyValuePair.Key);
									UnityRuntimeServices.Update(enumerator7, keyValuePair);
									if (fSActivity.bonus_iap_gem_first.ContainsKey(key4))
									{
										fSActivity.bonus_iap_gem_first[key4] = UnityBuiltins.parseInt(jsonData2[keyValuePair.Key].ToString());
										UnityRuntimeServices.Update(enumerator7, keyValuePair);
									}
									else
									{
										fSActivity.bonus_iap_gem_first.Add(key4, UnityBuiltins.parseInt(jsonData2[keyValuePair.Key].ToString()));
										UnityRuntimeServices.Update(enumerator7, keyValuePair);
									}
								}
							}
							if ((jsonData["data"]["activity"][i]["iap_bonus"]["first_time"] as IDictionary).Contains("money"))
							{
								jsonData2 = jsonData["data"]["activity"][i]["iap_bonus"]["first_time"]["money"];
								IEnumerator enumerator8 = UnityRuntimeServices.GetEnumerator(jsonData2);
								while (enumerator8.MoveNext())
								{
									keyValuePair = (KeyValuePair<string, LitJson.JsonData>)enumerator8.Current;
									key4 = UnityBuiltins.parseInt(keyValuePair.Key);
									UnityRuntimeServices.Update(enumerator8, keyValuePair);
									if (fSActivity.bonus_iap_money_first.ContainsKey(key4))
									{
										fSActivity.bonus_iap_money_first[key4] = UnityBuiltins.parseInt(jsonData2[keyValuePair.Key].ToString());
										UnityRuntimeServices.Update(enumerator8, keyValuePair);
									}
									else
									{
										fSActivity.bonus_iap_money_first.Add(key4, UnityBuiltins.parseInt(jsonData2[keyValuePair.Key].ToString()));
										UnityRuntimeServices.Update(enumerator8, keyValuePair);
									}
								}
							}
						}
						if ((dictionary["iap_bonus"] as IDictionary).Contains("normal"))
						{
							if ((jsonData["data"]["activity"][i]["iap_bonus"]["normal"] as IDictionary).Contains("diamond"))
							{
								jsonData2 = jsonData["data"]["activity"][i]["iap_bonus"]["normal"]["diamond"];
								IEnumerator enumerator9 = UnityRuntimeServices.GetEnumerator(jsonData2);
								while (enumerator9.MoveNext())
								{
									keyValuePair = (KeyValuePair<string, LitJson.JsonData>)enumerator9.Current;
									key4 = UnityBuiltins.parseInt(keyValuePair.Key);
									UnityRuntimeServices.Update(enumerator9, keyValuePair);
									if (fSActivity.bonus_iap_gem_normal.ContainsKey(key4))
									{
										fSActivity.bonus_iap_gem_normal[key4] = UnityBuiltins.parseInt(jsonData2[keyValuePair.Key].ToString());
										UnityRuntimeServices.Update(enumerator9, keyValuePair);
									}
									else
									{
										fSActivity.bonus_iap_gem_normal.Add(key4, UnityBuiltins.parseInt(jsonData2[keyValuePair.Key].ToString()));
										UnityRuntimeServices.Update(enumerator9, keyValuePair);
									}
								}
							}
							if ((jsonData["data"]["activity"][i]["iap_bonus"]["normal"] as IDictionary).Contains("money"))
							{
								jsonData2 = jsonData["data"]["activity"][i]["iap_bonus"]["normal"]["money"];
								IEnumerator enumerator10 = UnityRuntimeServices.GetEnumerator(jsonData2);
								while (enumerator10.MoveNext())
								{
									keyValuePair = (KeyValuePair<string, LitJson.JsonData>)enumerator10.Current;
									key4 = UnityBuiltins.parseInt(keyValuePair.Key);
									UnityRuntimeServices.Update(enumerator10, keyValuePair);
									if (fSActivity.bonus_iap_money_normal.ContainsKey(key4))
									{
										fSActivity.bonus_iap_money_normal[key4] = UnityBuiltins.parseInt(jsonData2[keyValuePair.Key].ToString());
										UnityRuntimeServices.Update(enumerator10, keyValuePair);
									}
									else
									{
										fSActivity.bonus_iap_money_normal.Add(key4, UnityBuiltins.parseInt(jsonData2[keyValuePair.Key].ToString()));
										UnityRuntimeServices.Update(enumerator10, keyValuePair);
									}
								}
							}
						}
					}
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
