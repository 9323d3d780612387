/*
 * Produces a shake value that oscillates around a base value and dies out: CameraShockEnable
 * stores the start time and parameters, then Shock is polled each time a value is needed.
 */
using System;
using UnityEngine;

[Serializable]
public class MyShock
{
    private float ShockStartTime;
    private float ShockSpeed;
    private float ValueOrg;
    private float Amplitude;
    private float TimeConst;
    private int ShockTimePerSec;
    public bool bShock;
    public float now_value;

    public virtual void CameraShockEnable(float amplitude, float timeconst, float valueorg, int shocktimepersec)
    {
        bShock = true;
        ShockStartTime = Time.time;
        Amplitude = amplitude;
        TimeConst = timeconst;
        ValueOrg = valueorg;
        ShockTimePerSec = shocktimepersec;
    }

    public virtual float Shock()
    {
        if (bShock)
        {
            // The envelope falls linearly to zero 0.5 s after the start, whatever the amplitude;
            // for example, amplitude 2 at 0.25 s gives 1.
            ShockSpeed = Amplitude - ((Amplitude * (Time.time - ShockStartTime)) * 2f);
            // 6.28 approximates 2π, so ShockTimePerSec gives whole oscillations per second.
            now_value = ValueOrg + (ShockSpeed * Mathf.Sin(6.28f * ShockTimePerSec * (Time.time - ShockStartTime)));
            // Once the envelope reaches zero, the result snaps back to ValueOrg and further calls
            // return ValueOrg directly.
            if (ShockSpeed <= 0f)
            {
                bShock = false;
                now_value = ValueOrg;
            }
            return now_value;
        }
        return ValueOrg;
    }
}
