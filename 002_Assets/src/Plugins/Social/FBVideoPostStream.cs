/// <summary>
/// Post stream for sharing a video file with title and description.
/// </summary>
public class FBVideoPostStream : IFBPostStream
{
    public string VideoFilePath;
    public string Title;
    public string Description; //USE THIS in market build for User Generated Content(UGC) only!

    #region Serialize & Deserialize
    /// <summary>
    /// Always three fields with two separators, and null fields become empty. For example, path
    /// "a.mp4", no title and description "d" give "a.mp4", separator, separator, "d".
    /// </summary>
    public override string ToString()
    {
        return (string.IsNullOrEmpty(VideoFilePath) ? string.Empty : VideoFilePath) +
               string.Format("{0}{1}", m_separator0, string.IsNullOrEmpty(Title) ? string.Empty : Title) +
               string.Format("{0}{1}", m_separator0, string.IsNullOrEmpty(Description) ? string.Empty : Description);
    }

    /// <summary>
    /// U+FFFF is a Unicode noncharacter, so ordinary text fields are not expected to contain it.
    /// </summary>
    private static string m_separator0 = new string(new char[] { (char)0xFFFF });
    #endregion
}
