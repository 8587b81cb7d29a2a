// Stand-in for the game's page and button analytics helper (the analytics service is not here): each call prints a line.
using UnityEngine;

public static class MyTool
{
	public static void btnClick (string button, string page) { Debug.Log("[Analytics] button " + button + " on page " + page); }

	public static void pageToPage (string from, string to, string seconds) { Debug.Log("[Analytics] page " + from + " -> " + to + " after " + seconds + " s"); }
}
