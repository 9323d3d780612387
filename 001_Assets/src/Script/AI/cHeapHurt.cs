/*
 * Serializable data pair of two integers, area and heap.
 */
using UnityEngine;

[System.Serializable]
public class cHeapHurt
{
	public int area;
	public int heap;
}
