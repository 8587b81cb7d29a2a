/*
 * Drives one car: Update turns throttle and steering input into smoothed values, runs boost, feeds
 * the RGKCar_Engine and recovers the player's fuel and health. FixedUpdate rights overturned cars,
 * adds a low-speed push and coasting drag, and bends the velocity toward the steering. Fuel lives
 * in boostNum, which is capped by the setup's maxFuel and reported to the match UI for the player
 * car. Update does nothing until StartCar sets isEnableCar. Die, Respawn, Reset and the hit, ice,
 * wave and explosion handlers are called from outside to change state or push the rigidbody.
 */
using UnityEngine;
using System.Collections;

public class CarBase : MonoBehaviour
{
    internal TeamColor teamColor;
    internal bool isBoost;
    internal float throttleInput;
    internal float steerInput;
    internal float brake;
    internal float throttle;
    internal float steer;
    internal float handbrake;
    /// <summary>
    /// Scales the yaw rate and the velocity turn in ChangeRig2; Awake overwrites it with the
    /// setup's steerHelper.
    /// </summary>
    internal float steerHelper = 1f;
    internal float throttleSpeed = .5f;
    internal float throttleReleaseSpeed = .5f;
    internal float throttleSpeedOnVel = 5f;
    internal float throttleReleaseSpeedOnVel = .1f;
    internal float steerSpeed = 1.2f;
    internal float steerReleaseSpeed = .6f;
    internal float steerSpeedOnVel = .1f;
    internal float steerCorrectionFactor = 4f;
    internal float steerReleaseSpeedOnVel = 0f;
    protected bool smoothThrottle = false;
    /// <summary>
    /// smoothSteering stays false in this class, so steer copies steerInput unless a subclass sets
    /// it.
    /// </summary>
    protected bool smoothSteering = false;
    /// <summary>
    /// Yaw in degrees at the end of the previous ChangeRig2 call, used to measure how far the car
    /// turned in one physics step; Reset sets it back to 0.
    /// </summary>
    private float lastEulerAnglesY;
  
    /// <summary>
    /// True while the normal engine fire is shown; SetBoostFX flips it so the fire and the boost
    /// sound switch only once per change of isBoost.
    /// </summary>
    private bool isFireOn = false;
    internal bool isDead = false;
    internal bool isPlayerCar = false;
    internal int dieFrame = -1;
    internal RGKCar_Setup carSetup;
    internal RGKCar_Wheel[] carWheels;
    internal RGKCar_Engine carEngine;
    internal CarHealth_fianl carHealth;
    internal Transform mTransform;
    internal Rigidbody mRigidbody;
    internal CarProps_final carProps;
    internal bool getPower = false;
    internal bool lifeBless;
    internal bool weapnEffectTime = false;
    internal bool weapnCDTime = false;
    internal int npcIdx = -1;
    internal bool isEnableCar = false;
    private float _boostNum = 0;
    internal float boostNum
    {
        get
        {
            return _boostNum;
        }
        set
        {
            // Writes are ignored during replay, so fuel does not change while a replay runs.
            if(Singleton<Replay>.Instance.isReplay) return;
            // The upper cap is maxFuel, and the lower bound is left to callers such as AddBoost.
            // The UI gets the fill fraction, e.g. 150 of 400 reports 0.375.
            float v = Mathf.Min(carSetup.maxFuel, value);
            if(v != _boostNum)
            {
                this._boostNum = v;
                if(isPlayerCar)
                    GameManager.instance.gameWin.OnBoostValueChange(_boostNum / carSetup.maxFuel);
            }
            
        }
    }
    internal CarData carData;

    public CarRecord_final currentRecord;
    public CarRecord_final lastRecord;
    void Awake()
    {
        mTransform = transform;
        mRigidbody = rigidbody;
        // Awake needs RGKCar_Setup on the same object, because the wheels and steerHelper are read
        // from it right away.
        carSetup = GetComponent(typeof(RGKCar_Setup)) as RGKCar_Setup;
        carEngine = GetComponent(typeof(RGKCar_Engine)) as RGKCar_Engine;
        carWheels = carSetup.Wheels;
        carHealth = GetComponent<CarHealth_fianl>();
        carProps = GetComponent<CarProps_final>();
        steerHelper = carSetup.steerHelper;
        carData = new CarData();
       
    }

