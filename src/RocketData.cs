/*
 * One rocket's stats and price as read from equip_rocket.csv; LoadData returns that file's rows as
 * RocketData objects.
 */
using UnityEngine;

[System.Serializable]
public class RocketData
{
    public string name;
    public int hp;
    public int speed;
    public int max_fuel;
    public int bp;
    public int cost;
    public int unit;
    public string special;

    public static RocketData[] LoadData()
    {
        return (RocketData[])CSVReader.GetObects(typeof(RocketData), "Assets/csv/equip_rocket.csv");
    }

}
