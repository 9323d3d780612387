/*
 * Types a label's text out character by character, page by page. SetText splits the text into
 * pages, each Play starts the next page, Update reveals it over time and tells eventReceiver when
 * the page is full, and GoEnd shows the rest of the page at once.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class UILabelTextShow : MonoBehaviour
{
    public UILabel label;
    public float delayTime = 0.2f;
    public float limitTime;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public bool supportPage;
    public List<string> pageText = new List<string>();
    public int page;
    public string showText;
    private float mStartTime;
    private int offest;

    public virtual void Awake()
    {
        if (label == null)
        {
            label = (UILabel)gameObject.GetComponent(typeof(UILabel));
        }
        label.text = string.Empty;
    }

    public virtual void Main()
    {
    }

    public virtual void Play()
    {
        mStartTime = Time.time;
        // With no page left the call changes nothing but the start time.
        if (page >= pageText.Count)
        {
            return;
        }
        showText = pageText[page];
        page = page + 1;
        if (limitTime > 0)
        {
            // Spreads the page over limitTime: 3 s for 60 characters gives 0.05 s per character.
            delayTime = limitTime / showText.Length;
        }
        offest = 0;
        label.text = string.Empty;
        enabled = true;
    }

    public virtual void GoEnd()
    {
        label.text = showText;
        // Setting offest to the length lets the next Update send the finished message.
        offest = showText.Length;
    }

    // one more character for each delayTime since Play; a whole page tells eventReceiver once (offest then
    // passes the end), and the last page turns the show off, so that the next tap moves on
    public virtual void Update()
    {
        if (offest < showText.Length)
        {
            offest = Mathf.Min((int)((Time.time - mStartTime) / delayTime), showText.Length);
            label.text = showText.Substring(0, offest);
        }
        else if (offest == showText.Length)
        {
            offest = offest + 1;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
            }
            if (page >= pageText.Count)
            {
                enabled = false;
            }
        }
    }

    public virtual bool IsPageEnd()
    {
        return offest >= showText.Length;
    }

    public virtual void SetText(string text)
    {
        pageText.Clear();
        page = 0;
        if (supportPage)
        {
            // maxLineCount 0 lifts the line limit so processedText holds every wrapped line; the
            // old limit is restored right after.
            int maxLines = label.maxLineCount;
            label.maxLineCount = 0;
            label.text = text;
            string processedText = label.processedText;
            char[] separator = new char[1];
            separator[0] = '\n';
            string[] lines = processedText.Split(separator);
            label.maxLineCount = maxLines;
            string pageContent = string.Empty;
            int lineCount = 0;
            for (int i = 0; i < lines.Length; i++)
            {
                pageContent = RuntimeServices.op_Addition(pageContent, lines[i]);
                pageContent = RuntimeServices.op_Addition(pageContent, "\n");
                lineCount++;
                // Lines are grouped maxLines to a page, each ending with a newline: 5 lines with
                // maxLines 2 give pages of 2, 2 and 1 lines. A maxLines of 0 puts one line on each
                // page.
                if (lineCount >= maxLines)
                {
                    lineCount = 0;
                    pageText.Add(pageContent);
                    pageContent = string.Empty;
                }
            }
            if (pageContent.Length > 0)
            {
                pageText.Add(pageContent);
            }
        }
        else
        {
            pageText.Add(text);
        }
    }
}
