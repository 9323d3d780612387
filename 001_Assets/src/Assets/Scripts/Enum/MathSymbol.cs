/*
 * Comparison operators numbered from 1; max follows LessEqual, so it equals 4.
 */
using UnityEngine;
public enum MathSymbol
{
	Equal = 1,
	BigEqual = 2,
	LessEqual = 3,
	max ,
}
