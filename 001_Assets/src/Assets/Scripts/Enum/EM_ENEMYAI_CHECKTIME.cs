using UnityEngine;

/// <summary>
/// AI時間型態
/// </summary>
public enum EM_ENEMYAI_CHECKTIME
{
    self_hurt = 1,		// 敵人  當敵人受到攻擊時 改變
    ally_hurt,        //夥伴  當傷害夥伴時 改變
    die,              // 受傷死亡 0為止一次性
    sec,   // 單位為秒數 當秒數過時 改變
    fall,		//下墜
    create, // 一開始
    range, // 敵人在我自己的攻擊範圍之內
}
