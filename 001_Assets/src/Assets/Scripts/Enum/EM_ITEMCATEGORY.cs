/*
 * 這個道具是甚麼類的道具
 */
public enum EM_ITEMCATEGORY
{
	seed = 0,		//果實
	summon = 1,		//召喚
	item = 2,		//道具
    tree = 3, //樹幹
	max = 4,
}
