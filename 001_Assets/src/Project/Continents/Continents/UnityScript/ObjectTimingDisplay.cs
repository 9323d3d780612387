/*
 * Deactivates its GameObject once timeDisappear seconds have passed since it was enabled or last
 * reset.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectTimingDisplay : MonoBehaviour
{
    public float timeDisappear;
    private float timeStart;

    public virtual void Update()
    {
        if ((Time.time - timeStart) >= timeDisappear)
        {
            gameObject.SetActive(false);
        }
    }

    public virtual void Reset()
    {
        // While the object is active, Reset only restarts the timer. When it is inactive,
        // activating it triggers OnEnable, which sets the start time.
        if (gameObject.activeSelf)
        {
            timeStart = Time.time;
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    public virtual void OnEnable()
    {
        timeStart = Time.time;
    }

    public virtual void Main()
    {
    }
}
