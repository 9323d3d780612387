/*
 * Holds an int that Decrease clamps at zero, returning the amount actually removed.
 */
using System;

[Serializable]
public class MyInt
{
    public int Value;

    public virtual int Decrease(int Delta)
    {
        int removed = Delta;
        Value -= Delta;
        if (Value <= 0)
        {
            removed = Delta + Value;
            Value = 0;
        }
        return removed;
    }
}
