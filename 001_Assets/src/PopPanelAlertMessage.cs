/*
 * Runs pooled alert dialogs. A static Active* method gets a free panel from GetPanel, which reuses
 * a registered panel or loads and registers a new one, and a Set* method then fills the labels,
 * chooses the visible buttons, stores a SendMessage target and/or AlertCallback delegates, and
 * activates the object. When the object is disabled, OnDisable passes clickButton (0, 1, or -1
 * with no click) to the target and to every stored callback, then resets the per-showing state.
 * Purchase mode with isCloseWhenFinish false reports button 0 in place and leaves the panel open.
 * Confirm calls fall back to AlertViewPlugin's native alert when no panel can be had.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = System.Array;

/// <summary>
/// Receives the index of the button that ended the dialog: 0 for the first, 1 for the second, -1
/// when the panel was disabled without a click.
/// </summary>
public delegate void AlertCallback(int clickButton);

[Serializable]
public class PopPanelAlertMessage : BasePopPanel
{
	public UILabel labelContent;
	public UILabel labelBtnYes;
	public UILabel labelBtnNo;
	public UILabel labelBtnClose;
	public UILabel labelBtnPurchaseSub;
	public UILabel labelBtnPurchasePrice;
	public UILabel label_btn_price;
	public UILabel label_btn_sale_price;
	public UISprite spriteBtnPurchaseType;
	public GameObject goBtnYes;
	public GameObject goBtnNo;
	public GameObject goBtnClose;
	public GameObject goBtnPurchase;
	public GameObject go_sale;
	public GameObject go_discount_price;
	/// <summary>
	/// Each of these tweens is reset and replayed on every enable.
	/// </summary>
	public UITweener[] tween_visible;
	/// <summary>
	/// Cached by GetID; 0 means not yet computed. The value is also this panel's key in tableAlert.
	/// </summary>
	private int uID = 0;
	/// <summary>
	/// Reset to -1 after each OnDisable, so a later close without a click reports -1.
	/// </summary>
	private int clickButton = -1;
	/// <summary>
	/// When false, button 0 notifies listeners but keeps the panel open. Set from the purchase
	/// overloads and put back to true in OnDisable.
	/// </summary>
	private bool isCloseWhenFinish = true;
	/// <summary>
	/// Callbacks of the current showing only. The list is cleared on disable, so each callback
	/// fires for one showing.
	/// </summary>
	private global::System.Collections.Generic.List<AlertCallback> listCall = new global::System.Collections.Generic.List<AlertCallback>();
	/// <summary>
	/// False from OnDisable until the next OnEnable. GetPanel's scan treats a false panel as free
	/// to reuse.
	/// </summary>
	public bool isEnabled = true;
	/// <summary>
	/// Every panel GetPanel has loaded, keyed by its boxed GetID value. OnDestroy removes the
	/// entry.
	/// </summary>
	[NonSerialized]
	public static global::System.Collections.Hashtable tableAlert = new global::System.Collections.Hashtable();

	public override void Awake()
	{
		// Appending the cached ID gives each pooled instance a distinct object name.
		gameObject.name = gameObject.name + GetID();
		labelBtnClose.text = MyTips.GetTip(10001);
		base.Awake();
	}

	public override void OnEnable()
	{
		base.OnEnable();
		// The sale badge is hidden by default; only a discounted SetPurchase shows it.
		go_sale.SetActive(false);
		isEnabled = true;
		UITweener[] tweens = tween_visible;
		for (int i = 0; i < ((Array)tweens).Length; i++)
		{
			UITweener tween = tweens[i];
			tween.Reset();
			tween.Play(true);
		}
	}

	public override void OnDisable()
	{
		// The target is notified before the delegates, both with clickButton. DontRequireReceiver
		// means a missing method is not an error.
		if (closeNoticeTarget != null && closeNoticeFunctionName.Length > 0)
		{
			closeNoticeTarget.SendMessage(closeNoticeFunctionName, clickButton, SendMessageOptions.DontRequireReceiver);
		}
		for (int i = 0; i < listCall.Count; i++)
		{
			if (listCall[i] != null)
			{
				listCall[i](clickButton);
			}
		}
		// Resetting here lets the next showing start with no click, default closing and no
		// callbacks.
		clickButton = -1;
		isCloseWhenFinish = true;
		isEnabled = false;
		listCall.Clear();
	}

	public override void OnDestroy()
	{
		// Uses the cached ID so the table no longer hands out a destroyed panel.
		tableAlert.Remove(((object) uID));
		spriteBtnPurchaseType = null;
		base.OnDestroy();
	}

	public virtual int GetID()
	{
		if (uID == 0)
		{
			// The GameObject's hash code is computed once and kept.
			uID = gameObject.GetHashCode();
		}
		return uID;
	}

	/// <summary>
	/// Button 0. With isCloseWhenFinish it closes, and listeners hear 0 from OnDisable. Otherwise
	/// it notifies the same listeners at once and stays open. Because clickButton stays 0, they
	/// hear 0 again when the panel is later disabled.
	/// </summary>
	public virtual void OnClick1(GameObject go)
	{
		clickButton = 0;
		if (isCloseWhenFinish)
		{
			OnClose(null);
		}
		else
		{
			if (closeNoticeTarget != null && closeNoticeFunctionName.Length > 0)
			{
				closeNoticeTarget.SendMessage(closeNoticeFunctionName, clickButton, SendMessageOptions.DontRequireReceiver);
			}
			for (int i = 0; i < listCall.Count; i++)
			{
				if (listCall[i] != null)
				{
					listCall[i](clickButton);
				}
			}
		}
	}

	/// <summary>
	/// Button 1 always closes, so listeners get 1 from OnDisable.
	/// </summary>
	public virtual void OnClick2(GameObject go)
	{
		clickButton = 1;
		OnClose(null);
	}

	/// <summary>
	/// A null or empty assignText falls back to defaultText.
	/// </summary>
	public virtual void SetBtnSub(UILabel label, string defaultText, string assignText)
	{
		if (assignText != null && assignText.Length != 0)
		{
			label.text = assignText;
		}
		else
		{
			label.text = defaultText;
		}
	}

	/// <summary>
	/// Activation comes last. On an inactive panel it runs OnEnable, which restarts the tweens and
	/// marks the panel in use.
	/// </summary>
	public virtual void SetBase(string strSub, string strContent, GameObject goCall, string strCallFunction)
	{
		labelSub.text = strSub;
		labelContent.text = strContent;
		closeNoticeTarget = goCall;
		closeNoticeFunctionName = strCallFunction;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows only the single close button, with the caller's text. The callback is added after
	/// SetBase, and it fires when the panel is disabled.
	/// </summary>
	public virtual void SetConfirm(string strSub, string strContent, string strBtn, AlertCallback callback)
	{
		SetBase(strSub, strContent, null, string.Empty);
		listCall.Add(callback);
		labelBtnClose.text = strBtn;
		goBtnClose.SetActive(true);
		goBtnYes.SetActive(false);
		goBtnNo.SetActive(false);
		goBtnPurchase.SetActive(false);
	}

	public virtual void SetConfirm(string strSub, string strContent, GameObject goCall, string strCallFunction, string strBtn)
	{
		SetBase(strSub, strContent, goCall, strCallFunction);
		labelBtnClose.text = strBtn;
		goBtnClose.SetActive(true);
		goBtnYes.SetActive(false);
		goBtnNo.SetActive(false);
		goBtnPurchase.SetActive(false);
	}

	/// <summary>
	/// Delegates to the target-based overload with no target, then stores the callback.
	/// </summary>
	public virtual void SetYesNo(string strSub, string strContent, string[] strBtn, AlertCallback callback)
	{
		SetYesNo(strSub, strContent, null, string.Empty, strBtn);
		listCall.Add(callback);
	}

	/// <summary>
	/// Sets button texts by array length. An empty array uses both default tips. {"OK"} puts "OK"
	/// on yes and keeps the default on no. Two entries set both buttons. A null array or more than
	/// two entries leaves the labels as they already were.
	/// </summary>
	public virtual void SetYesNo(string strSub, string strContent, GameObject goCall, string strCallFunction, string[] strBtn)
	{
		SetBase(strSub, strContent, goCall, strCallFunction);
		if (strBtn != null)
		{
			int btnCount = ((Array)strBtn).Length;
			if (btnCount == 0)
			{
				labelBtnYes.text = MyTips.GetTip(10001);
				labelBtnNo.text = MyTips.GetTip(3025);
			}
			else if (btnCount == 1)
			{
				SetBtnSub(labelBtnYes, MyTips.GetTip(10001), strBtn[0]);
				labelBtnNo.text = MyTips.GetTip(3025);
			}
			else if (btnCount == 2)
			{
				SetBtnSub(labelBtnYes, MyTips.GetTip(10001), strBtn[0]);
				SetBtnSub(labelBtnNo, MyTips.GetTip(3025), strBtn[1]);
			}
		}
		goBtnYes.SetActive(true);
		goBtnNo.SetActive(true);
		goBtnClose.SetActive(false);
		goBtnPurchase.SetActive(false);
	}

	/// <summary>
	/// Removing before adding stops a reused panel from storing the same delegate twice. Currency 0
	/// picks one sprite and any other value the other. With no discount the single price label is
	/// used. With a discount, the original and sale prices go to their own tweened labels and the
	/// sale objects are shown. str_btn must not be null, because its length is read directly.
	/// </summary>
	public virtual void SetPurchase(string str_title, string str_content, string[] str_btn, string str_price, string str_discount_price, int currency, bool enough, AlertCallback callback)
	{
		listCall.Remove(callback);
		listCall.Add(callback);
		SetBase(str_title, str_content, null, string.Empty);
		spriteBtnPurchaseType.spriteName = ((currency != 0) ? "menu_033" : "menu_035");
		if (string.IsNullOrEmpty(str_discount_price))
		{
			labelBtnPurchasePrice.text = str_price;
			label_btn_price.text = string.Empty;
			label_btn_sale_price.text = string.Empty;
			go_sale.SetActive(false);
			go_discount_price.SetActive(false);
		}
		else
		{
			labelBtnPurchasePrice.text = string.Empty;
			FSTool.SetTextAndPlayTween(label_btn_price, str_price);
			FSTool.SetTextAndPlayTween(label_btn_sale_price, str_discount_price);
			go_sale.SetActive(true);
			go_discount_price.SetActive(true);
		}
		int btnCount = ((Array)str_btn).Length;
		if (btnCount == 0)
		{
			labelBtnPurchaseSub.text = MyTips.GetTip(3024);
			labelBtnNo.text = MyTips.GetTip(3025);
		}
		else if (btnCount == 1)
		{
			SetBtnSub(labelBtnPurchaseSub, MyTips.GetTip(3024), str_btn[0]);
			labelBtnNo.text = MyTips.GetTip(3025);
		}
		else if (btnCount == 2)
		{
			SetBtnSub(labelBtnPurchaseSub, MyTips.GetTip(3024), str_btn[0]);
			SetBtnSub(labelBtnNo, MyTips.GetTip(3025), str_btn[1]);
		}
		goBtnNo.SetActive(true);
		goBtnPurchase.SetActive(true);
		goBtnYes.SetActive(false);
		goBtnClose.SetActive(false);
		isCloseWhenFinish = enough;
	}

	/// <summary>
	/// Same button layout as the delegate overload, but it shows one price only and reports through
	/// the SendMessage target.
	/// </summary>
	public virtual void SetPurchase(string strSub, string strContent, GameObject goCall, string strCallFunction, string[] strBtn, string strBtnPrice, int currency, bool isEnough)
	{
		SetBase(strSub, strContent, goCall, strCallFunction);
		labelBtnPurchasePrice.text = strBtnPrice;
		spriteBtnPurchaseType.spriteName = ((currency != 0) ? "menu_033" : "menu_035");
		int btnCount = ((Array)strBtn).Length;
		if (btnCount == 0)
		{
			labelBtnPurchaseSub.text = MyTips.GetTip(3024);
			labelBtnNo.text = MyTips.GetTip(3025);
		}
		else if (btnCount == 1)
		{
			SetBtnSub(labelBtnPurchaseSub, MyTips.GetTip(3024), strBtn[0]);
			labelBtnNo.text = MyTips.GetTip(3025);
		}
		else if (btnCount == 2)
		{
			SetBtnSub(labelBtnPurchaseSub, MyTips.GetTip(3024), strBtn[0]);
			SetBtnSub(labelBtnNo, MyTips.GetTip(3025), strBtn[1]);
		}
		goBtnNo.SetActive(true);
		goBtnPurchase.SetActive(true);
		goBtnYes.SetActive(false);
		goBtnClose.SetActive(false);
		isCloseWhenFinish = isEnough;
	}

	/// <summary>
	/// Returns the panel, or null when none could be loaded. There is no native fallback here.
	/// </summary>
	public static PopPanelAlertMessage ActivePurchase(int id, string str_title, string str_content, string[] str_btn, string str_price, string str_sale_price, int currency, bool enough, AlertCallback callback)
	{
		PopPanelAlertMessage panel = GetPanel(id);
		if (panel)
		{
			panel.SetPurchase(str_title, str_content, str_btn, str_price, str_sale_price, currency, enough, callback);
		}
		return panel;
	}

	public static PopPanelAlertMessage ActivePurchase(int id, string strSub, string strContent, GameObject goCall, string strCallFunction, string[] strBtn, string strBtnPrice, int currency, bool isEnough)
	{
		PopPanelAlertMessage panel = GetPanel(id);
		if (panel)
		{
			panel.SetPurchase(strSub, strContent, goCall, strCallFunction, strBtn, strBtnPrice, currency, isEnough);
		}
		return panel;
	}

	/// <summary>
	/// If no panel is available, a one-button native alert is shown with no callback, so goCall is
	/// not notified.
	/// </summary>
	public static void ActiveConfirm(int id, string strSub, string strContent, GameObject goCall, string strCallFunction, string strBtn)
	{
		PopPanelAlertMessage panel = GetPanel(id);
		if (!panel)
		{
			string[] btnTexts = new string[1] { strBtn };
			AlertViewPlugin.showAlertView(strSub, strContent, btnTexts, null);
			return;
		}
		panel.SetConfirm(strSub, strContent, goCall, strCallFunction, strBtn);
	}

	/// <summary>
	/// With id 0, GetPanel looks for any free panel unless one is registered under key 0. The
	/// native fallback forwards the callback through AdaptCallback.
	/// </summary>
	public static void ActiveConfirm(string strSub, string strContent, string strBtn, AlertCallback callback)
	{
		PopPanelAlertMessage panel = GetPanel(0);
		if (!panel)
		{
			string[] btnTexts = new string[1] { strBtn };
			AlertViewPlugin.showAlertView(strSub, strContent, btnTexts, AdaptCallback(callback));
		}
		else
		{
			panel.SetConfirm(strSub, strContent, strBtn, callback);
		}
	}

	public static void ActiveConfirm(string strSub, string strContent, string strBtn)
	{
		PopPanelAlertMessage panel = GetPanel(0);
		if (!panel)
		{
			string[] btnTexts = new string[1] { strBtn };
			AlertViewPlugin.showAlertView(strSub, strContent, btnTexts, null);
		}
		else
		{
			panel.SetConfirm(strSub, strContent, null, string.Empty, strBtn);
		}
	}

	/// <summary>
	/// Yes/No has no native fallback; nothing is shown when GetPanel returns null.
	/// </summary>
	public static void ActiveYesNo(int id, string strSub, string strContent, string[] strBtn, AlertCallback callback)
	{
		PopPanelAlertMessage panel = GetPanel(id);
		if ((bool) panel)
		{
			panel.SetYesNo(strSub, strContent, strBtn, callback);
		}
	}

	public static void ActiveYesNo(int id, string strSub, string strContent, GameObject goCall, string strCallFunction, string[] strBtn)
	{
		PopPanelAlertMessage panel = GetPanel(id);
		if ((bool) panel)
		{
			panel.SetYesNo(strSub, strContent, goCall, strCallFunction, strBtn);
		}
	}

	/// <summary>
	/// Converts AlertCallback to the plugin's delegate type; null stays null, so the plugin gets no
	/// callback.
	/// </summary>
	private static AlertViewPlugin.EventType_Int AdaptCallback(AlertCallback callback)
	{
		if (callback == null)
		{
			return null;
		}
		return button => callback(button);
	}

	/// <summary>
	/// A panel registered under id is returned only if its object is inactive. Otherwise the table
	/// is scanned for a panel whose isEnabled is false, skipping and logging destroyed entries. If
	/// there is none, a new prefab is loaded and registered. Null is returned only when loading
	/// fails.
	/// </summary>
	private static PopPanelAlertMessage GetPanel(int id)
	{
		PopPanelAlertMessage popPanelAlertMessage = tableAlert[((object) id)] as PopPanelAlertMessage;
		if (popPanelAlertMessage == null || popPanelAlertMessage.gameObject.activeSelf)
		{
			global::System.Collections.IEnumerator entries = UnityRuntimeServices.GetEnumerator(tableAlert);
			global::System.Collections.DictionaryEntry de;
			while (entries.MoveNext())
			{
				de = ((global::System.Collections.DictionaryEntry) entries.Current);
				popPanelAlertMessage = (de.Value as PopPanelAlertMessage);
				UnityRuntimeServices.Update(entries, de);
				if (!popPanelAlertMessage)
				{
					Debug.LogWarning("*PopPanelAlertMessage GetPanel warning - panel [ " + de.Key + " ] is null ");
					UnityRuntimeServices.Update(entries, de);
				}
				else
				{
					if (!popPanelAlertMessage.isEnabled)
					{
						return popPanelAlertMessage;
					}
				}
			}
			// The new panel is registered under its own hash ID, not the requested id.
			GameObject panelObject = GameAssetLoad.LoadUI("PopPanelAlertMessage", false);
			if ((bool) panelObject)
			{
				popPanelAlertMessage = ((PopPanelAlertMessage) panelObject.GetComponent(typeof(PopPanelAlertMessage)));
				tableAlert.Add(((object) popPanelAlertMessage.GetID()), popPanelAlertMessage);
			}
			else
			{
				return null;
			}
		}
		return popPanelAlertMessage;
	}
}
