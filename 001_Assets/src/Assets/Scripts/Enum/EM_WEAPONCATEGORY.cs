/*
 * 這個武器是甚麼類的武器
 */
public enum EM_WEAPONCATEGORY
{
	staff = 0,		//法杖
	bow = 1,	//弓箭
	max = 2,
}
