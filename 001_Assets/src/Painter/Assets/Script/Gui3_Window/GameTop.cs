/*
 * Runs a top bar with a title, a close button and a rank-switch button. AttachInit finds the named
 * children and routes button clicks to OnClickClose and OnClickRank. Awake needs labelTopTitle and
 * labelButtonRank already set, either serialized or attached. Close hands control to
 * NewManagerStage, and each rank click swaps the title and button texts.
 */
using UnityEngine;

[System.Serializable]
public class GameTop : MonoBehaviour
{
	public UILabel labelTopTitle, labelClose, labelButtonRank;
	public GameObject goButtonClose, goButtonRank;
	public string gridName = "GridTop";
	
	bool isFriend;
	UIGrid grid;

	public virtual void AttachInit()
	{
		// Passing true includes inactive children, so buttons hidden at attach time are still
		// found and wired.
		Transform [] ts = gameObject.GetComponentsInChildren<Transform>(true);
		for(int index = 0 ; index < ts.Length ; index++)
		{
			string goName = ts[index].name;
			
			if (goName == "Title_Ranking")
				labelTopTitle = ts[index].GetComponent(typeof(UILabel)) as UILabel;
			else if (goName == "label_next")
				labelClose = ts[index].GetComponent(typeof(UILabel)) as UILabel;
			else if (goName == "button_next")
			{
				goButtonClose = ts[index].gameObject;
				ColdNGUITool.AddUIButtonMessage(true, goButtonClose, gameObject, "OnClickClose");
			}
			else if (goName == "button_switch")
			{
				goButtonRank = ts[index].gameObject;
				ColdNGUITool.AddUIButtonMessage(true, goButtonRank, gameObject, "OnClickRank");
				// The label is searched under the switch button itself, so it is the button's own
				// caption.
				labelButtonRank = ts[index].GetComponentInChildren(typeof(UILabel)) as UILabel;
			}
		}
	}
	
	/// <summary> Awake this instance. </summary>
	public virtual void Awake ()
	{
		// GameObject.Find only returns an active object, so a missing grid makes this line throw
		// before the labels are set.
		grid = GameObject.Find(gridName).GetComponent(typeof(UIGrid)) as UIGrid;
		
		labelTopTitle.text = MyTips.GetTip(1005);
		labelButtonRank.text = MyTips.GetTip(1006);
	}
	
	/// <summary> Start this instance. </summary>
	public virtual void Start ()
	{
	}

	/// <summary> Update this instance. </summary>
	public virtual void Update ()
	{
	}
	
	public virtual void OnClickClose(GameObject go)
	{
		NewManagerStage.self.OnGameLeave(null);
	}
	
	public virtual void OnClickRank(GameObject go)
	{
		// isFriend starts false, so the first click shows tip 1006 as the title and 1005 on the
		// button. A second click restores the texts set in Awake.
		isFriend = !isFriend;
		
		labelTopTitle.text = isFriend ? MyTips.GetTip(1006) : MyTips.GetTip(1005);
		labelButtonRank.text = isFriend ? MyTips.GetTip(1005) : MyTips.GetTip(1006);
	}
	
	public virtual void Main() {}
}
