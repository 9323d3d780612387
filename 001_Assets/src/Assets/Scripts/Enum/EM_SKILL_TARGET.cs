public enum EM_SKILL_TARGET
{
    shooter = 0,		// 使用者
    camp = 1,			// 陣營本身
    assign = 2,			// 用GUID指定角色
    group = 3,            //群體,隊伍
}
