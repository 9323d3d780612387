public enum EM_TIPS
{

    #region 新手登錄
    WelCome = 1, //歡迎 (登入畫面)

    Register = 2, //註冊 (登入畫面標題)
    Login = 3, //登入

    Account = 4, //帳號
    Password = 5, //密碼
    PasswordVerify = 6, //再次確認密碼
    NickName = 7, //昵稱
    AccountError = 8, //帳號有誤
    Apply = 9, //申請
    Back = 10, //回首頁
    InviteCode = 11, //推薦人ID
    InviteCodeError = 12, //推薦人ID錯誤
    InviteCodeHint = 13, //留空不填
    ChangeI = 14,
    Skip = 15,

    Email = 16, //電子郵件
    EmailError = 17, //電子郵件格式錯誤
    PasswordRequire = 18, //填入密碼
    DailyRewardSub = 19, //每日補助
    DailyRewardHint = 20, //領取確認
    DailyRewardDay = 21, //第n天

    AccountFormatError = 22, //帳號長度8~20
    PasswordHint = 23, //留空表示無更動
    AccountSame = 24, //與原本帳號相同
    NickNameSame = 25, //與原本昵稱相同
    PasswordVerifyError = 26, //兩次密碼輸入不一致
    GameStart = 27,
    DailyRewardGet = 28,
    ConfirmEmailFormat = 29, //電子郵件地址請重新確認
    ResetSuccess = 30, //密碼已重設

    HeroChooseTitle = 31, //請選擇遊戲主角，一但選擇無法更改！
    HeroChooseContent = 32, //在村莊中也能輕易更換主角！
    ChooseJenny = 33, //選擇 J
    ChooseSam = 34, //選擇 S
    #endregion

    #region 選單
    Character = 1001, //角色
    Adventure = 1002, //冒險
    Mission = 1003, //任務
    Friend = 1004, //好友
    WorldRank = 1005, //世界排行
    FriendRank = 1006, //好友排行
    ShopIap = 1007, //充值商店
    RecommendLv = 1008, //建議等級
    LootSub = 1009, //可獲得物品
    StageInfo = 1010, //關卡資訊
    ProfileSub = 1011, //選擇時光

    FetchIapGold = 35, //請至充值商店購買金幣
    FetchIapGem = 36, //請至充值商店購買魔石
    IapCurrency = 37, //充值商店

    RedeemDefault = 38, //兌換碼（每個帳號只能兌換一次）
    RedeemAlready = 39, //您已經領取過兌換碼獎勵
    RedeemSuccess = 40, //兌換碼領取成功
    RedeemInvalid = 41, //無效兌換碼
    RedeemCD = 42, //兌換CD中
    Redeem = 43, //戰耳軸
    RedeemInput = 44, 
    RedeemLabel = 45, //戰晶石

    AwardRedeem = 4040, //領取序號獲得的物品
    TutorialSection = 1012, //教學章節

    StrengthShopTitle = 1013,
    StrengthShopDesc = 1014,

    VIPPanelTitle = 1015,
    VIPPanelNotice = 1016,
    VIPTag = 1017,

    VIPClassTitle = 1020,
    VIPClassDesc = 1035,

    VIPPurchaseClassTitle = 1050,
    VIPPurchaseClassDesc = 1051,

    StageMasterComplete = 1052, //全角色通關
    MasterLv = 1053, //達人等級
    MasterExpPlus = 1054, // 達人經驗值提升

    MaxFriend = 1055, //您的好友數量已達上限
    MaxStg = 1056, //【】關卡通關數
    RecommendWpn = 1057, //建議武器
    MasterProgress = 1058, //達人關卡 進度
    MasterComplete = 1059, //達人關卡 成功通關
    VIPPurchased = 1060, //已購買vip
    ActivityStageLoot = 1061, //隨機掉落獎勵
    ActivityStageStg = 1062, //【】達人關卡
    ActivityStageTitle = 1063, //達人本日挑戰
    ActivityStageExp = 1064, //達人經驗值(經驗值相關邏輯)
    ActivityStageGold = 1065, //連戰挑戰獎勵(金幣邏輯)

    MyRank = 1066,
    MyScoreTitle = 1067,
    #endregion

    #region 每日任務
    RequirePoint = 2001, //所需活力點
    RemainTime = 2002, //距離下次更新時間
    ChallengeCount = 2003, //今日可挑戰次數
    Challenge = 2004, //挑戰
    Point = 2005, //活力點
    MissionReward = 2006, //每日任務獎勵
    NoMission = 2007, //已無今日任務可挑戰

    #endregion

    #region  確認 購買

    Gold = 3001, //金幣
    Gem = 3002, //魔石
    Discounts = 3003, //折

    PopPanelMessageSub = 3004, //確認要贈與%s%s嗎？
    InviteFriend = 3005, //確認要申請加入他的好友嗎？
    BossKill = 3006, //討伐魔王數
    LastStage = 3007, //最終關卡
    LastLogin = 3008, //上次上線時間
    TotalKill = 3009, //總討伐數
    Delete = 3010, //確認要刪除此好友嗎？
    Gift = 3011, //贈與 (按鈕文字)
    SendStrength = 3012, //贈與活力點
    OK = 3013, //確定
    NeedStrength = 3014, //需要贈與
    AskStrength = 3015, //申請
    PassApply = 3016, //通過申請
    BecomeFriend = 3017, //成為好友
    FriendApply = 3018, //好友申請
    WantFriend = 3019, //想與您成為朋友，
    Reject = 3020, //拒絕
    AddFriend = 3021, //加入好友
    GiveAllStrength = 3022, //確認要贈與所有好友活力點嗎？
    AskAllStrength = 3023, //確認要申請所有好友活力點嗎？
    Purchase = 3024, //購買
    Cancel = 3025, //取消
    NoFind = 3026, //查無玩家
    SendInvite = 3027, //申請成功，請等待對方回應
    AlreadyFriend = 3028, //對方已經是您的好友
    Year = 3029,
    Month = 3030,
    Day = 3031,
    Hour = 3032,
    Minute = 3033,
    Second = 3034,
    InputStudentName = 3035, //請輸入學員名稱
    CantSearchSelf = 3036, //無法搜尋自己
    NoFriend = 3037, //查無好友

    NotUseConnecting = 3038,

    SendStrengthSuccess = 3039, //贈與成功
    AskStrengthSuccess = 3040, //申請成功

    AlreadySendStrength = 3041, //您已準備贈與活力
    AlreadyAskStrength = 3042, //申請已被送出
    AlreadySendInvite = 3043, //已申請過好友邀請

    FriendFull = 3044, //好友數量已滿
    WantInviteFriend = 3045, //想要加%stuName%s為好友
    TargetFriendFull = 3046, //對方好友數量已滿
    WantDeleteFriend = 3047, //確認要刪除此好友嗎？
    Search = 3048, //搜尋
    BeforeLogin = 3049, //今日尚未登入
    FriendList = 3050, //好友列表
    FriendReq = 3051, //好友邀請
    FriendMsg = 3052, //好友通知
    Detail = 3053, //明細
    Strength = 3054, //活力點
    SendStrengthAndGold = 3055, //贈與活力點&金幣
    #endregion

    #region  專屬畫面 預製
    RewardSub = 4001, //新解鎖資訊
    OptionSub = 4002, //設定
    MemberBossKill = 4003,
    MemberInviteCode = 4004, //推薦碼
    MemberLastStage = 4005, //最終關卡
    MemberPlayTime = 4006,
    MemberTotalKill = 4007,

    AwardMission = 4008,
    AwardInviteCode = 4009,
    AwardMaintain = 4010,
    AwardDaily = 4011,
    AwardPanelContent = 4012, //恭喜獲得以下獎勵

    VolumeSub = 4013, //聲音設定
    VolumeSound = 4014, //音效
    VolumeMusic = 4015, //音樂
    ResetPasswordSub = 4016, //重設密碼
    ResetPasswordOld = 4017, //原始密碼
    ResetPasswordNew = 4018, //新密碼
    ResetPasswordVerify = 4019, //再次輸入新密碼
    ResetPasswordButton = 4020,
    SettingSub = 4021, //遊戲設定
    SettingShadow = 4022, //影子追蹤
    SettingStory = 4023, //跳過劇情動畫
    SettingShadowOpen = 4024,
    SettingStoryOpen = 4025,

    AnnouncementSub = 4026, //神託
    GetReward = 4027, //領取2000^fa

    NoMissionCount = 4028, //無可挑戰次數
    ReturnYourGem = 4029, //魔石擁有量回饋
    AwardTeach = 4030, //恭喜完成新手教學
    ChangePWSuccess = 4031, //變更密碼成功
    ChangePWFail = 4032, //變更密碼失敗

    NoReward = 4033, //無獎勵
    NoMessage = 4034, //無任何訊息

    KillContent = 4035, //討伐記錄
    BindBtn = 4036,
    BindContent = 4037,
    ProgressContent = 4038,
    NoRequest = 4039, //目前沒有好友請求


    #endregion

    #region 裝備 亞蒂瑞陣

    OneBuy = 5001,
    MaxCarry = 5002,
    Equip = 5003, //裝備
    Dismount = 5004, //卸下
    Stage = 5005, //關卡 (裝備圖)
    SkillType = 5006, //技能
    SkillCD = 5007, //技能冷卻 (
    HeroUnlockCondition = 5008, //解放條件
    HeroOpenStage = 5009, //在關卡【】可解放
    ForgetTrait = 5010,
    HeroExp = 5011, //達人等級
    HeroSelect = 5012,
    CommonTrait = 5013,
    UniqueTrait = 5014,
    WeaponA = 5015,
    WeaponB = 5016,
    ManualProps = 5017,
    AutoProps = 5018,
    TraitOpenLv = 5019, //解放角色特性欄位
    WeaponRequireLv = 5020, //要求武器等級
    WeaponRare = 5021, //基本鍛造所需稀有度
    TraitSub = 5022, //特性
    PanelPurchaseTraitSub = 5023, //特性購入 解放角色特性欄位欄位到達LV5 
    PanelPurchaseTraitContent = 5024,
    PurchaseTrait1 = 5025,
    PurchaseTrait2 = 5026,
    PurchaseTraitUp = 5027,
    ForgetTraitSub = 5028, //忘卻特性
    LearnTrait = 5029, //習得特性
    Craft = 5030, //打造
    Upgrade = 5031, //強化
    DirectCraft = 5032, //直接打造
    DirectUpgrade = 5033, //直接強化
    ReachMaxLv = 5034, //已達武器等級上限中
    PressHere = 5035, //按此開啟武器代工作坊
    LessMaterial = 5036, //材料不足 
    ResetBtn = 5037,
    MoreInfo = 5038, //查看情於觀細
    NeedMat = 5039,
    UnLock = 5040,
    ShieldShopTitle = 5041, //購買芽兒現在就購買芽兒不玩後悔！
    ShieldShopDesc = 5042, //殺共稻花源無心共戰花的外観
    ShieldShopDesc2 = 5043, //不需要！只能回關                                            
    NoThx = 5044, //不需要
    #endregion

    #region 戰鬥

    Move = 6001, //移動
    Item = 6002, //道具
    Skill = 6003, //技能
    Rush = 6004, //衝鋒
    StartAdventure = 6005, //冒險開始 號砲放好囉！

    GamePause = 6006, //暫停

    StarConditionTitle = 6007, //評價條件
    StarConditionDesc = 6008, //此關卡實行評價
    StarCondition = 6009, //每達成「」將評價加一
    StarICondition = 6010, //完成任務「」
    NowIntegral = 6011, //目前積分
    TotalIntegral = 6012, //滿積分
    CurrentMaterialTitle = 6013,

    #endregion

    #region UI 遊戲結果

    GamePass = 7001, //魔王 被討伐
    GameFail = 7002, //遊戲失敗
    YouDie = 7003, //主角陣亡
    TimeUp = 7004, //遊戲時間結束
    GameResult = 7005,
    RedStone = 7006, //獎勵R寶石
    GainGold = 7007, //獎勵金幣
    TotalGold = 7008, //總金幣
    ScoreCompute = 7009, //積分計算
    PlusTime = 7010, //剩餘X秒 [獎勵倍率] 
    PlusHp = 7011, //獲得+X HP  [獎勵倍率] 
    TotalScore = 7012, //總積分
    TapToContinue = 7013, //點畫面繼續
    LvUp = 7014, //升級了!
    NewRecord = 7015, //破紀錄更新!

    OpenCommodity = 7016,
    OpenCharacter = 7017,
    OpenTrait = 7018,
    MemberLvUpStrength = 7019,
    OpenStage = 7020,
    MemberLvUpFriend = 7021,
    HeroReviveSub = 7022, //復活
    HeroReviveContent = 7023, //請選擇復活條件
    MaterialSub = 7024, //持有武器材料
    EnemyWeak = 7025, //V不算很弱
    EnemyIdiot = 7026, //V超強
    PlayerPowerUp = 7030,
    PlayerStaNoConsume = 7031,
    PlayerSkillUp = 7032,
    #endregion

    #region 共通

    ChangeII = 7027, //變更2  Change what
    ChangeIII = 7028, //變更3

    ConnectErrorData = 7029,
    TokenInvalid = 7033, //登入逾期請重新登入
    ChangeIV = 7034, //變更4
    StrengthFull = 7035, //(%sName%s)的活力點已滿，

    NewDaily = 7036, //每日任務有更新
    NewData = 7037, //魔王討伐軍提供了新企畫
    MoreGold = 7038, //更多金幣
    MoreGem = 7039, //更多魔石
    MoreStg = 7040, //更多關卡
    MoreGoldTitle = 7041, //更多金幣
    MoreGemTitle = 7042, //更多魔石
    MoreStgTitle = 7043, //更多關卡
    ShortLvTitle = 7044, //練找不足
    ShortLv = 7045, //個人等級必須為1以上

    Loading = 8001,

    LoadingHintStart = 8002,
    RecommendFriend = 8012, //M長通關將會開見些務小巷或符武武少DAD
    LoadingHintEnd = 8028,

    WeaponPrefix = 9000,
    WeaponSuffix = 9500,

    Confirm = 10001, //確認
    ConnectErrorSub = 10002,
    ConnectErrorNetWork = 10003,

    NewVersion = 10004,
    Connecting = 10005,
    Maintenance = 10006,
    DataDownLoad = 10007,
    DataTransform = 10008,
    #endregion
}
