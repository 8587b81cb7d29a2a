/*
 * Holds one row of achievement category data and loads every row from a CSV file through CSVReader
 * into an array.
 */
using UnityEngine;
using System;

[Serializable]
public class AchievementTypeData
{
    public int    category;
    public string title;
    public string type;

    public AchievementTypeData(){}
    
    public static AchievementTypeData[] LoadData()
    {
        return CSVReader.GetObects(typeof(AchievementTypeData), "Assets/csv/achievement-class.csv") as AchievementTypeData[];
    }
}