    internal void Init()
    {
       if(isPlayerCar)
            this.carSetup.initFuel += Singleton<CarManager>.Instance.playerLevelData.GetInitFuel();
       boostNum = this.carSetup.initFuel; 
    }

    internal void TutInitFuel()
    {
        // Raises the cap first so the 400 written next is not cut down by the setter.
        this.carSetup.maxFuel = 400f;
        boostNum = 400f;
    }


    protected void Update()
    {
        // Input, boost and regeneration all wait for StartCar; FixedUpdate physics still runs.
        if(!isEnableCar) return;
        DoUpdate();
        if(isPlayerCar && !isDead)
        {
            float v = Singleton<CarManager>.Instance.playerLevelData.GetFuelRecover();
            // A ventID of 6 adds 10 fuel per second to the level's recovery rate.
            if(Singleton<GameDataManager>.Instance.playerData.ventID == 6) v += 10f;
            // The rate is per second and scaled by frame time; e.g. 20 per second at 0.05 s per
            // frame adds 1.
            boostNum += Time.deltaTime * v;

            if(carHealth.blood < carHealth.fullBlood)
            {
                float  recover = Singleton<CarManager>.Instance.playerLevelData.GetHpRecover();
                // Car index 5 gets 50 extra health per second.
                recover += carSetup.carIndex == 5 ? 50 : 0;

                carHealth.blood += Time.deltaTime * recover;
                // The clamp keeps regeneration from lifting blood above fullBlood.
                if(carHealth.blood > carHealth.fullBlood) 
                {
                    carHealth.blood = carHealth.fullBlood;
                }
            }
        }

    }

    public int GetMaxBoostBottles()
    {
        // Counts whole 100-unit bottles, and the +1 lets a value just under a boundary round up;
        // e.g. maxFuel 399 gives 400/100 = 4, while 398 gives 3.
        return ((int)carSetup.maxFuel + 1) / 100;
    }

    protected void FixedUpdate()
    {
        // While iced, no righting, drag or steering forces are applied.
        if(carProps.isIcing ) return;

        // Airborne means fewer than three wheels touch the ground, as IsOnGround decides.
        if(!IsOnGround())
        {
            Vector3 vel = mRigidbody.velocity;
            float speed = vel.magnitude;
            // Self-righting applies only when the car is slow, tilted more than about 45 degrees
            // from upright and not already spinning.
            if(speed < 5f && mTransform.up.y < 0.7f&& mRigidbody.angularVelocity.sqrMagnitude < 0.25f)
            {
                // A right axis pointing up or down means the car lies on a side, so a roll about
                // its own forward axis tips it back. Otherwise it is roughly upside down and gets
                // a hop of 6 plus a roll.
                if(mTransform.right.y > 0.7f)
                {
                    mRigidbody.AddRelativeTorque(Vector3.forward *-5, ForceMode.VelocityChange);
                }else if(mTransform.right.y < -0.7f)
                {
                    mRigidbody.AddRelativeTorque(Vector3.forward *5, ForceMode.VelocityChange);
                }else
                {
                    mRigidbody.AddForce(Vector3.up * 6, ForceMode.VelocityChange);
                    mRigidbody.AddRelativeTorque(Vector3.forward *-4, ForceMode.VelocityChange);
                }
                // Skips the extra downward pull below so the righting impulse is not reduced in
                // the same step.
                return;
            }
            // Above height 3 the car gets an extra 10 per second of downward velocity, which pulls
            // long jumps down faster.
            if(mTransform.position.y > 3)
                mRigidbody.AddForce(new Vector3(0, -10 * Time.deltaTime, 0),  ForceMode.VelocityChange);
 
        }else
        {
            Vector3 vel = mRigidbody.velocity;
            float speed = vel.magnitude;

            // Low-speed assist gives a horizontal push proportional to the current velocity that
            // fades to zero at speed 10; e.g. speed 4 gives a factor of 0.6.
            if(throttle > 0 && speed < 10f && isMoveForward())
            {
                vel.y = 0;
                mRigidbody.AddForce(vel * (1f- (speed/10f)));
            }

            // Coasting drag removes 8% of horizontal velocity each physics step when neither
            // throttle nor boost is active.
            if(throttle == 0 && !isBoost)
            {
                vel.y = 0;
                mRigidbody.AddForce(-vel * 0.08f, ForceMode.VelocityChange);
            }
                
            ChangeRig2();
        }
    }

