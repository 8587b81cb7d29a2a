/*
 * Picks a random power-up for the current track from weighted tables, works out how long an effect
 * lasts, and spawns or despawns pooled effect objects and pickup boxes. The probability tables,
 * the sprite-name table and the box-name table all share one order, indexed by (int)PropType - 3.
 * GenRandomProp reads GlobalData.PitchIdx, so that must already hold 1 to 4. Effects come from the
 * "Props" pool and boxes from the "PropBox" pool, and each must be returned to the pool it came
 * from.
 */
using System;
using UnityEngine;


public class PropsSystem : Singleton<PropsSystem>
{
    public const float Prop_Area = 30;
    public const string PoolName = "Props";

    public float shieldTime = 10f;

    /// <summary>
    /// Each table sums to 1.0 and holds one weight per power-up, in the same order as the box names
    /// in GetPropBox; GenRandomProp picks one table by track index 1 to 4.
    /// </summary>
    private float[] probability_normal1 = { 0.10f, 0.25f, 0.10f, 0.10f, 0.10f, 0.10f, 0.10f, 0.10f, 0.05f, 0.0f };
    private float[] probability_normal2 = { 0.10f, 0.20f, 0.10f, 0.15f, 0.10f, 0.10f, 0.10f, 0.10f, 0.05f, 0.0f };
    private float[] probability_sp1 = { 0.05f, 0.20f, 0.10f, 0.15f, 0.05f, 0.15f, 0.10f, 0.15f, 0.05f, 0.00f };
    private float[] probability_sp2 = { 0.2f, 0.30f, 0.00f, 0.15f, 0.00f, 0.20f, 0.15f, 0.00f, 0.00f, 0.00f };
    private string[] propsSpriteName = { "hudun_anniu", "huojian_anniu", "bingdong_anniu", "chongjibo_anniu", "dingci_anniu", "gouzhua_anniu", "genzhonghuojian_anniu", "dilei_anniu", "tiemen_anniu", "shijian_anniu"};

    /// <summary>
    /// Ice, Shield, Spike, SolidDoor and TimeStop start from 5 s and every other type from 0. The
    /// player's weapon time is added, then the total is scaled by (1 + addRatio). Example: Shield
    /// with weapon time 2 and addRatio 0.5 gives 7 + 3.5 = 10.5 s.
    /// </summary>
    public static float GetPropTime(PropType type, float addRatio)
    {
        float time = 0.0f;
        switch (type)
        {
            case PropType.Ice:
            case PropType.Shield:
            case PropType.Spike:
            case PropType.SolidDoor:
            case PropType.TimeStop:
                time = 5.0f;
                break;
            default:
                break;
        }

        time += Singleton<CarManager>.Instance.playerLevelData.GetWeaponTime();

        return time + time * addRatio;
    }

    /// <summary>
    /// PropType values start at 3, so subtracting 3 maps a type to its slot in the sprite table.
    /// </summary>
    public string GetSpriteName(PropType type)
    {
        return propsSpriteName[(int)type - 3];
    }

    /// <summary>
    /// The object is returned to the "Props" pool, so it must have been spawned from that pool by
    /// one of the Get methods below.
    /// </summary>
    public void DestoryProp(GameObject go)
    {
        PoolManager.Pools[PoolName].Despawn(go.transform);
    }

    public GameObject GetShield()
    {
        return PoolManager.Pools[PoolName].Spawn("Shield").gameObject;
    }

    public GameObject GetMissile()
    {
        return PoolManager.Pools[PoolName].Spawn("Missile").gameObject;
    }

    public GameObject GetSpike()
    {
        return PoolManager.Pools[PoolName].Spawn("Spike").gameObject;
    }

    public GameObject GetIce()
    {
        return PoolManager.Pools[PoolName].Spawn("Ice").gameObject;
    }
    public GameObject GetWave()
    {
        return PoolManager.Pools[PoolName].Spawn("Wave").gameObject;
    }

    public GameObject GetMine()
    {
        return PoolManager.Pools[PoolName].Spawn("Mine").gameObject;
    }
    public GameObject GetSeekMissile()
    {
        return PoolManager.Pools[PoolName].Spawn("SeekMissile").gameObject;
    }
    public GameObject GetClaw()
    {
        return PoolManager.Pools[PoolName].Spawn("Claw").gameObject;
    }

    /// <summary>
    /// With any other PitchIdx, probability stays null and the loop throws.
    /// </summary>
    public PropType GenRandomProp()
    {
        float[] probability = null;
        switch (GlobalData.PitchIdx)
        {
            case 1:
                probability = probability_normal1;
                break;
            case 2:
                probability = probability_normal2;
                break;
            case 3:
                probability = probability_sp1;
                break;
            case 4:
                probability = probability_sp2;
                break;
        }

        float roll = UnityEngine.Random.value;
        int idx = 0;

        float sum = 0.0f;
        // Walks the running total of weights until it reaches the random roll. Example with
        // normal1 and roll 0.30: 0.10 is too small, 0.35 is enough, so idx is 1. If rounding keeps
        // the sum below the roll, idx stays 0.
        for (int i = 0; i < 10; ++i)
        {
            sum += probability[i];
            if (sum >= roll)
            {
                idx = i;
                break;
            }
        }

        // Shifts back by 3 so that idx 0 maps to the first prop type.
        return (PropType)(idx + 3);
    }

    /// <summary>
    /// Spawns the pickup box for a type from the separate "PropBox" pool; names follow the
    /// probability-table order, and DestoryPropBox returns the box.
    /// </summary>
    public Transform GetPropBox(PropType type)
    {
        string[] propName = { "Prop_Shield", "Prop_Missile", "Prop_Ice", "Prop_Wave", "Prop_Spike", "Prop_Claw", "Prop_SeekMissile", "Prop_Mine", "Prop_SolidDoor", "Prop_TimeStop" };
        int idx = (int)type - 3;
        var box = PoolManager.Pools["PropBox"].Spawn(propName[idx]);
        return box;
    }

    public void DestoryPropBox(Transform t)
    {
        PoolManager.Pools["PropBox"].Despawn(t);
    }

}
