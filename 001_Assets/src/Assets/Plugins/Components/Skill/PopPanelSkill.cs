using UnityEngine;

[System.Serializable]
public class PopPanelSkill : BasePopPanel
{
	public UISprite spriteIcon; // 스킬 아이콘 이미지
	
	public UILabel labelLv; // 스킬 레벨
	public UILabel[] labelItem; // 스킬 설명
	public UILabel labelDesc; // 스킬의 툴팁 설명
	
	public UILabel labelBtnPurchaseSub; // 구매 버튼 부가설명
	public UILabel labelBtnPurchasePrice; // 구매 버튼의 금액
	
	public UIButtonFunctionalIntegrate bmPurchase; // 구매 버튼

	public UILabel label_discount_price_org;
	public UILabel label_discount_price;
	public GameObject go_discount_price;
	public GameObject go_discount;
	
	[HideInInspector]
	public UILabel labelDepend;
	
	private int preCharacter; // 이전 캐릭터
	
	private int price; // 구매 금액
	
	// 캐릭터 정보
	private MyCharacterInfo characterInfo;
	
	// 구매 횟수
	private int purchaseCount;
	private int real_price;
	
	[System.NonSerialized]
	public static PopPanelSkill self; // 인스턴스 변수
	
	public override void Awake()
	{
		base.Awake();
		
		self = this; // 인스턴스 할당
	}
	
	public override void OnClose( GameObject go )
	{
		// 서버를 이용하는 모드라면
		if (MyGameSetting.isOnline && 0 < purchaseCount)
		{
			// 스킬 강화 서버에 전송
			ManagerReceive.SendSkillUp(preCharacter,purchaseCount);
			
			// 초기화
			purchaseCount = 0;
		}
		
		base.OnClose(go);
	}
	
	public virtual void UpdateUI( int character, bool force )
	{
		if ( force || preCharacter != character )
		{
			preCharacter = character; // 현재 캐릭터 저장
			
			characterInfo = MyCharacterInfo.GetData(character); // 캐릭터 정보 추출
			
			// 정보 갱신
			UpdateInfo();
			FSTool.SetSkillIcon(preCharacter, spriteIcon);

			TableCharacterDescription chDesc = TableCharacterDescription.GetData(character);
			
			// 스킬 정보 갱신
			labelSub.text = chDesc.skillName;
			labelItem[0].text = chDesc.skillAtk;
			labelItem[1].text = chDesc.skillRate;
			labelItem[2].text = chDesc.skillAtkType;
			labelDesc.text = chDesc.skillDes;
		}
	}
	
	public virtual void UpdateInfo()
	{
		if (characterInfo == null || characterInfo.state != 2 )
		{
			// 빈 문자열으로 초기화
			labelLv.text = string.Empty;
			bmPurchase.SetVisible(false);
		}
		else
		{
			bmPurchase.SetVisible(true);
			
			// 현재 캐릭터가 달성한 스킬 레벨 표시 및 구매 금액 갱신
			labelLv.text = "Lv" + (characterInfo.lv[1] + 1);
			
			price = TableSkillCost.GetData( characterInfo.lv[1] );
			
			labelBtnPurchasePrice.text = "" + price;

			if (characterInfo.lv[0] > characterInfo.lv[1])
			{
				// 구매 부가설명에 현재 스킬 레벨 표시
				labelBtnPurchaseSub.text = MyTips.GetTip(5031);
				// 버튼 활성화
				bmPurchase.EnableCollider(true);
				bmPurchase.SetColor( Color.white );
			}
			else
			{
				// 버튼 비활성화
				bmPurchase.EnableCollider(false);
				bmPurchase.SetColor( Color.gray );
				// 구매 부가설명에 최대 레벨 표시
				labelBtnPurchaseSub.text = MyTips.GetTip(5034);
			}
		}
	}

	public virtual void UpdatePrice()
	{
	}
	
	public virtual void OnClickPurchase( GameObject go )
	{
		// 보유 재화(보석)가 충분하다면
		if ( price <= MemberProfile.gold )
		{
			// 스킬 레벨 1레벨 증가
			characterInfo.lv[1]++;

			// 재화(보석) 차감
			MemberProfile.PurchaseWithGold(price);
			
			// 현재 갖고 있는 캐릭터 목록을 저장
			GameSaveLoad.SaveCharacterInfo();
			
			// 재화(보석) 정보 갱신
			UIResourcesInfo.self.RefreshGold();
			
			// 정보 갱신
			UpdateInfo();
			
			// 의존 레이블이 있다면 갱신
			if (labelDepend != null)
				labelDepend.text = labelLv.text;

			// 구매 횟수 1회 추가
			purchaseCount ++;
			
			// "구매" 사운드 출력
			SoundPlay.PlayOnce(0,"purchase");
		}
		// 보석이 부족하다면
		else
		{
			PopPanelAlertMessage.ActiveYesNo(1000, MyTips.GetTip(7041), MyTips.GetTip(7038), 
				new string[]{ MyTips.GetTip(10001), MyTips.GetTip(3025) } ,
				PopPanelIap.OnClickAlertIapGold);
		}
	}
	
	public new static void Active()
	{
		// 인스턴스가 없다면
		if ( self == null )
		{
			// 리소스 로드
			GameAssetLoad.LoadUI( "PopPanelSkill", false );
		}
		
		self.gameObject.SetActive(true);
	}
}
