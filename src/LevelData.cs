/*
 * One story level: the AI cars' health and speed, and its three opponents as 1-based rows of the
 * team member table.
 */
using UnityEngine;

[System.Serializable]
public class LevelData
{
    public int levelhp;
    public int levelspeed;
    public int npc1;
    public int npc2;
    public int npc3;

    public static LevelData[] LoadData()
    {
        return (LevelData[])CSVReader.GetObects(typeof(LevelData), "Assets/csv/level.csv");
    }

}
