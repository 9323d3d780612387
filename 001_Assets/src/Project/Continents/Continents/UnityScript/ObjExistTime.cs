/*
 * Destroys its GameObject once ExistTime seconds have passed since it started or was last enabled,
 * calling fun_end first if it is set.
 */
using System;
using UnityEngine;

public delegate void WhenExistanceEndFun();

[Serializable]
public class ObjExistTime : MonoBehaviour
{
    public float ExistTime = 13f;
    [HideInInspector]
    public WhenExistanceEndFun fun_end;
    private float time_start;

    public virtual void Awake()
    {
        // Awake clears the callback, so it has to be assigned after Awake runs.
        fun_end = null;
    }

    public virtual void Main()
    {
    }

    public virtual void Start()
    {
        time_start = Time.time;
    }

    public virtual void OnEnable()
    {
        // Re-enabling the object restarts the countdown.
        time_start = Time.time;
    }

    public virtual void Update()
    {
        if ((Time.time - time_start) >= ExistTime)
        {
            if (fun_end != null)
            {
                fun_end();
            }
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
