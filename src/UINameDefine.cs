/*
 * Static lookup tables of team logo sprites, default player names and small logo sprites, read by
 * index; each holds three entries, so only indices 0 to 2 are valid and others throw.
 */
using UnityEngine;


public class UINameDefine {
    //DuibiaoPic
    public static string[] myTeamSprites = {"m1", "m2", "m3"};
    //Player name default
    public static string[] playerNameDefault = { "A.K", "Microwave", "Captain" };
    public static string[] myTeamSmallSprites = { "duibiaoxiaotu1", "duibiaoxiaotu2", "duibiaoxiaotu3" };
    public static string GetMyTeamLogoName(int idx)
    {
        return myTeamSprites[idx];
    }
    public static string GetMyName(int idx)
    {
        return playerNameDefault[idx];
    }
    public static string GetMyTeamSmallLogo(int idx)
    {
        return myTeamSmallSprites[idx];
    }
}
