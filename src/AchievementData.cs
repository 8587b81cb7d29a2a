/*
 * One CSV row per achievement: three targets, their matching rewards and a reward unit, loaded as
 * an array.
 */
using System;

[Serializable]
public class AchievementData
{
	public int v1;

	public int v2;

	public int v3;

	public int r1;

	public int r2;

	public int r3;

	public int unit;

	public static AchievementData[] LoadData()
	{
		return (AchievementData[])CSVReader.GetObects(typeof(AchievementData), "Assets/csv/achievement.csv");
	}
}
