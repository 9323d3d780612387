using UnityEngine;

[System.Serializable]
public class PopPanelStrengthShop : BasePopPanel
{
	public UILabel labelDesc; // 기력 상점 구매 설명
	public UILabel labelBtnPrice; // 기력 상점 구매 버튼 내 금액 표시
	
	public UIButtonFunctionalIntegrate bmPurchase; // 기력 상점 구매 버튼
	
	[System.NonSerialized]
	public static PopPanelStrengthShop self; // 인스턴스 변수
	
	public override void Awake()
	{
		base.Awake();
		
		self = this; // 인스턴스 할당 (main)

		labelBtnPrice.text = "" + GameConst.gemForStgRestore;
		labelSub.text = MyTips.GetTip(1013); // 버튼
		labelDesc.text = MyTips.GetTip(1014); // 설명
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
	}
	
	public virtual void OnSRCheck()
	{
		if(MemberProfile.strength == MemberProfile.strengthMax)
			bmPurchase.EnableButton(false);
		else
			bmPurchase.EnableButton(true);
	}
	
	public override void OnClose( GameObject go)
	{
		// 서버를 이용하는 모드라면
		if (MyGameSetting.isOnline && go == null)
		{
			// 기력 회복 서버에 전송
			ManagerReceive.SendBuyStrength();
		}
		
		base.OnClose(go);
	}
	
	public virtual void OnClickPurchase( GameObject go )
	{
		// 보유 재화(보석)가 충분하다면
		if( MemberProfile.PurchaseWithGem( GameConst.gemForStgRestore ) )
		{
			// 재화(기력)를 올림
			MemberProfile.strength += GameConst.amountForStgRestore;
			
			// 기력 정보 UI 갱신
			UIResourcesInfo.self.RefreshStrength();
			
			// 재화(보석) 정보 UI 갱신
			UIResourcesInfo.self.RefreshGem();
			
			// 기력 체크
			if(CacheData.srCCD != null)
				CacheData.srCCD.enabled = MemberProfile.strength < MemberProfile.strengthMax;

			// '구매' 사운드 출력
			SoundPlay.PlayOnce(0,"purchase");
			
			OnClose(null);
		}
		// 보석이 부족하다면
		else
		{
			PopPanelAlertMessage.ActiveYesNo(1000, MyTips.GetTip(7042), MyTips.GetTip(7039), 
				new string[]{ MyTips.GetTip(10001), MyTips.GetTip(3025) } ,
				PopPanelIap.OnClickAlertIapGem);
		}
	}
	
	public new static void Active()
	{
		if ( self == null )
		{
			GameAssetLoad.LoadUI( "PopPanelStrengthShop", false );
		}
		
		self.gameObject.SetActive(true);
	}
}
