/// <summary>
/// emitter發射後佈置地方
/// </summary>
public enum EM_EMITTERCREATETYPE
{
    bullet = 0,     //發射到子彈列表
    role = 1,       //發射到角色頭頂或指定位置 (固定一個爲主體)
    item = 2,       //發射到道具放置物件
    littleenemy = 3, //發射到小怪物件
    none=4, // 發射後直接刪掉
}
