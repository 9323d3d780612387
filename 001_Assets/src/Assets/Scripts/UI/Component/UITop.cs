/*
 * Shows a stage's ranking from a cache when one is held, and otherwise clears the rows and asks
 * the server, but only when online. The reply is parsed into RankData and cached along with the
 * player's own entry. It is drawn only if the panel is still active and still on that stage. Show
 * builds up a pool of rows as needed, reuses them on later calls and hides any spare ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

// A stage's ranking: the top players or the friends (isFriend), asked of the server once per stage and kept in
// RankStore, shown as ComponentRankInfo rows in a draggable panel, the player's own row (RankData.tableLocal) apart.
[Serializable]
public class UITop : MonoBehaviour
{
	public bool isFriend;
	public UIDraggablePanel draggablePanel;
	public UIGrid uiGrid;
	public ComponentRankInfo comPlayer;

	private List<ComponentRankInfo> listRow = new List<ComponentRankInfo>();
	/// <summary>
	/// The stage last asked for. A reply for another stage is still cached, but it is not drawn.
	/// </summary>
	private int stageID;

	// Finds its parts among its children.
	public virtual void EditorSet()
	{
		if (draggablePanel == null)
			draggablePanel = GetComponentInChildren<UIDraggablePanel>();
		if (uiGrid == null)
			uiGrid = GetComponentInChildren<UIGrid>();
		if (comPlayer == null)
			comPlayer = GetComponentInChildren<ComponentRankInfo>();
		// Marks the separate row as the player's own, so it is told apart from the list rows.
		if (comPlayer != null)
			comPlayer.isPlayer = true;
	}

	public virtual void ShowRank(int id)
	{
		stageID = id;
		// Any non-null cached list is drawn at once, with no new request.
		List<RankData> list = RankStore.GetTable(id, isFriend);
		if (list != null)
		{
			Show(list);
			return;
		}
		// Hides the old rows while the reply is awaited, so the previous stage's ranking does not
		// stay on screen. When offline, the panel simply stays empty.
		Clear();
		if (!MyGameSetting.isOnline)
			return;
		Hashtable data = new Hashtable();
		data.Add("stage_f_id", id);
		data.Add("friend", isFriend ? 1 : 0);
		Hashtable request = new Hashtable();
		request.Add("token", MemberProfile.token);
		request.Add("data", data);
		// The callback captures id, so the reply is filed under the stage it was asked for even if
		// ShowRank has since moved to another one.
		ServerCommunicate.CreateCommunicate("StageRank", "StageRank", request, new ServerCommunicate.OnReceive(delegate(string text) { OnReceiveRank(id, text); }));
	}

	// data: the rows as columns (m_id, nick_name, role_f_id, score, rank, master_level, vip, and for the profile
	// card role_level, stage, boss_kill, total_kill, last_login), and the player's own score and rank (my_score, my_rank).
	public virtual void OnReceiveRank(int id, string text)
	{
		JsonData json = JsonMapper.ToObject<JsonData>(text);
		if (json["result"].ToString() != "1")
			return;
		JsonData data = json["data"];
		List<RankData> list = new List<RankData>();
		// The columns run in parallel: row i takes the i-th entry of each column, and the length
		// of m_id sets how many rows there are.
		for (int i = 0; i < data["m_id"].Count; i++)
		{
			RankData rd = new RankData();
			rd.sID = int.Parse(data["m_id"][i].ToString());
			rd.name = data["nick_name"][i].ToString();
			rd.characterID = int.Parse(data["role_f_id"][i].ToString());
			rd.score = int.Parse(data["score"][i].ToString());
			rd.rank = int.Parse(data["rank"][i].ToString());
			rd.memberLv = int.Parse(data["master_level"][i].ToString());
			rd.vip.TransformData(data["vip"][i].ToString());
			rd.currentRole = rd.characterID;
			rd.currentRoleLv = int.Parse(data["role_level"][i].ToString());
			rd.lastStage = MemberProfile.GetNextStage(int.Parse(data["stage"][i].ToString()), false);
			rd.bossKill = int.Parse(data["boss_kill"][i].ToString());
			rd.totalKill = int.Parse(data["total_kill"][i].ToString());
			rd.lastLogin = data["last_login"][i].ToString();
			list.Add(rd);
		}
		RankData own = new RankData();
		own.name = MemberProfile.name;
		own.characterID = MemberProfile.useCharacter;
		own.memberLv = MemberProfile.lv;
		own.score = int.Parse(data["my_score"].ToString());
		own.rank = int.Parse(data["my_rank"].ToString());
		own.vip = VIP.GetLocal();
		// Kept per stage; Show reads it back by stageID to fill the player's own row.
		RankData.tableLocal[id] = own;
		RankStore.SetTable(id, isFriend, list);
		// When the panel is hidden or has moved to another stage, nothing is drawn now; the cache
		// serves the next ShowRank instead.
		if (gameObject.activeInHierarchy && id == stageID)
			Show(list);
	}

	public virtual void Clear()
	{
		for (int i = 0; i < listRow.Count; i++)
			listRow[i].gameObject.SetActive(false);
		if (comPlayer != null)
			comPlayer.Clear();
	}

	public virtual void Show(List<RankData> list)
	{
		ComponentRankInfo.Release();
		for (int i = 0; i < list.Count; i++)
		{
			// New rows are loaded only when the list outgrows the pool. For example, with 3 pooled
			// rows and 5 ranks, two rows are added; a later 2-rank list then hides rows 2 to 4.
			if (i >= listRow.Count)
			{
				GameObject go = GameAssetLoad.LoadUI("ComponentRankInfo", false);
				Transform t = go.transform;
				t.parent = uiGrid.transform;
				t.localScale = Vector3.one;
				listRow.Add(go.GetComponent<ComponentRankInfo>());
			}
			listRow[i].Set(list[i], draggablePanel);
		}
		for (int i = list.Count; i < listRow.Count; i++)
			listRow[i].gameObject.SetActive(false);
		uiGrid.repositionNow = true;
		RankData own = RankData.tableLocal[stageID] as RankData;
		if (comPlayer != null)
		{
			// With no own entry for this stage, the player's row is cleared instead.
			if (own != null)
				comPlayer.Set(own, draggablePanel);
			else
				comPlayer.Clear();
		}
	}
}