    private bool isMoveForward()
    {
        return Vector3.Dot(mTransform.forward, mRigidbody.velocity) > 0;
    }

    

    protected virtual void DoUpdate()
    {
        if(isBoost)
            Boost();
        if(smoothSteering)
        {
            Vector3 carDir = mTransform.forward;
            
            float vel = mRigidbody.velocity.magnitude;
            
            float desiredAngle=0f;
            // Below speed 1 the velocity direction is unreliable, so the desired angle stays 0.
            if(vel>1f){
                
                Vector3 desieredVel = mRigidbody.velocity*(1/vel);
                Vector3 deCross = Vector3.Cross(desieredVel,carDir);
                // The cross product's y is the sine of the slip angle between velocity and nose.
                // Dividing by the first wheel's max steering angle expresses it in steer units,
                // where full lock is 1.
                float desieredAngleRad= -Mathf.Asin(Mathf.Clamp(deCross.y,-1,1));

                desiredAngle = desieredAngleRad/(carWheels[0].maxSteeringAngle*Mathf.Deg2Rad);
            }
            
            
            if(steerInput < steer)
            {
                // The step per second is 1/(steerSpeed + steerSpeedOnVel*speed) while steer is
                // positive, and uses the release pair otherwise; e.g. 1.2 and 0.1 at speed 8 give
                // 0.5. Steer past the desired angle is sped up by steerCorrectionFactor, so steer
                // 0.5 against a desired 0 moves 3 times faster.
                float dt = steer>0? 1/(steerSpeed+steerSpeedOnVel*vel) : 1/(steerReleaseSpeed+steerReleaseSpeedOnVel*vel);
                if(steer > desiredAngle)
                {
                    dt *= 1+((steer-desiredAngle)*steerCorrectionFactor);
                }
                steer -= dt*Time.deltaTime;
                // Stops at the target instead of overshooting it.
                if(steerInput > steer) steer = steerInput;
            }else if(steerInput > steer)
            {
                float dt = steer<0? 1/(steerSpeed+steerSpeedOnVel*vel) : 1/(steerReleaseSpeed+steerReleaseSpeedOnVel*vel);

                if(steer < desiredAngle)
                {
                    dt *= 1+((desiredAngle-steer)*steerCorrectionFactor);
                }
                steer += dt*Time.deltaTime;
                if(steerInput < steer) steer = steerInput;
            }
        }
        else
        {
            steer = steerInput;
        }

        
        // Negative input is braking, positive input is throttle, and zero releases both; the pair
        // is always written before FeedEngine.
        if(throttleInput < 0)
        {
            throttle = 0;
            brake = Mathf.Abs(throttleInput);
        }

        if(throttleInput > 0)
        {
            throttle = throttleInput;
            brake = 0;
        }

        if(throttleInput == 0)
        {
            throttle = 0;
            brake = 0;
        }

        FeedEngine();
        SetBoostFX();

    }


    private void SetBoostFX()
    {
        
       if(!isBoost && !isFireOn)
       {
            carSetup.SetEngineFire();
            isFireOn = true;
            
         Singleton<AudioManager>.Instance.StopBoost();
       }

       if(isBoost && isFireOn)
       {
            carSetup.SetupBoostFire();
            isFireOn = false;
            Singleton<AudioManager>.Instance.Boost();
       }
            
       
    }

