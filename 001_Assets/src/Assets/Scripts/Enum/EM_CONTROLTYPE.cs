using UnityEngine;
/// <summary>
/// 控制類型
/// </summary>
public enum EM_CONTROLTYPE
{
    device,			//陀螺儀
    joystick,			//搖桿
}
