/*
 * The car's engine. In drive gear (2) the throttle speeds the car up along its heading at up to
 * its speed limit, and the brake slows it and then backs it up; in neutral (1) it does nothing.
 * Steering is applied by CarBase. The pitch is flat: the wheels hold the car at its rest height,
 * and a car thrown up falls back under gravity. The pitch's sides and ends stop the car, as they
 * hold the ball. A wreck (a dead car) gives no drive and rests on the ground until it respawns.
 */
using UnityEngine;

public class RGKCar_Engine : MonoBehaviour
{
    public const float ACCELERATION = 15f;
    public const float REST_HEIGHT = 0.3f;
    public const float GRAVITY = 9.81f;

    internal float throttle;
    internal float brake;
    internal float steer;
    internal float handbrake;
    internal int CurrentGear = 1;

    private RGKCar_Setup setup;
    private Rigidbody mRigidbody;
    private CarBase car;

    /// <summary>
    /// Speed over the ground in km/h.
    /// </summary>
    public float SpeedAsKM
    {
        get { return mRigidbody.velocity.magnitude * 3.6f; }
    }

    void Awake()
    {
        setup = GetComponent<RGKCar_Setup>();
        mRigidbody = rigidbody;
    }

    // The car's controller may be added after its engine (RequireComponent), so it is found once both are there.
    void Start()
    {
        car = GetComponent<CarBase>();
    }

    void FixedUpdate()
    {
        Vector3 position = transform.position;
        Vector3 v = mRigidbody.velocity;
        if (Mathf.Abs(position.x) > PitchInfo.SIDE_X)
        {
            position.x = Mathf.Clamp(position.x, -PitchInfo.SIDE_X, PitchInfo.SIDE_X);
            v.x = 0f;
        }
        if (Mathf.Abs(position.z) > PitchInfo.DOOR_Z)
        {
            position.z = Mathf.Clamp(position.z, -PitchInfo.DOOR_Z, PitchInfo.DOOR_Z);
            v.z = 0f;
        }
        transform.position = position;
        mRigidbody.velocity = v;
        bool onGround = position.y <= REST_HEIGHT;
        if (onGround)
        {
            position.y = REST_HEIGHT;
            transform.position = position;
            mRigidbody.velocity = car.isDead ? Vector3.zero : new Vector3(mRigidbody.velocity.x, Mathf.Max(0f, mRigidbody.velocity.y), mRigidbody.velocity.z);
        }
        else
        {
            mRigidbody.velocity -= Vector3.up * GRAVITY * Time.fixedDeltaTime;
        }
        for (int i = 0; i < setup.Wheels.Length; i++)
        {
            setup.Wheels[i].onGround = onGround;
        }
        if (CurrentGear < 2 || car.isDead)
        {
            return;
        }
        Vector3 forward = transform.forward;
        Vector3 velocity = mRigidbody.velocity;
        float speed = Vector3.Dot(velocity, forward);
        float limit = setup.EngineData.LimitSpeedTo / 3.6f;
        float dv = 0f;
        if (throttle > 0f && speed < limit)
        {
            dv = Mathf.Min(throttle * ACCELERATION * Time.fixedDeltaTime, limit - speed);
        }
        else if (brake > 0f && speed > -limit * 0.5f)
        {
            dv = -Mathf.Min(brake * ACCELERATION * Time.fixedDeltaTime, speed + limit * 0.5f);
        }
        if (handbrake > 0f)
        {
            dv = -speed * Mathf.Clamp01(handbrake);
        }
        mRigidbody.velocity = Vector3.ClampMagnitude(velocity + forward * dv, Mathf.Max(limit, velocity.magnitude));
    }

    public void Reset()
    {
        throttle = brake = steer = handbrake = 0f;
    }
}