    void ChangeRig2()
    {
        float t = 0;
        // Steering turns the car only above speed 2 (squared magnitude 4); slower cars get a
        // target yaw rate of 0.
        if(mRigidbody.velocity.sqrMagnitude >= 4)
            t = Mathf.Lerp(-3f,3f,(steer+1)/2)*steerHelper;
        else
            t = 0;

        Vector3 sv =  mRigidbody.angularVelocity;
        // Moves the yaw rate 20% of the way to the target each step rather than snapping to it.
        sv.y = Mathf.Lerp(sv.y,t, 0.2f);
        mRigidbody.angularVelocity = sv;

        Vector3 v = mTransform.eulerAngles;
        // v1 is how many degrees the car yawed since the last call, and v2 is the yaw wanted for
        // this step, from -6 to 6 degrees. Rotating the velocity by their difference makes the
        // travel direction follow the steering.
        float v1 = v.y - lastEulerAnglesY;
        float v2 = Mathf.Lerp(-6,6,(steer+1)/2)*steerHelper;

        float v3 = v2 - v1;

        
        Quaternion r = Quaternion.AngleAxis(v3,mTransform.up);
        Vector3 vel  =  mRigidbody.velocity;

        Vector3 newV = r*vel;

        // Applied as a velocity change, so the car's mass does not matter.
        mRigidbody.AddForce(newV - vel, ForceMode.VelocityChange);
        Vector3 v4 = mTransform.eulerAngles;
        // Stores the yaw for the next step's difference.
        lastEulerAnglesY = v4.y;
    }

     void ChangeRig3()
    {
        Vector3 v =  mTransform.eulerAngles;
        float v1 = v.y - lastEulerAnglesY;
        float v2 =  Mathf.Lerp(-3,3,(steer+1)/2);
        
        float v3 = v2 - v1;

        print(v1 + " : " + v3);
        Quaternion r = Quaternion.AngleAxis(v3, Vector3.up);
        mRigidbody.velocity = r * mRigidbody.velocity;

        Vector3 v4 = mTransform.eulerAngles;
        lastEulerAnglesY = v4.y;
        
    }

    


    void ChangeRig()
    {
        float steerAngle = Mathf.Abs(steer);
        if(steerAngle >= 0.2f)
        {
            float side = lastEulerAnglesY;
            Vector3 side2 = mTransform.eulerAngles;
            float dic = Mathf.Abs(side - side2.y);
            
            if(dic < 5)
            {
                
                float lerp = Mathf.Lerp(1,0.8f,dic/5);
                Vector3 side3 = mTransform.eulerAngles;
                float z = (side3.y - lastEulerAnglesY) * steerHelper * lerp ;
                Quaternion q = Quaternion.AngleAxis(z,Vector3.up);
                mRigidbody.velocity = q*mRigidbody.velocity;
            }

            Vector3 side4 = mTransform.eulerAngles;
            lastEulerAnglesY = side4.y;
        }
    }

    private void FeedEngine()
    {
        carEngine.throttle = throttle; 
		carEngine.brake = brake;  
		carEngine.steer = steer;
        carEngine.handbrake = handbrake;  
    }


    public void OnGameStateChange(GameState state)
    {
       switch(state)
       {
            case GameState.Playing:
                StartCar();
                break;
            case GameState.Stop:
                Singleton<AudioManager>.Instance.StopBoost();
                StopCar();
                break;
       }
    }

    public void StartCar()
    {
        // Gear 2 is set when driving starts; StopCar drops back to gear 1.
        carEngine.CurrentGear = 2;
        for(int i = 0 ; i < carWheels.Length ; i ++)
        {
            carWheels[i].isEnableWheel = true;
        }
        this.isEnableCar = true;
        this.isBoost = false;
       
    }

    public void StopCar()
    {
        // Boost is turned off through SetBoostFX first, so the boost fire and sound are reverted
        // before the car is disabled.
        if(isBoost)
        {
            isBoost = false;
            SetBoostFX();
        }
        carEngine.CurrentGear = 1;
        carEngine.Reset();
        
             
        for(int i = 0 ; i < carWheels.Length ; i ++)
        {
            carWheels[i].Reset();
            carWheels[i].isEnableWheel = false;
        }
        this.isEnableCar = false;
        
        // Clears both the smoothed and the raw input so nothing carries over to the next StartCar.
        this.throttle = this.steer = 0;
        steerInput = throttleInput = 0;
       carEngine.throttle = 0;
       carEngine.steer = 0;
       mRigidbody.angularVelocity = Vector3.zero;
    }

