/*
 * Row type for chapter text, rewards and colour; LoadData reads every row of the chapter CSV
 * through CSVReader into an array.
 */
using UnityEngine;

[System.Serializable]
public class ChapterData
{	
	public string title;
	public string content;
	public int gold;
	public int coin;
	public float color_r;
	public float color_g;
	public float color_b;
	
	public static ChapterData[] LoadData()
	{
		return (ChapterData[]) CSVReader.GetObects(typeof(ChapterData),"Assets/csv/chapter.csv");
	}
}
