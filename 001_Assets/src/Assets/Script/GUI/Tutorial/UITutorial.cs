using System;
using UnityEngine;

// The guide over the lobby: it holds one section (UITutorialSection<n>), which leads the player through its
// panels and then closes it.
[Serializable]
public class UITutorial : MonoBehaviour
{
	[NonSerialized]
	public static UITutorial self;

	public virtual void Awake()
	{
		self = this;
	}

	public static void Show(int section)
	{
		if (self == null)
			GameAssetLoad.LoadUI("UITutorial", false);
		GameObject go = GameAssetLoad.LoadUI("UITutorialSection" + section, false);
		go.transform.parent = self.transform;
		go.transform.localScale = Vector3.one;
		self.gameObject.SetActive(true);
		UICameraMaskController.ChangeAllMask("Tutorial");
	}

	public virtual void Close()
	{
		gameObject.SetActive(false);
		if (BasePopPanel.GetLastActivePopPanel() == null)
			UICameraMaskController.ResetAllMask();
	}

	public virtual void OnDestroy()
	{
		if (self == this)
			self = null;
	}
}
