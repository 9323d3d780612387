using UnityEngine;
using LitJson;

[System.Serializable]
public class C_AnimationPlayInfo
{
    public string name;
    public float speed;
    //if true,when speed bigger,the animation is faster
    public bool depend;

    public C_AnimationPlayInfo()
    {
        name = string.Empty;
        speed = 1f;
    }
}
