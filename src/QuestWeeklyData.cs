/*
 * One row of the weekly quest table: a 1-based quest-type id, a target count and a coin reward.
 */
using System;
using UnityEngine;

[Serializable]
public class QuestWeeklyData {
    public int type;
    public int value;
    public int reward;

    public static QuestWeeklyData[] LoadData()
    {
        return (QuestWeeklyData[])CSVReader.GetObects(typeof(QuestWeeklyData), @"Assets/csv/quest-weekly.csv");
    }
}
