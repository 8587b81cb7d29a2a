using UnityEngine;

/// <summary>
/// What the match's missing car and prop prefabs carry that the code relies on (the cars' tag, index, body, weight
/// and the trigger that reports their crashes; the projectiles' and the mine's colliders), and the prop pickups: four
/// points around the centre.
/// </summary>
public static partial class GameStart
{
    static void BuildProps()
    {
        for (int i = 0; i < GlobalDefine.TOTAL_CARS; i++)
        {
            GameObject car = (GameObject)Resources.Load("Cars/Car0" + (i + 1));
            car.tag = "Car";
            car.GetComponent<RGKCar_Setup>().carIndex = i;
            car.GetComponent<SphereCollider>().radius = 2f;
            car.GetComponent<Rigidbody>().mass = 1000f;
            GameObject trigger = car.transform.Find("CarTrigger").gameObject;
            trigger.layer = CarTriggerLayer;
            trigger.GetComponent<SphereCollider>().isTrigger = true;
            trigger.GetComponent<SphereCollider>().radius = 2.5f;
            trigger.GetComponent<CarTrigger>();
        }
        foreach (string prop in new[] { "Missile", "SeekMissile", "Claw", "Mine" })
        {
            ((GameObject)Resources.Load(prop)).GetComponent<SphereCollider>().isTrigger = prop == "Mine";
        }
        for (int i = 0; i < 4; i++)
        {
            GameObject pos = Child(null, "PropPos" + i, false);
            pos.transform.position = new Vector3(i % 2 == 0 ? -PropsSystem.Prop_Area : PropsSystem.Prop_Area, 1f, i < 2 ? -PropsSystem.Prop_Area : PropsSystem.Prop_Area);
            PropPos_final propPos = pos.AddComponent<PropPos_final>();
            propPos.trigger = Child(pos.transform, "trigger");
            propPos.trigger.transform.localPosition = Vector3.zero;
            propPos.trigger.AddComponent<SphereCollider>().isTrigger = true;
            propPos.trigger.AddComponent<PropTrigger>();
            pos.SetActive(true);
        }
    }
}
