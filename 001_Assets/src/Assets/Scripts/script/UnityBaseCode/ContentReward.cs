/*
 * Holds the reward panel's labels and entries. Its only behaviour is closing: OnCloseClick hides
 * the panel and, if closeReceiver is set, sends it functionName with no argument.
 */
using System;
using UnityEngine;

[Serializable]public class ContentReward : MonoBehaviour
{
	public UILabel labelTitle;
	public UILabel labelNote;
	public UILabel labelReward;
	public Transform tranToday;
	public ComReward[]	com;
	[HideInInspector]public GameObject closeReceiver = null;
	[HideInInspector]public	string functionName;
	virtual public void Start(){}
	virtual public void OnCloseClick( GameObject go ){
		gameObject.SetActive(false);
		if( closeReceiver != null)
			closeReceiver.SendMessage(functionName, null, SendMessageOptions.DontRequireReceiver);
	}
	virtual public void Main(){}
}
