/*
 * Player level table read from playerlevel.csv. Each row adds one bonus of one kind, and LoadData
 * turns those per-level additions into running totals. The Get methods then read the total for one
 * kind. The bp column is made cumulative in the same pass.
 */
using UnityEngine;

[System.Serializable]
public class PlayerLevelData 
{
    public int next_exp;
    
    //---------------------
    public int tpye;// 1-每局起始超级燃料，2-Hp恢复量，3-复活时间，4-超级燃料上限，5-武器伤害加成，6-武器时间加成，7-燃料恢复速度，8-金币奖励加成
    public int bp;
    public float v;
    public string content;
    public float[] typeValue = new float[8];
    public static PlayerLevelData[] LoadData()
    {
        PlayerLevelData[] datas = (PlayerLevelData[])CSVReader.GetObects(typeof(PlayerLevelData), "Assets/csv/playerlevel.csv");
        int bp = 0;
        for (int i = 0; i < datas.Length; i++)
        {
            // Each row starts from the previous row's totals and adds its own v to slot tpye-1. If
            // row 0 has type 2, v 5, and row 1 has type 2, v 3, then row 1's HP recovery is 8.
            // tpye must be in 1 to 8.
            if (i != 0)
                System.Array.Copy(datas[i - 1].typeValue, datas[i].typeValue, datas[i].typeValue.Length);
            int type = datas[i].tpye;
            datas[i].typeValue[type - 1] += datas[i].v;
            bp+=datas[i].bp;
            // bp becomes a running sum; rows with bp 10 and 15 end up with 10 and 25.
            datas[i].bp = bp;
        }
        
        return datas;
    }
    public float GetInitFuel()
    {
        return typeValue[0];
    }
    public float GetHpRecover()
    {
        return typeValue[1];
    }
    public float GetReviveTime()
    {
        return typeValue[2];
    }
    public float GetMaxFuel()
    {
        return typeValue[3];
    }
    public float GetWaponDamage()
    {
        return typeValue[4];
    }
    public float GetWeaponTime()
    {
        return typeValue[5];
    }
    public float GetFuelRecover()
    {
        return typeValue[6];
    }
    public float GetCoinGet()
    {
        return typeValue[7];
    }
}
