/*
 * Chooses and drives one banner-ad provider and one offer-wall provider for the game. Init copies
 * the provider choices and IDs from MyGameSetting onto the hidden ManagerAd# instance, starts the
 * chosen plugins and hides their banners; every later call switches on those stored types and
 * forwards to the matching plugin, doing nothing for unhandled types. Callbacks are attached with
 * a remove-then-add pair so repeated calls never stack duplicates. For Metaps, points are scaled
 * by MyGameSetting.ConsumeBasePoint in both directions.
 */
using UnityEngine;


/// <summary>
/// Integer codes passed unchanged to the plugins' SetGravity calls.
/// </summary>
public class BannerGravity
{
	public static int top = 0;
	public static int bottom = 1;
	public static int left = 2;
	public static int right = 3;
	public static int center = 4;
}

public class ManagerAd : MonoBehaviour 
{	
	/// <summary>
	/// Cast to EM_AD_TYPE in each switch; stays 0 until Init.
	/// </summary>
	public int ad_type = 0;
	public EM_OFFERWALL_TYPE offerwall_type;
	public string Ad_String;
	public int Ad_Int = 0;
	public string OfferWall_String;
	public int OfferWall_Int = 0;
	/// <summary>
	/// True when ConsumeBasePoint is positive; read through CanGetPoint.
	/// </summary>
	public bool bPoint = false;
	
	
	
	private static string Lan;

	/// <summary>
	/// Set true once AdMob reports a received ad; nothing here resets it.
	/// </summary>
	public static bool bLoad=false;
	/// <summary>
	/// Created on first use of the class, so Init and every forwarder can reach self without setup.
	/// </summary>
	private static readonly ManagerAd self = new GameObject("ManagerAd#").AddComponent<ManagerAd>();
    public static event MyDelegateType.EventType_Int CallbackGetBalance = null;
	
	void Awake()
	{
	}
	
	private void Start()
	{
		DontDestroyOnLoad(this);
		self.enabled = false;
	}
	public static void onAdViewDidReceiveAd()
	{
		bLoad=true;
	}
	/// <summary>
	/// Must run before the other methods: until then the provider fields keep their defaults, and
	/// the switches act on those.
	/// </summary>
	public static void Init()
	{
		self.ad_type = MyGameSetting.Ad_Type;
		self.offerwall_type = (EM_OFFERWALL_TYPE)MyGameSetting.OfferWall_Type;
		self.Ad_String = MyGameSetting.Ad_String;
		self.Ad_Int = MyGameSetting.Ad_Int;
		self.OfferWall_String = MyGameSetting.OfferWall_String;
		self.OfferWall_Int = MyGameSetting.OfferWall_Int;
		self.bPoint = (MyGameSetting.ConsumeBasePoint>0)?true:false;
		
		
		switch ((EM_AD_TYPE)self.ad_type)
		{
			case EM_AD_TYPE.google:
				AdMobPlugin.Init(self.Ad_String, self.Ad_Int);
                AdMobPlugin.onAdViewDidReceiveAd -= onAdViewDidReceiveAd;
                AdMobPlugin.onAdViewDidReceiveAd += onAdViewDidReceiveAd;
				Show_BannerAd(false);
				break;	
			
			default:
				break;
		}
		switch (self.offerwall_type)
		{
			case EM_OFFERWALL_TYPE.dianjin:
				DianJinPlugin.Init(self.OfferWall_Int, self.OfferWall_String);				
				Show_BannerOffer(false);
				break;
			case EM_OFFERWALL_TYPE.metaps:
				MetapsPlugin.Init(self.OfferWall_String);				
				// Show_BannerOffer only handles DianJin, so for Metaps this call does nothing.
				Show_BannerOffer(false);
				break;
			// Umeng only gets init here; no events are wired for it.
			case EM_OFFERWALL_TYPE.umeng:
				UmengPlugin.Init();				
				break;
			default:
				break;
				
		}
	}
	
	public static bool CanGetPoint()
	{
		return self.bPoint;
	}
	
	public static void SetGravity_Ad(int gravity)
	{
		switch ((EM_AD_TYPE)self.ad_type)
		{
			case EM_AD_TYPE.google:
			
				AdMobPlugin.SetGravity(gravity);
				break;
			
			default:
				break;
		}
	}
	
	public static void SetGravity_Offer(int gravity)
	{
		switch (self.offerwall_type)
		{
			case EM_OFFERWALL_TYPE.dianjin:
				DianJinPlugin.SetGravity(gravity);
				break;
						
			default:
				break;	
		}
	}

	
	public static void Show_BannerAd(bool show)
	{
		switch ((EM_AD_TYPE)self.ad_type)
		{
			case EM_AD_TYPE.google:
				AdMobPlugin.SetVisible(show);
				break;
						
			default:
				break;
		}
	}
	
	public static void Show_BannerOffer(bool show)
	{
		switch (self.offerwall_type)
		{
			case EM_OFFERWALL_TYPE.dianjin:
				DianJinPlugin.SetVisible(show);
				break;
			
			default:
				break;
		}
	}

