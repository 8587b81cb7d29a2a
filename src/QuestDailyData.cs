/*
 * One row of the daily quest table: a 1-based quest-type id, a target count and a coin reward.
 */
using System;
using UnityEngine;

[Serializable]
public class QuestDailyData {
    public int type;
    public int value;
    public int reward;

    public static QuestDailyData[] LoadData()
    {
        return (QuestDailyData[])CSVReader.GetObects(typeof(QuestDailyData), @"Assets/csv/quest-daily.csv");
    }
}
