/*
 * Spreads a total amount over a time span: Init arms it, Get returns each frame's share and
 * GetRemain flushes the rest once.
 */
using System;
using UnityEngine;

[Serializable]
public class AI_VALUE_INT
{
    public int total;
    public int heap;
    public float time;
    public float speed;
    public bool enabled;

    public virtual void Init(int total, float time)
    {
        this.total = Mathf.Abs(total);
        this.time = time;
        speed = this.total / time;
        heap = 0;
        enabled = true;
    }

    public virtual int Get()
    {
        if (!enabled)
        {
            return 0;
        }
        // At least 1 per frame before trimming; the slice that overshoots total is cut back and
        // then stops the counter.
        int amount = (int)(speed * Time.deltaTime);
        amount = Mathf.Max(amount, 1);
        heap += amount;
        if (heap > total)
        {
            amount -= heap - total;
            enabled = false;
        }
        return amount;
    }

    public virtual int GetRemain()
    {
        if (!enabled)
        {
            return 0;
        }
        enabled = false;
        return (total - heap);
    }
}
