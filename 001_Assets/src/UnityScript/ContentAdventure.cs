/*
 * Runs the adventure screen's stage panel. EditorSet walks named child transforms to bind labels,
 * sprites and button messages. At runtime, Awake fills fixed tip texts, Start scrolls the drag
 * camera toward the active stage, and Update rebuilds friend icons per stage whenever the static
 * flag is set. OnSwitch cycles between stage details and two leaderboard views, and UpdateStage
 * fills cost, suggestions and loot for one stage id and gates the start button. Awake writes
 * through labelSubMat, labelSubSuggest and labelDetail, so EditorSet or the inspector must have
 * set them first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;


[Serializable]
[AddComponentMenu("Fantashooting/UI/Content/Adventure")]
public class ContentAdventure : MonoBehaviour
{
	public UILabel labelSubStage;

	public UILabel labelStrength;

	public UILabel labelSubSuggest;

	public UILabel labelCharacterLvSuggest;

	public UILabel labelWeaponSuggest;

	public UILabel labelSubMat;

	/// <summary>
	/// Paired index by index with spriteMat: EditorSet fills both from the children of MaterialInfo
	/// in order, and UpdateStage shows one pair per loot id and hides the rest.
	/// </summary>
	public UILabel[] labelMat = new UILabel[6];

	public UILabel labelDetail;

	public UILabel labelRank;

	public UILabel labelMore;

	public UISprite[] spriteMat = new UISprite[6];

	public UITop uiTop;

	public Transform transSelect;

	public Transform transNewStage;

	public Transform transLoading;

	public GameObject goStageInfo;

	public GameObject goTop;

	public UIDraggableCamera draggableCamera;

	[HideInInspector]
	public UIButtonFunctionalIntegrate buttonStart;

	[HideInInspector]
	public int costStg;

	/// <summary>
	/// Maps a stage id (a friend's lastStage) to the ComponentStageFriends group created for it, so
	/// each stage gets one group that is reused across refreshes.
	/// </summary>
	private Hashtable listComFriend = new Hashtable();

	/// <summary>
	/// Setting this to true asks the next Update to rebuild the friend icons; Awake sets it and
	/// UpdateFriendStage clears it after one pass.
	/// </summary>
	[NonSerialized]
	public static bool updateFriendStage = true;

	/// <summary>
	/// Panel shown by OnSwitch: 0 is stage info, 1 is the global ranking and 2 is the friend
	/// ranking.
	/// </summary>
	private int page;

	/// <summary>
	/// Set by Awake to the latest instance.
	/// </summary>
	[NonSerialized]
	public static ContentAdventure self;

	public ContentAdventure() {}

	/// <summary>
	/// Matches children by exact name and caches references, adding UITop if it is missing and
	/// wiring OnSwitch/OnMore messages plus a click sound; children whose names match nothing are
	/// ignored.
	/// </summary>
	public virtual void EditorSet()
	{
		foreach( object child in  transform) {
			Transform element = ((Transform)child);
			string childName = element.name;
			if( childName == "Leaderboard") {
				goTop = element.gameObject;
				uiTop = (UITop)element.GetComponent(typeof(UITop));
				if( uiTop == null) {
					uiTop = (UITop)element.gameObject.AddComponent(typeof(UITop));
				}
				uiTop.EditorSet();
				foreach( object child1 in  element) {
					Transform element1 = ((Transform)child1);
					string childName1 = element1.name;
					if( childName1 == "SwitchButton") {
						ColdNGUITool.AddUIButtonMessage(true, element1.gameObject, this.gameObject, "OnSwitch");
						ColdNGUITool.AddNGUIButtonSound(element1.gameObject, "click", UIButtonSound.Trigger.OnPress);
						foreach( object child2 in  element1) {
							Transform element2 = ((Transform)child2);
							string childName2 = element2.name;
							if( childName2 == "Ranking") {
								labelRank = (UILabel)element2.GetComponent(typeof(UILabel));
							}
							else if( childName2 == "MoreRankingButton") {
								ColdNGUITool.AddUIButtonMessage(true, element2.gameObject, this.gameObject, "OnMore");
								foreach( object child3 in  element2) {
									Transform element3 = ((Transform)child3);
									string childName3 = element3.name;
									if( childName3 == "more") {
										labelMore = (UILabel)element3.GetComponent(typeof(UILabel));
									}
								}
							}
						}
					}
				}
			}
			else if( childName == "Spritecheck") {
				transSelect = element;
			}
			else if( childName == "StageInfo") {
				goStageInfo = element.gameObject;
				foreach( object child4 in  element) {
					Transform element4 = ((Transform)child4);
					string childName4 = element4.name;
					if( childName4 == "EnergyCost") {
						foreach( object child5 in  element4) {
							Transform element5 = ((Transform)child5);
							string childName5 = element5.name;
							if( childName5 == "labelhp") {
								labelStrength = (UILabel)element5.GetComponent(typeof(UILabel));
							}
						}
					}
					else if( childName4 == "MaterialInfo") {
						// i counts every child of MaterialInfo, so the i-th child supplies slot i
						// of spriteMat and labelMat and is renamed with a two-digit index, e.g.
						// the third child becomes Mat03.
						int i = 0;
						foreach( object child6 in  element4) {
							Transform element6 = ((Transform)child6);
							foreach( object child7 in  element6) {
								Transform element7 = ((Transform)child7);
								string childName7 = element7.name;
								if( childName7 == "0 Icon") {
									spriteMat[i] = (UISprite)element7.GetComponent(typeof(UISprite));
								}
								else if( childName7 == "1 Name") {
									labelMat[i] = (UILabel)element7.GetComponent(typeof(UILabel));
								}
							}
							element6.name = RuntimeServices.op_Addition("Mat", (i + 1).ToString("00"));
							i++;
						}
						// Asks the table to lay out its rows again after the renaming.
						UITable uiTable = (UITable)element4.GetComponent(typeof(UITable));
						uiTable.repositionNow = true;
					}
					else if( childName4 == "MaterialTitle") {
						labelSubMat = (UILabel)element4.GetComponent(typeof(UILabel));
					}
					else if( childName4 == "StageName") {
						labelSubStage = (UILabel)element4.GetComponent(typeof(UILabel));
						this.labelSubStage.maxLineCount = 1;
					}
					else if( childName4 == "SugInfo") {
						foreach( object child8 in  element4) {
							Transform element8 = ((Transform)child8);
							string childName8 = element8.name;
							if( childName8 == "SugLv") {
								foreach( object child9 in  element8) {
									Transform element9 = ((Transform)child9);
									string childName9 = element9.name;
									if( childName9 == "Lv") {
										labelCharacterLvSuggest = (UILabel)element9.GetComponent(typeof(UILabel));
									}
								}
							}
							else if( childName8 == "SugWpn") {
								foreach( object child10 in  element8) {
									Transform element10 = ((Transform)child10);
									string childName10 = element10.name;
									if( childName10 == "1 Rare") {
										labelWeaponSuggest = (UILabel)element10.GetComponent(typeof(UILabel));
									}
								}
							}
						}
					}
					else if( childName4 == "SugTitle") {
						labelSubSuggest = (UILabel)element4.GetComponent(typeof(UILabel));
					}
					else if( childName4 == "SwitchButton") {
						ColdNGUITool.AddUIButtonMessage(true, element4.gameObject, this.gameObject, "OnSwitch");
						ColdNGUITool.AddNGUIButtonSound(element4.gameObject, "click", UIButtonSound.Trigger.OnPress);
						foreach( object child11 in  element4) {
							Transform element11 = ((Transform)child11);
							string childName11 = element11.name;
							if( childName11 == "StageInfo") {
								labelDetail = (UILabel)element11.GetComponent(typeof(UILabel));
							}
						}
					}
				}
			}
			else if( childName == "Unlocklight") {
				transNewStage = element;
			}
		}
	}

	public virtual void Awake()
	{
		self = this;
		labelSubMat.text = MyTips.GetTip(7024);
		labelSubSuggest.text = MyTips.GetTip(1008);
		labelDetail.text = MyTips.GetTip(1005);
		updateFriendStage = true;
	}

	/// <summary>
	/// Each time the screen is enabled, the member component is shown and the mission flag is
	/// cleared.
	/// </summary>
	public virtual void OnEnable()
	{
		ComponentSimpleMember.Show(true);
		CacheData.isMission = false;
	}

	/// <summary>
	/// Drops the sprite references when the component is destroyed.
	/// </summary>
	public virtual void OnDestroy()
	{
		for( int i = 0; i < spriteMat.Length; i++) spriteMat[i] = null;
	}

	public virtual void Start()
	{
		// The unlock highlight is shown only while CacheData.isAdvanceStage is set.
		this.transNewStage.gameObject.SetActive(CacheData.isAdvanceStage);
		// For active stages past 101006, the camera moves by the vertical gap between the current
		// stage marker and stage 101001; scaling by (0,1,0) zeroes x and z. E.g. current y 5 and
		// first y 1 give an offset of (0,4,0).
		if( ComponentStageInfo.activeID > 101006) {
			ComponentStageInfo current = ComponentStageInfo.GetCurrent();
			ComponentStageInfo first = ComponentStageInfo.Get(101001);
			Vector3 posCurrent = current.transform.position;
			Vector3 posFirst = first.transform.position;
			Vector3 offset = Vector3.Scale(posCurrent - posFirst, new Vector3(0, 1, 0));
			// The camera is looked up by name only when none was assigned.
			if( this.draggableCamera == null) draggableCamera = (UIDraggableCamera)UICameraMaskController.GetCamera("DragCamera").GetComponent(typeof(UIDraggableCamera));
			this.draggableCamera.transform.position = draggableCamera.transform.position + offset;
		}
	}

	public virtual void Update()
	{
		UpdateFriendStage();
	}

	public virtual void UpdateFriendStage()
	{
		// There are three passes: clear every existing group, add each friend to the group for its
		// last stage, then let each group choose what to show.
		if( updateFriendStage) {
			DictionaryEntry entry;
			entry = default(DictionaryEntry);
			ComponentStageFriends friends = null;
			// The loop's work sits in its increment clause: each entry's value is cast to
			// ComponentStageFriends and cleared, so groups are emptied and reused rather than
			// destroyed.
			for( IEnumerator iterator = UnityRuntimeServices.GetEnumerator(listComFriend); iterator.MoveNext(); friends = entry.Value as ComponentStageFriends, UnityRuntimeServices.Update(iterator, entry), friends.Clear()) entry = (DictionaryEntry)iterator.Current;
			FriendInfo friend = default(FriendInfo);
			GameObject go = null;
			Transform trans = null;
			ComponentStageInfo stageInfo = null;
			for( IEnumerator iterator2 = UnityRuntimeServices.GetEnumerator(FriendInfo.list); iterator2.MoveNext(); ) {
				entry = (DictionaryEntry)iterator2.Current;
				friend = entry.Value as FriendInfo;
				UnityRuntimeServices.Update(iterator2, entry);
				// The first friend found at a stage loads the prefab, parents it under that
				// stage's parentFriendIcon with unit scale and zero local position, and registers
				// it under the stage id; later friends at that stage reuse it.
				friends = listComFriend[friend.lastStage] as ComponentStageFriends;
				if( friends == null) {
					go = GameAssetLoad.LoadUI("ComponentStageFriends", false);
					trans = go.transform;
					stageInfo = ComponentStageInfo.table[friend.lastStage] as ComponentStageInfo;
					trans.parent = stageInfo.parentFriendIcon;
					trans.localScale = Vector3.one;
					trans.localPosition = Vector3.zero;
					friends = (ComponentStageFriends)go.GetComponent(typeof(ComponentStageFriends));
					listComFriend[friend.lastStage] = friends;
				}
				friends.Add(friend.characterID, friend.name);
			}
			// Same pattern as the clearing loop, but it calls SelectShow on each group once all
			// friends have been added.
			for( IEnumerator iterator3 = UnityRuntimeServices.GetEnumerator(listComFriend); iterator3.MoveNext(); friends = entry.Value as ComponentStageFriends, UnityRuntimeServices.Update(iterator3, entry), friends.SelectShow()) entry = (DictionaryEntry)iterator3.Current;
			// Cleared so the rebuild runs only once until something sets the flag again.
			updateFriendStage = false;
		}
	}

	public virtual void OnMore(GameObject go)
	{
	}

	public virtual void OnSwitch(GameObject go)
	{
		// Advances the page with wraparound: 0 to 1, 1 to 2, 2 back to 0.
		if( (page += 1) > 2) page = 0;
		int current = page;
		if( current == 0) {
			goTop.SetActive(false);
			goStageInfo.SetActive(true);
			labelDetail.text = MyTips.GetTip(1005);
		}
		else if( current == 1) {
			goTop.SetActive(true);
			goStageInfo.SetActive(false);
			uiTop.isFriend = false;
			uiTop.ShowRank(ComponentStageInfo.activeID);
			labelRank.text = MyTips.GetTip(1006);
		}
		else if( current == 2) {
			// Page 2 keeps goTop active from page 1 and only switches the ranking to friends.
			uiTop.isFriend = true;
			uiTop.ShowRank(ComponentStageInfo.activeID);
			labelRank.text = MyTips.GetTip(1010);
		}
	}

	/// <summary>
	/// Fills the panel for stage id from the settings and description tables; costStg keeps the
	/// strength cost for other code to read.
	/// </summary>
	public virtual void UpdateStage(int id)
	{
		TableStageSetting tableStageSetting = TableStageSetting.GetData(id);
		TableStageDescription tableStageDescription = TableStageDescription.GetData(id);
		costStg = tableStageSetting.strength;
		labelSubStage.text = tableStageDescription.strSub;
		labelStrength.text = costStg.ToString();
		// Shows "Lv " followed by the description's suggested level string.
		labelCharacterLvSuggest.text = RuntimeServices.op_Addition("Lv ", tableStageDescription.strSuggestLv);
		labelWeaponSuggest.text = tableStageDescription.strSuggestWeapon;
		// i carries on into the second loop, so the slots after the last loot id are hidden; e.g.
		// two loot ids show slots 0 and 1 and hide slots 2 to 5.
		int i = 0;
		for( ; i < tableStageDescription.lootID.Length; i++) {
			labelMat[i].text = TableMaterialTranslate.GetData(tableStageDescription.lootID[i]);
			// The sprite name uses the loot id divided by ten in integer division, so loot id 1234
			// gives "Loot_123".
			spriteMat[i].spriteName = RuntimeServices.op_Addition("Loot_", tableStageDescription.lootID[i] / 10);
			labelMat[i].enabled = true;
			spriteMat[i].enabled = true;
		}
		for( ; i < labelMat.Length; i++) {
			labelMat[i].enabled = false;
			spriteMat[i].enabled = false;
		}
		// Stages past the player's last reached stage get a grey start button with no collider and
		// the Play tween off; otherwise the button is restored to white and enabled.
		if( MemberProfile.GetLastStage() < id) {
			this.buttonStart.SetColor(Color.gray);
			this.buttonStart.EnableCollider(false);
			this.buttonStart.EnableWidgetTween("Play", false);
		}
		else {
			this.buttonStart.SetColor(Color.white);
			this.buttonStart.EnableCollider(true);
			this.buttonStart.EnableWidgetTween("Play", true);
		}
		// Also refreshes the leaderboard for this stage.
		this.uiTop.ShowRank(id);
	}
}
