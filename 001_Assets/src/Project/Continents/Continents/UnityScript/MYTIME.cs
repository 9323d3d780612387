/*
 * Counts down a window of block seconds in one of two modes: with rate at zero CheckEnd compares
 * the clock with end, otherwise it waits for Get_TimeScale to run its scale from 1 down to 0.
 * Set_Block only stores the length, so Start must run before checks mean anything; a negative
 * block never ends. Pause stores the time left and Continue opens a new window of that length.
 */
using System;
using UnityEngine;

[Serializable]
public class MYTIME
{
    public float start;
    public float end;
    public float block;
    public float scale;
    public float rate;
    public float preTime;
    public float lastTime;
    public bool bStart;
    public bool bPause;
    public float remain;
    public MyTimeState EndState = MyTimeState.NoStart;

    public virtual void Assign(MYTIME src)
    {
        start = src.start;
        end = src.end;
        block = src.block;
        scale = src.scale;
        rate = src.rate;
        preTime = src.preTime;
        lastTime = src.lastTime;
        bStart = src.bStart;
        EndState = src.EndState;
    }

    public virtual void Set_Block(float value, bool bstart)
    {
        bStart = bstart;
        block = value;
    }

    public virtual void Set_Block(float value)
    {
        Set_Block(value, false);
    }

    public virtual void Start(float time)
    {
        start = time;
        preTime = time;
        end = time + block;
        scale = 1f;
        bStart = true;
        EndState = MyTimeState.NoLoop;
        remain = block;
    }

    public virtual void Start()
    {
        Start(Time.time);
    }

    public virtual void GoEnd()
    {
        end = Time.time;
    }

    /// <summary>
    /// Reports End only on the call that first sees the end, clearing bStart; later calls return
    /// EndState (NoLoop after Start) unless reSet restarted the timer.
    /// </summary>
    public virtual MyTimeState CheckEnd(bool reSet, float nowtime)
    {
        if (block < 0f)
        {
            return bStart ? MyTimeState.NoEnd : MyTimeState.NoStart;
        }
        if (bPause)
        {
            return MyTimeState.NoEnd;
        }
        if (rate != 0f)
        {
            if (Get_TimeScale(nowtime) == 0)
            {
                if (!bStart)
                {
                    return EndState;
                }
                bStart = false;
                if (reSet)
                {
                    // The scale path restarts from the live clock, not from nowtime.
                    Start();
                }
                return MyTimeState.End;
            }
        }
        else if (nowtime >= end)
        {
            if (!bStart)
            {
                return EndState;
            }
            bStart = false;
            if (reSet)
            {
                Start(nowtime);
            }
            return MyTimeState.End;
        }
        return MyTimeState.NoEnd;
    }

    public virtual MyTimeState CheckEnd(bool reSet = false)
    {
        return CheckEnd(reSet, Time.time);
    }

    public virtual float Get_Duration(float nowTime)
    {
        float elapsed = nowTime - start;
        // Capped at block so an overrun timer reports the full window.
        if (elapsed > block)
        {
            elapsed = block;
        }
        return elapsed;
    }

    public virtual float GetRemain(float nowTime)
    {
        float remaining = end - nowTime;
        if (remaining < 0f)
        {
            remaining = 0f;
        }
        return remaining;
    }

    /// <summary>
    /// Each call lowers scale by the elapsed time over block*(1-rate): with block 2 and rate 0.5
    /// the divisor is 1, so scale reaches 0 after one second. A rate of 1 or more ends the timer at
    /// once and clears rate.
    /// </summary>
    public virtual float Get_TimeScale(float nowTime)
    {
        if (bPause)
        {
            preTime = nowTime;
            return scale;
        }
        if (bStart)
        {
            if (rate >= 1f)
            {
                rate = 0f;
                GoEnd();
                return 0f;
            }
            if (block < 0f)
            {
                return 1f;
            }
            scale -= (nowTime - preTime) / (block * (1f - rate));
            preTime = nowTime;
            if (scale <= 0f)
            {
                scale = 0f;
            }
            return scale;
        }
        return 0f;
    }

    public virtual void Pause(float nowTime)
    {
        if (bStart)
        {
            bPause = true;
            // Only a running timer can pause; the time left is kept for Continue.
            remain = end - nowTime;
        }
    }

    public virtual void Continue()
    {
        Continue(Time.time);
    }

    public virtual void Continue(float time)
    {
        if (bStart)
        {
            bPause = false;
            start = time;
            preTime = time;
            end = time + remain;
        }
    }
}
