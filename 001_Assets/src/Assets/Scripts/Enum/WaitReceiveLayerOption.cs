public enum WaitReceiveLayerOption
{
    assign = 0, //啟動
    delete = 1, //刪除
}
