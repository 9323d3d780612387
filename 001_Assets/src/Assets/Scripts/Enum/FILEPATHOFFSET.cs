public enum FILEPATHOFFSET
{
    SIM = 0,			// 一般階段
    DEV = 4,			// 開發階段多spot檔
}
