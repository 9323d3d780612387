/// <summary>
/// 一次幾發Emittertype
/// </summary>
public enum EMITTERARRAYTYPE
{
	sidebyside,			// 並排
	sector,			// 扇形
}
