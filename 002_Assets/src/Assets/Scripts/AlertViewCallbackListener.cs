/*
 * Passes an alert button click to the assigned callback, then destroys its GameObject, which
 * survives scene loads until then.
 */
using UnityEngine;

public class AlertViewCallbackListener : MonoBehaviour
{
    public delegate void OnClickEventCallback(int alertViewId, int buttonId);
    private OnClickEventCallback m_OnClickEventCallback;

	private void Start()
	{
		DontDestroyOnLoad(this);
	}

	private void onClick(string buttonId)
	{
		// The alert id is the second "#"-separated part of the GameObject name, so "Alert#3" gives
		// 3.
		m_OnClickEventCallback(
			int.Parse(name.Split("#".ToCharArray())[1]),
			int.Parse(buttonId)
		);
		Destroy(gameObject);
	}

	public OnClickEventCallback onClickEventCallback
	{
		set { m_OnClickEventCallback = value; }
	}
}
