/*
 * Holds one CSV row of name, bp, cost and unit, and LoadData reads every row through CSVReader.
 */
using System;

[Serializable]
public class FireData
{
    public string name;
    public int bp;
    public int cost;
    public int unit;

    public static FireData[] LoadData()
    {
        return (FireData[])CSVReader.GetObects(typeof(FireData), "Assets/csv/equip_color.csv");
    }
}
