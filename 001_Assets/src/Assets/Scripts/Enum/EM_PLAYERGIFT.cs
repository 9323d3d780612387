/// <summary>
/// 玩家復活方式
/// </summary>
public enum EM_PLAYERGIFT
{
	none = 0,  
	pop = 1, //復活至結束場景回村莊
	add = 2,//原地復活
    max = 3,
}
