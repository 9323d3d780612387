/// <summary>
/// Fixed upper limits kept as enum values, read by casting to int.
/// </summary>
public enum EM_MAX
{
    item = 999,
    carry_wpn = 2, //武器可攜帶最大數
    wpn_lv = 7,
    rank = 20,
    map = 3,
    award = 4,
}
