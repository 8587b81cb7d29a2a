/*
 * One row of the weapon CSV: shop text, a price, and a currency where unit 0 means coins and any
 * other value means gems.
 */
using System;

[Serializable]
public class WeaponData
{
	public string name;
	public string describe;
	public int cost;
	public int unit;
	
	public static WeaponData[] LoadData()
	{
		return (WeaponData[])CSVReader.GetObects(typeof(WeaponData),"Assets/csv/weapon.csv");
	}
}
