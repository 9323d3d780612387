/// <summary>
/// Two enums of analytics codes: actions numbered 0 to 14 and categories numbered 0 to 7, with
/// every value set explicitly.
/// </summary>
public enum EM_ANALYTICSACTION
{
    summon = 0,         //召喚出goblin killer
    item = 1,           //己方被攻擊定位
    character = 2,
    hurt_round=3,
    coin_number_ex=4,
    coin_number_rookie =5,
    pig_coin_number_ex=6,
    pig_coin_number_rookie=7,
    expert =8,
    rookie =9,
    first_iap =10,
    daily_gametime =11,
    daily_number =12,
    daily_time_of_number =13,
    weapon =14,

}

/// <summary>
/// These numbers overlap the action codes, so an int alone can't show which enum it came from.
/// </summary>
public enum EM_ANALYTICSCATEGORY
{
    use_time =0,
    round =1,
    coin_number =2,
    first_buy =3,
    average_time=4,
    number_of_people =5,
    unlock =6,
    kill =7,

}
