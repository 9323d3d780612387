using System;

/// <summary>
/// A plain id and text pair, serializable so Unity can store it in inspector fields and lists.
/// </summary>
[Serializable]
public class S_TIPS
{
    public int id;
    public string text;
}
