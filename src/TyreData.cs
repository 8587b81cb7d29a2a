/*
 * One tyre's stats and price as read from equip_tyre.csv; LoadData returns that file's rows as
 * TyreData objects.
 */
using UnityEngine;

[System.Serializable]
public class TyreData
{
    public string name;
    public int hp;
    public int speed;
    public int max_fuel;
    public int bp;
    public int cost;
    public int unit;
    public string special;

    public static TyreData[] LoadData()
    {
        return (TyreData[])CSVReader.GetObects(typeof(TyreData), "Assets/csv/equip_tyre.csv");
    }

}
