using UnityEngine;

/// <summary>The match scene's prop pickups: four points around the centre, each with its trigger.</summary>
public static partial class GameStart
{
    static void BuildPickups()
    {
        for (int i = 0; i < 4; i++)
        {
            GameObject pos = Child(null, "PropPos" + i, false);
            pos.transform.position = new Vector3(i % 2 == 0 ? -PropsSystem.Prop_Area : PropsSystem.Prop_Area, 1f, i < 2 ? -PropsSystem.Prop_Area : PropsSystem.Prop_Area);
            PropPos_final propPos = pos.AddComponent<PropPos_final>();
            propPos.trigger = Child(pos.transform, "trigger");
            propPos.trigger.transform.localPosition = Vector3.zero;
            propPos.trigger.AddComponent<PropTrigger>();
            pos.SetActive(true);
        }
    }
}
