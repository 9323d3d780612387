/// <summary>
/// 雲移動型態
/// </summary>
public enum EM_OICTYPE
{
    vertical = 0,//上下飄浮
    horizontal = 1,//左右飄浮
    both = 2,//全方向飄浮
}
