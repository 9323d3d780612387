using UnityEngine;
/// <summary>
/// 怪物出生運動型態
/// </summary>
public enum EM_ENEMYDUBETMOVETYPE
{
    curve,		// 圓滑曲線運動
}
