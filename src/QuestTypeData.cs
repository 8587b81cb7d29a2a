/*
 * Loads quest text templates from quest-class.csv; each is a format string filled with a quest's
 * target count.
 */
using System;
using UnityEngine;

[Serializable]
public class QuestTypeData {
    public string quest;

    public static QuestTypeData[] LoadData()
    {
        return (QuestTypeData[])CSVReader.GetObects(typeof(QuestTypeData), @"Assets/csv/quest-class.csv");
    }
}
