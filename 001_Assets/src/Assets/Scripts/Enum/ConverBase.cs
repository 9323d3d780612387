using UnityEngine;

/// <summary>
/// 轉找版標準
/// </summary>
public enum ConverBase
{
    iPhone3,
    iPhone4,
}
