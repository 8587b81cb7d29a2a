/*
 * A row of equip_decor.csv; LoadData passes the type and path to CSVReader and casts its result to
 * an array.
 */
using UnityEngine;

[System.Serializable]
public class DecorData
{
    public string name;
    public int hp;
    public int speed;
    public int max_fuel;
    public int bp;
    public int cost;
    public int unit;
    public string special;

    public static DecorData[] LoadData()
    {
        return (DecorData[])CSVReader.GetObects(typeof(DecorData), "Assets/csv/equip_decor.csv");
    }

}
