/*
 * Holds the parts of a post and serializes them into one delimited string. ToString writes each
 * non-null field as its FBParamType code character followed by its text, and joins the fields with
 * the 0xFFFF character. Clone builds an independent copy with fresh lists and keeps at most one
 * action, which matches the single action that ToString writes.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Post stream with link, picture, source, texts, properties and one action.
/// </summary>
public class FBPostStream : IFBPostStream, ICloneable
{
    public string LinkURL;
    public string PictureURL;
    public string SourceURL;
    public string Name;
    public string Caption;
    public string Description;

    /// <summary>
    /// Each row is a key and a value, optionally followed by a link for the value.
    /// </summary>
    private List<string[]> m_Properties = new List<string[]>();
    private List<string[]> m_Actions = new List<string[]>();

    public void AddProperty(string keyText, string valueText)
    {
        m_Properties.Add(new string[] { keyText, valueText });
    }

    public void AddProperty(string keyText, string valueText, string valueLinkURL)
    {
        m_Properties.Add(new string[] { keyText, valueText, valueLinkURL });
    }

    public void ClearProperties()
    {
        m_Properties.Clear();
    }

    public void AddAction(string nameText, string linkURL)
    {
        m_Actions.Add(new string[] { nameText, linkURL });
    }

    public void ClearActions()
    {
        m_Actions.Clear();
    }

    public object Clone()
    {
        FBPostStream clone = new FBPostStream();
        clone.LinkURL = LinkURL;
        clone.PictureURL = PictureURL;
        clone.SourceURL = SourceURL;
        clone.Name = Name;
        clone.Caption = Caption;
        clone.Description = Description;

        foreach (string[] property in m_Properties)
        {
            // Rows are rebuilt through AddProperty, so the clone gets its own arrays. AddProperty
            // only ever creates rows of length 2 or 3.
            switch (property.Length)
            {
                case 2:
                    clone.AddProperty(property[0], property[1]);
                    break;
                case 3:
                    clone.AddProperty(property[0], property[1], property[2]);
                    break;
            }
        }

        //Only one action is supported.
        foreach (string[] action in m_Actions)
        {
            if (action.Length == 2)
            {
                clone.AddAction(action[0], action[1]);
                break;
            }
        }

        return clone;
    }

    #region Serialize
    public override string ToString()
    {
        List<string> parameters = new List<string>();
        // A null field is skipped entirely, but an empty string still emits its code character.
        if (LinkURL != null)
            parameters.Add(string.Format("{0}{1}", (char)FBParamType.Link, LinkURL));
        if (PictureURL != null)
            parameters.Add(string.Format("{0}{1}", (char)FBParamType.Picture, PictureURL));
        if (SourceURL != null)
            parameters.Add(string.Format("{0}{1}", (char)FBParamType.Source, SourceURL));
        if (Name != null)
            parameters.Add(string.Format("{0}{1}", (char)FBParamType.Name, Name));
        if (Caption != null)
            parameters.Add(string.Format("{0}{1}", (char)FBParamType.Caption, Caption));
        if (Description != null)
            parameters.Add(string.Format("{0}{1}", (char)FBParamType.Description, Description));

        if (m_Properties.Count > 0)
        {
            List<string> properties = new List<string>();
            foreach (string[] property in m_Properties)
            {
                properties.Add(string.Join(m_separator2, property));
            }
            // Rows are joined with 0xFFFE and the items within a row with 0xFFFD. For example,
            // {"k","v"} and {"a","b"} become code 7, k, 0xFFFD, v, 0xFFFE, a, 0xFFFD, b.
            parameters.Add(string.Format("{0}{1}", (char)FBParamType.Properties, string.Join(m_separator1, properties.ToArray())));
        }

        //Only one action is supported.
        foreach (string[] action in m_Actions)
        {
            // The action's name and link are joined with 0xFFFE, and only the first action is
            // written.
            parameters.Add(string.Format("{0}{1}", (char)FBParamType.Actions, string.Join(m_separator1, action)));
            break;
        }

        // For example, Name "Hi" and Caption "C" yield code 4, Hi, 0xFFFF, code 5, C.
        return string.Join(m_separator0, parameters.ToArray());
    }

    private static string m_separator0 = new string(new char[] { (char)0xFFFF });
    private static string m_separator1 = new string(new char[] { (char)0xFFFE });
    private static string m_separator2 = new string(new char[] { '\uFFFD' });
    #endregion

    /// <summary>
    /// Each value becomes the leading character of a serialized parameter, so changing one changes
    /// the output format.
    /// </summary>
    private enum FBParamType
    {
        Link = 1,
        Picture = 2,
        Source = 3,
        Name = 4,
        Caption = 5,
        Description = 6,
        Properties = 7,
        Actions = 8,
    }
}
