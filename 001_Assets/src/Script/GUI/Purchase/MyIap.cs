/*
 * Static wrapper around the in-app purchase plugin. Init subscribes to its completed, cancelled
 * and failed events once, and PurchaseProduct turns an index into a product id and starts the
 * purchase. A completed receipt is sent to the server for checking. The server reply then calls
 * the caller-set fun_IapSuccess, or goes through onFailedTransaction to fun_IapFail.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;

public class MyIap : MonoBehaviour {
	public delegate void IapSuccessHandler(string result);

	static bool bInit = false;
	
	public static IapSuccessHandler fun_IapSuccess;
	public static AppEvent.EventVoidHandler fun_IapCancel;
	public static AppEvent.EventVoidHandler fun_IapFail;
	
	public static void Init () 
	{
		if (bInit || !MyGameSetting.bIap) return;
		
		// Removing before adding leaves one subscription per handler.
		InAppPurchasePlugin.onCompletedTransaction -= onCompletedTransaction;
		InAppPurchasePlugin.onCompletedTransaction += onCompletedTransaction;
		InAppPurchasePlugin.onCancelledTransaction -= onCancelledTransaction;
		InAppPurchasePlugin.onCancelledTransaction += onCancelledTransaction;
		InAppPurchasePlugin.onFailedTransaction -= onFailedTransaction;
		InAppPurchasePlugin.onFailedTransaction += onFailedTransaction;
		
		bInit = true;
	}
	
	public static void CheckProduct()
	{
	
	}
	
	public static bool IsCanUseIAP()
	{
		// Purchases stay unavailable until Init has run, and Init does nothing when
		// MyGameSetting.bIap is off.
		if (!bInit)
			return false;
		
		return InAppPurchasePlugin.canMakePayments();
	}
	
	public static void PurchaseProduct(int correspond)
	{
		if (!IsCanUseIAP()) return;
		
		string id = Convert.ToString(MyGameSetting.iap[correspond]);
		InAppPurchasePlugin.purchaseProduct(id);
	
	}
	
	
	public static void onCompletedTransaction(string ID, int Quantity, string receipt)
	{
		Debug.Log("*onCompletedTransaction - ID = " + ID + ", Quantity = " + Quantity);
		
		if (receipt.Length <= 0) 
			return;

		Hashtable param = new Hashtable();
		Hashtable data = new Hashtable();
		param.Add("token", MemberProfile.token);

		// The receipt must hold exactly one '$' separating the signed data from the signature; any
		// other shape is only logged, and no callback fires.
		string[] parts = receipt.Split('$');
		if (parts.Length == 2)
		{
			data.Add("signed_data", parts[0]);
			data.Add("signature", parts[1]);
			param.Add("data", data);

			ServerCommunicate.CreateCommunicate(
				"BuyIap",
				ServerCommunicate.URL.IapBuyAndroid,
				param,
				new ServerCommunicate.OnReceive[] { OnReceiveIapBuy }
			);
		}
		else
		{
			Debug.Log("*MyIap onCompletedTransaction warning - receipt format is wrong : " + receipt);
		}
	}
	
	public static void OnReceiveIapBuy(string msg)
	{
		// An empty reply counts as a failure with ID "0".
		if (msg == null || msg.Length == 0)
		{
			onFailedTransaction("0", "*MyIap OnReceiveIapBuy Warning - msg is Empty");
			return;
		}

		JsonData data = JsonMapper.ToObject<JsonData>(msg);
		
		// Only a result of "1" is success; any other value passes the server's code to the failure
		// path.
		if (data["result"].ToString() == "1")
		{
			if (fun_IapSuccess != null)
				fun_IapSuccess("1");
		}
		else
		{
			onFailedTransaction(data["code"].ToString(), "*MyIap OnReceiveIapBuy Warning - iap purchase fail");
		}
	}

	public static void onCancelledTransaction(string ID)
	{
		Debug.Log("Iap cancel - ID : " + ID);
		if (fun_IapCancel != null) fun_IapCancel();
	}
	
	public static void onFailedTransaction(string ID, string ErrorMsg)
	{
		Debug.Log("Iap Fail - ID : " + ID + ", msg : " + ErrorMsg);
		
		if (fun_IapFail != null) fun_IapFail();
	}
}
