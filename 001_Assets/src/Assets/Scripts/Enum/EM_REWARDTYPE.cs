public enum EM_REWARDTYPE
{
	role = 0, 	//	角色開啟訊息
	item = 1,	//	道具開啟訊息
	max = 2, 
}
