/*
 * Splits Text_Original into pages that fit Text_Bounds by measuring the GUIText's screen rect as
 * text is appended. WrappingText adds words one at a time, or characters for a single overlong
 * word. Wrap moves the last piece onto a new line when the width is exceeded, and Feed closes a
 * page into PageText when the height is exceeded. Update reruns SetWrap whenever the bounds size
 * changes, and ToNext, ToPre and GetPageText walk the pages through nowPage.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public partial class WrapFeedText : MonoBehaviour
{
	public Rect Text_Bounds;
	public string Text_Original;//要被 wrap 的完整文字
	public Rect tmpRect;
	List<string> PageText;
	private int nowPage;
	private float tmpw,tmph;
	public WrapFeedText()
	{
		PageText = new List<string>();
	}

	public virtual void Awake ()
	{
		if(guiText == null)
			Debug.LogWarning("***- This gameObject has no GUIText Component : " + gameObject + " -***");
	}
	
	public virtual void Start (){}
	public virtual void Update ()
	{
		// tmpw and tmph start at 0, so the first Update with nonzero bounds does the initial wrap.
		if((tmpw != Text_Bounds.width || tmph != Text_Bounds.height))
		{
			SetWrap(Text_Bounds.width,Text_Bounds.height,Text_Original);
			
		}
		tmpRect = guiText.GetScreenRect();
	}
	
	public virtual void Init ()
	{
		guiText.text  = string.Empty;
		PageText.Clear();
		nowPage = 0;
	}
	public virtual void SetWrap (float w, float h, string text)
	{
		Init();
		
		Text_Original = text;
		Text_Bounds.width = w;
		Text_Bounds.height = h;
		
		WrappingText(text);
		
		tmpw = w;
		tmph = h;
	}
	public virtual int ToNext ()
	{
		if(nowPage+1 < PageText.Count)
			nowPage++;
		return nowPage;
	}
	public virtual int ToPre ()
	{
		if(nowPage -1 >=0)
			nowPage--;
		return nowPage;
	}
	/// <summary>
	/// Throws when PageText is empty, for example before any wrap has run.
	/// </summary>
	public virtual string GetPageText ()
	{
		return PageText[nowPage];
	}
	public virtual string GetPageText (int page)
	{
		return (page<PageText.Count)? PageText[page] : string.Empty;
	}
	public virtual List<string> GetAllPageText ()
	{
		return PageText;
	}
	/// <summary>
	/// Cuts word's length off the end of the text and re-adds the word after a newline, so word
	/// must be the text just appended.
	/// </summary>
	private void Wrap(string word)
	{
		guiText.text = guiText.text.Substring(0,guiText.text.Length - word.Length);
		guiText.text += "\n" + word;
	}
	private void Feed(string word)
	{
		// Stores everything before the trailing word as a page and starts the next page with that
		// word, minus its leading spaces; with an empty word the whole text becomes the page.
		PageText.Add(guiText.text.Substring(0,guiText.text.Length - word.Length));
		guiText.text = word.TrimStart(" "[0]);
	}
	private void WrappingText(string text)
	{
		string[] textString = text.Split(" "[0]);
		
		if(textString.Length == 1)
		{
			guiText.text = textString[0];
			//Single word text
			if(guiText.GetScreenRect().width > Text_Bounds.width)
			{
				guiText.text = string.Empty;
				
				for(int j = 0 ; j < textString[0].Length; j++)
				{
					guiText.text += textString[0][j];
					
					if(guiText.GetScreenRect().width > Text_Bounds.width)
						Wrap(string.Empty + textString[0][j]);				
					if(guiText.GetScreenRect().height > Text_Bounds.height)
						Feed(string.Empty + textString[0][j]);
					
				
				}
			}
		}
		else
		{
			for(int i = 0 ; i < textString.Length ; i++)
			{
				string tmp = null;
				if(i == 0)
					tmp = textString[0];
				else
					tmp = " " + textString[i];
				
				guiText.text += tmp;
				
				if(guiText.GetScreenRect().width > Text_Bounds.width)
					Wrap(textString[i]);
					
				if(guiText.GetScreenRect().height > Text_Bounds.height)
					Feed(textString[i]);
			}
			
		}
		// Flushes the last, partly filled page.
		Feed(string.Empty);
	}
	
	public virtual void Main (){}
}
