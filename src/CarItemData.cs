/*
 * Holds one car's stats from the equip_car CSV; LoadData reads every row into an array through
 * CSVReader.
 */
using UnityEngine;

[System.Serializable]
public class CarItemData 
{
    public string name;
    public int hp;
    public int speed;
    public int max_fuel;
    public int s_fuel;
    public int bp;
    public int cost;
    public int unit;
    public string special;

    public static CarItemData[] LoadData()
    {
        return (CarItemData[])CSVReader.GetObects(typeof(CarItemData), "Assets/csv/equip_car.csv");
    }

}
