/*
 * Pairs a JSON payload with a received flag; rewardList, messageList and iapList are shared static
 * instances, and jsonMissionTroop holds raw JSON.
 */
using LitJson;

using System;

[Serializable]
public class ReceiveData
{
	[NonSerialized]
	public static JsonData jsonMissionTroop;
	[NonSerialized]
	public static ReceiveData rewardList = new ReceiveData();
	[NonSerialized]
	public static ReceiveData messageList = new ReceiveData();
	[NonSerialized]
	public static ReceiveData iapList = new ReceiveData();
	// 
	public JsonData json;
	public bool isReceived;
	public ReceiveData ()
	{
	}
}
