/// <summary>
/// 當沒有怪物時 通知聲音的種類呼叫
/// </summary>
public enum EM_HEAPSOUNDTYPE
{
    fright = 0,
    surprise = 1,//surprise
    proud = 2,//demoralized
    max = 3,
}
