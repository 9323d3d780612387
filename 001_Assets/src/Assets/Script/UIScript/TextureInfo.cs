/*
 * Holds an integer rectangle: x and y position, width and height.
 */
using System;

[Serializable]
public class TextureInfo
{
	public int x;
	public int y;
	public int width;
	public int height;
}
