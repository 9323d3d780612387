public enum EM_SKILL_VALUE_TYPE
{
    none = 0,               // 無效
    hp = 1,               // 目前血量
    atk = 2,                  // 攻擊力
    speed_move = 3,         // 移動速度
    speed_atk = 4,            // 攻擊速度
    hp_max = 5,           // 最大血量
    speed_run = 6,          // 快跑速度
    mp = 7,             // 目前怒氣
    mp_max = 8,               // 最大怒氣
    speed_move_max = 9,      // 最大移動速度
    score = 10,               // 分數

    speed_move_org = 11,     // 一般移動速度
    animation_name_idx = 12,     // 改變動畫名稱的index,從動畫設定檔中讀取
    avoid = 13,      // 迴避→承受技能效果時，依此dice決定有沒有承受效果
    skillPower = 14,      // 技能威力值

    behaviorAmount1 = 15,     // 同 params float[]哩～			// 調整Skill 數值範圍比較不單純的所用到的參數
    behaviorAmount2 = 16,
    behaviorAmount3 = 17,
}
