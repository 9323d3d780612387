/// <summary>
/// Ways an effect ends; max sits one past the last real mode.
/// </summary>
public enum EM_EffectEndType
{
    none = 0,
    close = 1,//SetActiveRecursively(false);
    del = 2,//Destroy(this.gameObject);
    max = 3,

}
