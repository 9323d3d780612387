public enum EM_DIETYPE
{
    effect = 99,        //效果不死
    notype = 0,         //直接消失
    burst = 1,          //被打死
    black,    //掉入深淵
    ice,    //冰凍死亡
    explosion, //爆炸死亡
    squash,//被壓扁
    bulleteffect, // 子彈物件死亡時呼叫(玩家失敗時會產生)
}
