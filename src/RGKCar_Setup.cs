/*
 * A car's build: its stats and its wheels. SetUpCar sums the stats of the player's car, wheels,
 * rocket and ornament from the tables; SetAIData sets an AI car's blood and speed. The fitted
 * parts' models and the fires are art only. A car without wheel children gets four.
 */
using UnityEngine;

public class RGKCar_Setup : MonoBehaviour
{
    [System.Serializable]
    public class EngineSettings
    {
        public float LimitSpeedTo = 100f;
        public float LimitNoSpeedTo = 150f;
    }

    [System.Serializable]
    public class WheelSettings
    {
        public float MaxSteeringAngle = 30f;
    }

    [System.Serializable]
    public class MiscSettings
    {
        public float flagOffsetY = 3f;
    }

    public int carIndex;
    public CarSize carSize;
    public float carBlood = 1000f;
    public float initFuel = 100f;
    public float maxFuel = 400f;
    public float steerHelper = 1f;
    public Transform carHeadPos;
    public Vector3 centerOfMass;
    public RGKCar_Wheel[] Wheels;
    public EngineSettings EngineData = new EngineSettings();
    public WheelSettings WheelData = new WheelSettings();
    public MiscSettings MiscFX = new MiscSettings();

    void Awake()
    {
        if (Wheels == null || Wheels.Length == 0)
        {
            Wheels = GetComponentsInChildren<RGKCar_Wheel>();
        }
        if (Wheels.Length == 0)
        {
            Wheels = new RGKCar_Wheel[4];
            for (int i = 0; i < Wheels.Length; i++)
            {
                GameObject wheel = new GameObject("Wheel" + i);
                wheel.transform.parent = transform;
                wheel.transform.localPosition = Vector3.zero;
                Wheels[i] = wheel.AddComponent<RGKCar_Wheel>();
            }
        }
    }

    public void SetUpCar(int wheelID, int ventID, int orID, bool isPlayer)
    {
        if (!isPlayer)
        {
            return;
        }
        CarItemData car = CSVData.instance.carItemData[carIndex];
        TyreData tyre = CSVData.instance.tyreData[wheelID - 1];
        RocketData rocket = CSVData.instance.rocketData[ventID - 1];
        int hp = car.hp + tyre.hp + rocket.hp;
        int speed = car.speed + tyre.speed + rocket.speed;
        int fuel = car.max_fuel + tyre.max_fuel + rocket.max_fuel;
        if (orID > 0)
        {
            DecorData decor = CSVData.instance.decorData[orID - 1];
            hp += decor.hp;
            speed += decor.speed;
            fuel += decor.max_fuel;
        }
        carBlood = hp;
        EngineData.LimitSpeedTo = speed;
        maxFuel = fuel;
        initFuel = car.s_fuel;
    }

    public void SetUpShowingCar(int wheelID, int ventID, int orID, bool showEffect)
    {
        // Fitting the parts' models and their engine fire is art only.
    }

    public void SetAIData(float blood, float speed)
    {
        carBlood = blood;
        EngineData.LimitSpeedTo = speed;
    }

    public void LoadSkidMarks()
    {
        // Skid marks are art only.
    }

    public void SetCenterOfMass()
    {
        rigidbody.centerOfMass = centerOfMass;
    }

    public void SetEngineFire()
    {
        // The engine and boost fires are art only.
    }

    public void SetupBoostFire()
    {
    }

    public void SetWheelsVisible(bool visible)
    {
        for (int i = 0; i < Wheels.Length; i++)
        {
            Wheels[i].gameObject.SetActiveRecursively(visible);
        }
    }

    public void StopWheel()
    {
        for (int i = 0; i < Wheels.Length; i++)
        {
            Wheels[i].Reset();
        }
    }
}
