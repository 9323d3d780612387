/*
 * 任務類別
 */
public enum EM_MISSIONTYPE
{
    @base = 0,//基本任務
    hide = 1,//隱藏任務
    normal = 2,//補償任務
    good=3,//善行任務
    max = 4,//全部任務
}
