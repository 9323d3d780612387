/// <summary>
/// 角色進入的狀態機
/// </summary>
public enum EM_ENEMYSTATE
{
    none = 0,
    debut, //0.1秒出生動畫
    debutmove, //0.5秒出生動畫
    idle, //待機狀態
    trace, //追蹤目標
    collider, //因為碰撞或被打暈之後模式
    attack, //攻擊範圍內
    die, //死亡
}