    public void Die()
    {
        carSetup.SetWheelsVisible(false);
        carHealth.SetBloodVisible(false);
        isBoost = false;
        isDead = true;
        dieFrame = Time.frameCount;
        // Incrementing die also resets the kill streak through CarData's setter.
        this.carData.die ++;
        if (isPlayerCar) Singleton<GameDataManager>.Instance.playerData.dieTimes++;
        this.mTransform.GetComponentInChildren<ChangeCarDieTexture_final>().CarDie();
    }

    public void HideCar()
    {
        Singleton<UIManager>.Instance.info.carUIFlag.SetVisible(mTransform, false);
        gameObject.SetActiveRecursively(false);
    }

    public void ShowCar()
    {
        Singleton<UIManager>.Instance.info.carUIFlag.SetVisible(mTransform, true);
        gameObject.SetActiveRecursively(true);
    }

    public void Respawn(Vector3 pos, Vector3 eulerAngle)
    {
        // Only a dead car is respawned; other calls have no effect.
        if(isDead)
        {
            Singleton<AudioManager>.Instance.StopBoost();
            isDead = false;
            isBoost = false;
            this.throttle = 0;
            this.steer = 0;
            Reset(pos, eulerAngle);
            carSetup.SetWheelsVisible(true);
            mTransform.GetComponentInChildren<ChangeCarDieTexture_final>().CarRespawn();
            carSetup.SetEngineFire();
            carSetup.SetCenterOfMass();
            // Matches the SetEngineFire call above so SetBoostFX sees the engine fire as shown.
            isFireOn = true;
            carHealth.SetBloodVisible(true);
            if(isPlayerCar)
                Singleton<EventManager>.Instance.SendEvent(GameEvent.Match_PlayerCarRespawn);
        }
    }

    public void Explosion(Vector3 position)
    {
       // Keeps the blast point at least 2 above the car so the push always has an upward part.
       if(position.y < mTransform.position.y + 2)
        {
            position.y = mTransform.position.y + 2;
        }

        // Previous motion is dropped so the blast alone sets the new velocity.
        mRigidbody.velocity = Vector3.zero;
        if(IsOnGround()) mTransform.position += new Vector3(0,1f,0);

        // VelocityChange makes the result independent of mass; the radius is 200 and the upward
        // modifier is 5.
        mRigidbody.AddExplosionForce(100, position, 200, 5, ForceMode.VelocityChange);
    }

    public void SelfExplosion()
    {
        // Uses the default force mode scaled by mass, so the resulting acceleration does not
        // depend on mass.
        this.mRigidbody.AddExplosionForce(mRigidbody.mass * 500, mTransform.position, 200f);
        if(isPlayerCar)
            Singleton<AudioManager>.Instance.CarExplosion();
    }

    public void Boost()
    {
        // Boost ends by itself once fuel drops to 0.5 or less.
        if(boostNum <= 0.5f)
        {
            isBoost = false;
            return;
        }

        if(TutorialManager.isInTut)
            Singleton<TutorialManager>.Instance.StartSpeedUp();

        throttle = 1f;

        // Burns 25 fuel per second.
        AddBoost( - Time.deltaTime * 25);

        Vector3 force = mTransform.forward * 50f;

        // A forward acceleration of 50 is added only below the engine's LimitNoSpeedTo, so boost
        // does not push past that speed.
        if(carEngine.SpeedAsKM < carSetup.EngineData.LimitNoSpeedTo)
            mRigidbody.AddForce(force, ForceMode.Acceleration);
        
    }

    public void AddBoost(float add)
    {
       // Only gains are doubled, and only for the player when boostIdx is 0; e.g. +10 becomes +20,
       // while costs are left unchanged.
       if(add > 0 && isPlayerCar && GameManager.instance.boostIdx == 0)
       {
            add *=2;
       }

        boostNum += add;

        // The clamp supplies the lower bound of 0. The setter has already capped the value at
        // maxFuel, so the 400 matters only when maxFuel is higher.
        boostNum = Mathf.Clamp(boostNum, 0, 400);
    }

    public bool IsOnGround()
    {

        int onGroundCount = carWheels.Length;

        int total = 0;

        for(int i = 0 ; i < onGroundCount; i ++)
        {
            if(carWheels[i].onGround)
                total ++;
        }

        // At least three grounded wheels count as on the ground; e.g. four wheels with one in the
        // air still qualify.
        if(total >= 3)
            return true;

        return false;
    }

