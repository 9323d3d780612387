public enum EM_OBJDELTYPE
{
    none = 0,       //不刪除
    delete = 1,  //直接destroy
    disabled = 2,  //disable_gameobject
}