	/// <summary>
	/// DianJin takes both callbacks, Metaps only the start callback, Umeng none.
	/// </summary>
	public static void ShowOfferWall(MyDelegateType.EventTypeNullArgs callbackfun1, MyDelegateType.EventTypeNullArgs callbackfun2)
	{
		switch (self.offerwall_type)
		{
			case EM_OFFERWALL_TYPE.dianjin:
				if (callbackfun1 != null)
				{
		            DianJinPlugin.onOfferWallStart -= callbackfun1;
		            DianJinPlugin.onOfferWallStart += callbackfun1;
				}
				if (callbackfun2 != null)
				{
	                DianJinPlugin.onOfferWallDestroy -= callbackfun2;
	                DianJinPlugin.onOfferWallDestroy += callbackfun2;
				}
				DianJinPlugin.ShowOfferWall();
				break;
			case EM_OFFERWALL_TYPE.metaps:
				if (callbackfun1 != null)
				{
					MetapsPlugin.onOfferWallStart -= callbackfun1;
					MetapsPlugin.onOfferWallStart += callbackfun1;
				}
				MetapsPlugin.ShowOfferWall();
				break;
			case EM_OFFERWALL_TYPE.umeng:
				UmengPlugin.ShowOfferWall();
				break;

			default:
				break;
		}
	}
	
	public static void GetBalance(MyDelegateType.EventType_Int callbackfun)
	{
		switch (self.offerwall_type)
		{
		case EM_OFFERWALL_TYPE.dianjin:
			if (callbackfun != null)
			{
				CallbackGetBalance -= callbackfun;
                CallbackGetBalance += callbackfun;
                // The plugin event feeds onGetBalance, which converts the amount and passes it to
                // CallbackGetBalance; a null callbackfun still fires the Java request but leaves
                // subscriptions unchanged.
                DianJinPlugin.onGetBalanceSuccess -= onGetBalance;
                DianJinPlugin.onGetBalanceSuccess += onGetBalance;
			}
			DianJinPlugin.GetBalance();
			break;
		case EM_OFFERWALL_TYPE.metaps:
			if (callbackfun != null)
			{
				CallbackGetBalance -= callbackfun;
                CallbackGetBalance += callbackfun;
                MetapsPlugin.onGetBalanceSuccess -= onGetBalance;
                MetapsPlugin.onGetBalanceSuccess += onGetBalance;
			}
			MetapsPlugin.GetBalance();
			break;
			
		default:
			break;
		}
	}
	public static void onGetBalance(int amount)
	{
		int balance = 0;
		switch (self.offerwall_type)
		{
			case EM_OFFERWALL_TYPE.dianjin:
				balance = amount;
				break;
			case EM_OFFERWALL_TYPE.metaps:
				// Integer division: with ConsumeBasePoint 10, a Metaps balance of 35 becomes 3.
				balance = amount/MyGameSetting.ConsumeBasePoint;
				break;
			
			default:
				break;
		}
		// A converted balance of zero or less is not reported.
		if (balance > 0) CallbackGetBalance(balance);
	}
			
	public static void Consume(int amount, MyDelegateType.EventTypeNullArgs callbackfun)
	{
		switch (self.offerwall_type)
		{
			case EM_OFFERWALL_TYPE.dianjin:
				if (callbackfun != null)
				{
					DianJinPlugin.onConsumeSuccess -= callbackfun;
					DianJinPlugin.onConsumeSuccess += callbackfun;
				}
				DianJinPlugin.Consume(amount);
				break;
			case EM_OFFERWALL_TYPE.metaps:
				if (callbackfun != null)
				{
					MetapsPlugin.onConsumeSuccess -= callbackfun;
					MetapsPlugin.onConsumeSuccess += callbackfun;
				}
				// Scaled up to Metaps points: Consume(3) with ConsumeBasePoint 10 sends 30.
				MetapsPlugin.Consume(amount*MyGameSetting.ConsumeBasePoint);
				break;

			default:
				break;
		}
	}

	public static void Close()
	{
		switch (self.offerwall_type)
		{
		case EM_OFFERWALL_TYPE.dianjin:
			DianJinPlugin.Close();
			break;
			
		default:
			break;
		}
	}

	
    public static void SetAdClickCallBack(MyDelegateType.EventTypeNullArgs callbackfun)
    {
        switch ((EM_AD_TYPE)self.ad_type)
        {
            case EM_AD_TYPE.google:
                // A null callbackfun leaves the event unchanged.
                AdMobPlugin.onAdViewWillPresentScreen -= callbackfun;
                AdMobPlugin.onAdViewWillPresentScreen += callbackfun;
                break;

            default:
                break;
        }
	}
	
	
	/// <summary>
	/// Clears the plugin events of the active providers; CallbackGetBalance on this class is left
	/// as it is.
	/// </summary>
	public static void Release()
	{
		switch ((EM_AD_TYPE)self.ad_type)
		{
			case EM_AD_TYPE.google:
				AdMobPlugin.Release();
				break;
			
			default:
				break;
		}
		switch (self.offerwall_type)
		{
			case EM_OFFERWALL_TYPE.dianjin:
				DianJinPlugin.Release();
				break;
			
			case EM_OFFERWALL_TYPE.metaps:
				MetapsPlugin.Release();
				break;
			
			default:
				break;
				
		}
	}

}
