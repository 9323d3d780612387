/*
 * Single-button tutorial step: the click opens the mission panel, closes the overlay, shows the
 * next tutorial popup and destroys itself.
 */
using UnityEngine;

public class UITutorialSection6 : MonoBehaviour
{
	public UILabel labelBtn0;
	public UILabel labelPress;
	public GameObject goBtn;
	
	public void Awake()
	{
		labelPress.text = MyTips.GetTip(5035);
		
		labelBtn0.text = MyTips.GetTip(1003);
	}

	public void OnClickBtn0(GameObject go)
	{
		PopPanelMission.Active();
		UITutorial.self.Close();
		PopPanelTutorial.Active(0, 16);	
		Destroy(gameObject);
	}
}
