public enum EM_SKILL_TARGET_REFVALUE
{
    none = 0,
    receiver,				// 參考對象
    shooter,				// 參考自己
}
