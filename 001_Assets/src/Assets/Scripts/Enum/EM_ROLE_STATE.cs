public enum EM_ROLE_STATE
{
    wait = 0,
    move = 1,
    run = 2,//跑步
    atk = 3, //攻擊
}
