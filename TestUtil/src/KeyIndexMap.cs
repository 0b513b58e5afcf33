/*
 * Holds a static string-to-int dictionary that stays null until assigned.
 */
using System.Collections.Generic;

internal class KeyIndexMap
{
	internal static Dictionary<string, int> NameToIndex;
}
