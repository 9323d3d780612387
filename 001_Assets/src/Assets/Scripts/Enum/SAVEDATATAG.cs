/// <summary>
/// 遊戲存檔資料標頭
/// </summary>
public enum SAVEDATATAG
{
    VERSION = 0,

    //公共
    PUBLIC_GEM = 1,
    PUBLIC_GAMEGOLD = 2,
    PUBLIC_IAPGOLD = 3,
    ITEM_EQUIP = 4,
    ITEM_OWN = 5,
    ROLE_OWN = 6,
    WEAPON_OWN = 7,
    WEAPON_CARRY = 8,
    SOUNDVOL = 9,//聲音
    MUSICVOL = 10,//先不使用
    AUTOFIRE = 11,//先不使用
    MISSIONCOUNT = 12,//每日任務次數
    MISSIONINFO = 13,//每日任務資訊

    FIRSTOPENTIME = 14,//第一次開啟遊戲時間
    PREOPENGAMETIME = 15,//上次開啟遊戲時間
    PRECLOSEGAMETIME = 16,//上次關閉遊戲時間
    DAILYGAMETIME = 17,//本日遊戲時間
    TOTALGAMETIME = 18,//總遊戲時間
    DAILYPLAY = 19,//本日遊戲次數 

    //prvite
    PRIVATE_ITEM_EQUIP = 20,
    PRIVATE_ITEM_OWN = 21,
    PRIVATE_GAMEGOLD = 22,
    PRIVATE_IAPGOLD = 23,
    PRIVATE_GEM = 24,
    PRIVATE_ROLE_OWN = 25,
    PRIVATE_WEAPON_OWN = 26,
    PRIVATE_WEAPON_CARRY = 27,




    PUBLIC_HIGHSCORE_A = 28,//共同
    PRIVATE_HIGHSCORE_A = 29,
    PUBLIC_HIGHSCORE_M = 30,//魔王
    PRIVATE_HIGHSCORE_M = 31,

    GAMETIME = 32,//總遊戲時間 player_state_change 用 暫時沒用到


    RATECOUNT = 33,
    RATE = 34,

    //獎勵
    FIRSTBUY = 35,//記錄那些已經被購買過
    ACHIEVEMENT = 36,//記錄已經領取成績單的關卡



    //privite

    PRIVATE_STAGE = 37,//關卡資料存取
    PUBLIC_STAGE = 38,

    PUBLIC_IAPKILL = 39,
    PRIVATE_IAPKILL = 40,//記錄那些已經被購買過

    PUBLIC_UP = 41,
    PRIVATE_UP = 42,//記錄玩家等級提升資訊

    PUBLIC_WEAPON_LV = 43,
    PRIVATE_WEAPON_LV = 44,//記錄武器等級及武器材料持有數量

    PUBLIC_SEED_LV = 45,//果實等級 使用money買的 及使用gem買的
    PRIVATE_SEED_LV = 46,

    PUBLIC_MAPSTAR = 47,//各圖獲得星星數量
    PRIVATE_MAPSTAR = 48,

    //public 需存在本機端
    ACCOUNT = 49,
    PASSWORD = 50,
    TOKEN = 51,

    PUBLIC_CHARACTERINFO = 52,//角色詳細資訊存檔
    PRIVATE_CHARACTERINFO = 53,//角色詳細資訊存檔

    PUBLIC_LASTSTAGE = 54,//角色最後挑戰的關卡資訊存檔
    PRIVATE_LASTSTAGE = 55,//角色最後挑戰的關卡資訊存檔

    SENDSTRENGTHTIME = 56,//角色贈與時間
    ASKSTRENGTHTIME = 57,//角色骸奪時間

    PUBLIC_USECHARACTER = 58,//使用中角色資訊存檔
    PRIVATE_USECHARACTER = 59,//使用中角色資訊存檔

    PUBLIC_COMMONTRAIT = 60,//公共特性
    PUBLIC_UNIQUETRAIT = 61,//唯一特性
    PRIVATE_COMMONTRAIT = 62,//公共特性
    PRIVATE_UNIQUETRAIT = 63,//唯一特性

    LUCKYCHANGEDAY = 64,//幸運值改變日期
    CHARACTERLUCKY = 65,//角色幸運值存檔
    COSTSTRENGTHTIME = 66,//扣除活力點記錄存檔

    MATERIAL = 67,//材料庫存檔
    OPTION = 68,//選項設定暫存
    TUTORIAL = 69,//教學關卡完成資料
    TABLEREWARD = 70,//表格獎勵資料
    TABLEDAILYAWARD = 71,//表格每日獎勵資料
    EVENTUPDATE = 72,//活動表格資料

    DAILYREWARD = 73,//每日簽到資訊

    IAP = 74,//首次登錄不拿

    BINDACCOUNT = 75,//facebook或google綁定

    LASTUPDATE = 76,//記錄令天呼叫過的東西
    ASSETDEPEND = 77,//asset bind
    GAMECONST = 78,//遊戲參數
    VIPTAG = 79,//VIP標記
    LAST_FRIEND_INVITE = 80, //最後好友邀請時間紀錄
    LAST_FRIEND_MSG = 81, // 最後好友通知時間紀錄

    FIRST_INSTALL=82,//第一次安裝記錄
    MAX = 83,
}
