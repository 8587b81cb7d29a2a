/*
 * One AI driver: its name and the 1-based car, tyre and rocket it drives, with its ornament (0 for
 * none). Rows 3t to 3t+2 make opponent team t; rows 30 to 35 are the player's teammates, two for
 * each team logo.
 */
using UnityEngine;

[System.Serializable]
public class TeamMemberData
{
    public string name;
    public int equip_car;
    public int equip_tyre;
    public int equip_rocket;
    public int equip_decor;

    public static TeamMemberData[] LoadData()
    {
        return (TeamMemberData[])CSVReader.GetObects(typeof(TeamMemberData), "Assets/csv/teammember.csv");
    }

}
