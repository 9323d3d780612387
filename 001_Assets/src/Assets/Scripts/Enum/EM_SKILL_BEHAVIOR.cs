/// <summary>
/// 技能類別
/// </summary>
public enum EM_SKILL_BEHAVIOR
{
    none = 0,          //無
    huge,//欠扁身大弓（變花木蘭）
    invincible,//欠無敵
    squash,                 //欠扁人
    freeze,//冰凍
    palsy,             //欠麻痺
    stone,//石化
    dash,//衝刺
    slimejump,//史萊姆跳
    tornado,//龍捲風
    reversedir,//反轉方向
    orcjump,//獸人跳
    orcdash,//獸人衝刺
    skeletondash,//骷髏衝撞
    mummydash,//木乃伊衝撞
    jump,//跳躍
    dashBoarLeft, //啅鬧豬 左平移
    dashBoarRight,//啅鬧豬 右平移
    dashBoarJump,//啅鬧豬 處跳
    dashScorpion,//蠍子左右走騙
    dashPumpkin,  //南瓜衝撞
    dashBoarNoAxe,//啅鬧豬衝撞丟斧
    jumpBoarNoAxe,//啅鬧豬跳丟斧
    jumpBoarContinue,//暴怒豬跳躍
    dashBugMother,//蟲后直跑散開
    FollowTarget, // 跟隨目標
    modelchange=1000,
    assignAnimation=2000,//指定動畫		
}
