using UnityEngine;
public enum TraitType
{
    common = 1, //公共
    unique = 2, //獨特
}
