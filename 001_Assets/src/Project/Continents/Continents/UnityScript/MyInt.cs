using System;

[Serializable]
public class MyInt
{
    public int Value;

    public virtual int Decrease(int Delta)
    {
        int num = Delta;
        Value -= Delta;
        if (Value <= 0)
        {
            num = Delta + Value;
            Value = 0;
        }
        return num;
    }
}
