/*
 * Holds one line of dialog: its role, loud flag, name and text.
 */
using System;

[Serializable]
public class DialogInfo
{
	public string role;
	public bool loud;
	public string name;
	public string text;
}
