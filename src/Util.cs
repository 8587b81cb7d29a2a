/*
 * Counts app launches in PlayerPrefs. The first read in each run adds one and stores it, and later
 * reads return the cached value.
 */
using UnityEngine;

public static class Util 
{
	private static int _openGameCnt = -1;
	
	public static int OpenGameCnt
	{
		get 
		{
			if (_openGameCnt == -1) 
			{
				// A missing key reads 0, so the first launch gives 1.
				_openGameCnt = PlayerPrefs.GetInt("OpenGameCnt");
				Debug.LogError("OpenGameCnt: " + _openGameCnt);
				PlayerPrefs.SetInt("OpenGameCnt", ++_openGameCnt);
			}
			
			return _openGameCnt;
		}
	}
}
