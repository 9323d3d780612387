/*
 * Tutorial step that preselects a stage by player level and offers the master-mode button; with
 * cached master stages it skips ahead.
 */
using UnityEngine;

public class UITutorialSection7 : MonoBehaviour
{
	public UILabel labelPress;
	
	public void Awake()
	{
		labelPress.text = MyTips.GetTip(5035);
	}
	
	public void Start()
	{
		// Max keeps the index at 0 when the level is 0 or 1.
		ComponentStageInfo.ForceSelect(TableStageSetting.list[Mathf.Max(0, MemberProfile.lv - 1)].id);
		
		UICameraMaskController.ChangeAllMask("Tutorial");
		
		if (CacheData.listChooseMasterStage.Count > 0)
		{
			UITutorial.self.Close();
			PopPanelTutorial.Active(0, 25);	
			Destroy(gameObject);
		}
	}
	
	public void OnClickBtn0(GameObject go)
	{
		PopPanelStage.self.OnClickMaster(null);
		UITutorial.self.Close();
		PopPanelTutorial.Active(0, 24);	
		Destroy(gameObject);
	}
}