    public virtual void Reset(Vector3 pos, Vector3 eulerAngle)
    {
        
        isBoost = false;
        throttle = this.steer = 0;
        lastEulerAnglesY = 0;
        mTransform.position = pos;
        mTransform.eulerAngles = eulerAngle;
        mRigidbody.velocity = Vector3.zero;
        mRigidbody.angularVelocity = Vector3.zero;
        carEngine.Reset();
        
       
        for(int i = 0 ; i < carWheels.Length ; i ++)
        {
            carWheels[i].Reset();
        }
        carHealth.Reset();
    }

    public virtual void OnGoaled(Transform ball)
    {
        // Only in ShotBallsMatch, and only for a player car whose camera follows the ball that
        // scored, the camera moves to the team's nearest ball. With no ball left, the target flag
        // is hidden.
        if(GameManager.instance.gameType == GameType.ShotBallsMatch)
        {   
            bool isLocBall = false;
            if(isPlayerCar)
            {
                if(Singleton<CameraManager>.Instance.lookTarget == ball)
                {
                    isLocBall = true;
                }

                if(isLocBall)
                {
                    Transform target = Singleton<PitchManager>.Instance.FindNearestBall(mTransform, teamColor);

                    if(target)
                        Singleton<CameraManager>.Instance.ChangeLookTarget(target);
                    else
                        Singleton<UIManager>.Instance.info.carUIFlag.HideTargetFlag();
                     
                        
                }
            }
        }
    }

    public void ChangeRotation(Quaternion q, float time)
    {
        StartCoroutine(CarRotation(q, time));
    }

    IEnumerator CarRotation(Quaternion q, float time)
    {
        float t = 0;
        Quaternion st = this.mTransform.rotation;


        // Lerps from the start rotation by the elapsed fraction; a time of 0 or less skips the
        // loop and snaps straight to q.
        while(t < time)
        {
            t += Time.deltaTime;
            
            mTransform.rotation = Quaternion.Lerp(st, q, t/time);
            yield return null;
        }
        mTransform.rotation = q;
    }

    public void OnHit(CarBase enemy)
    {
        // Dead or shielded cars take no collision damage.
        if(isDead || carProps.isShield) return;

        carHealth.OnHit(enemy);
    }

    public void OnIce()
    {
        mRigidbody.velocity = Vector3.zero;
        mRigidbody.angularVelocity = Vector3.zero;
        carEngine.throttle = this.throttle =0;
        carEngine.steer = this.steer = 0;
        // Disabling the component stops Update and FixedUpdate until StopIcing runs.
        this.enabled = false;
        carSetup.StopWheel();
    }

    public void StopIcing()
    {
        this.enabled = true;
    }

    public void OnWave(Vector3 pos)
    {
        // A force scaled by mass gives every car the same acceleration; the radius is 30 and the
        // upward modifier is 1.
        mRigidbody.AddExplosionForce(mRigidbody.mass * 5000, pos, 30f, 1);
    }

    public void EffectByMissile(Vector3 pos)
    {
        mRigidbody.AddExplosionForce(mRigidbody.mass * 1000, pos, 15f);
    }
}


[System.Serializable]
public class CarData
{
    public int goal;
    public int firstTouch;
    private int mCrash;
    private int mDie;
    public int damage;
    public int maxKill;
    public int sucKill;
    public int useWeapons;

    public int crash
    {
        get
        {
            return mCrash;
        }
        set
        {
            this.mCrash = value;
            // Setting crash counts one more kill in the current streak sucKill and raises maxKill
            // when the streak beats it; setting die resets the streak.
            sucKill++;
            if(sucKill > maxKill)
                maxKill = sucKill;
        }
    }
    public int die
    {
        get
        {
            return mDie;
        }
        set
        {
            mDie = value;
            sucKill = 0;
        }
    }

    public int GetScore()
    {
        // E.g. 2 goals, 3 crashes and 250 damage score 2000 + 1500 + 25 = 3525.
        return goal * 1000 + crash *500 + damage/10;
    }
}
