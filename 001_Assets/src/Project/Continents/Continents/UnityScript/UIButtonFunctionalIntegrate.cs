/*
 * The widgets under widgetRoot, or under the button's own object when widgetRoot is unset, are
 * gathered once on first use, along with their colours at that moment. Every colour, visibility
 * and lookup call reads this cached list, so widgets added later are not seen, and ReSetOrgColor
 * returns to the first-use colours.
 */
using System;
using UnityEngine;

// The team's NGUI button helper: turns the button's collider and widgets on and off, colours its widgets
// (keeping their own colours to go back to), and tells a target of its clicks.
[Serializable]
public class UIButtonFunctionalIntegrate : MonoBehaviour
{
	public GameObject widgetRoot;
	private UIWidget[] widgets;
	private Color[] orgColors;

	private UIWidget[] Widgets()
	{
		if (widgets == null)
		{
			widgets = (widgetRoot != null ? widgetRoot : gameObject).GetComponentsInChildren<UIWidget>(true);
			orgColors = new Color[widgets.Length];
			for (int i = 0; i < widgets.Length; i++)
				orgColors[i] = widgets[i].color;
		}
		return widgets;
	}

	public virtual void EnableCollider(bool enable)
	{
		Collider c = GetComponent<Collider>();
		if (c != null)
			c.enabled = enable;
	}

	public virtual bool GetColliderState()
	{
		Collider c = GetComponent<Collider>();
		// A button with no collider reports itself as enabled.
		return c == null || c.enabled;
	}

	public virtual void EnableButton(bool enable)
	{
		EnableCollider(enable);
		if (enable)
			ReSetOrgColor();
		else
			SetColor(Color.gray);
	}

	public virtual void SetColor(Color color)
	{
		UIWidget[] list = Widgets();
		for (int i = 0; i < list.Length; i++)
			list[i].color = color;
	}

	public virtual void ReSetOrgColor()
	{
		UIWidget[] list = Widgets();
		for (int i = 0; i < list.Length; i++)
			list[i].color = orgColors[i];
	}

	public virtual void SetVisible(bool visible)
	{
		UIWidget[] list = Widgets();
		for (int i = 0; i < list.Length; i++)
			list[i].enabled = visible;
		// Hiding the button also turns off its collider, so it takes no clicks. Showing it turns
		// the collider back on, even if EnableButton had disabled it.
		EnableCollider(visible);
	}

	public virtual UIWidget GetWidget(string widgetName)
	{
		UIWidget[] list = Widgets();
		for (int i = 0; i < list.Length; i++)
		{
			if (list[i].name == widgetName)
				return list[i];
		}
		return null;
	}

	// Plays (or stops) the tweens on the named widget.
	public virtual void EnableWidgetTween(string widgetName, bool enable)
	{
		UIWidget w = GetWidget(widgetName);
		if (w == null)
			return;
		UITweener[] tweens = w.GetComponents<UITweener>();
		for (int i = 0; i < tweens.Length; i++)
		{
			if (enable)
				tweens[i].Play(true);
			else
				tweens[i].enabled = false;
		}
	}

	public virtual void SetClickNotification(GameObject target, string functionName)
	{
		ColdNGUITool.AddUIButtonMessage(true, gameObject, target, functionName);
	}
}
