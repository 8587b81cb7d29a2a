/*
 * Tracks one car's health. Collisions and other damage lower blood, a rival with getPower doubles
 * the hit and gets the damage credited, and reaching 0 runs SetDie, which credits the kill and
 * sends the car-death events. Each change updates the floating health bar and, for the player car,
 * the HUD bar. Start reads the maximum from the car's setup and disables this component when no
 * CarBase is present.
 */
using UnityEngine;

public class CarHealth_fianl : MonoBehaviour {
    
    public float blood = 100;
    internal float fullBlood = 100;
    internal Ref uiRef;
    
    Transform mTransform;
    CarBase controller;

	public void Start () 
    {
        mTransform = transform;
        controller = GetComponent<CarBase>();
        if(controller == null)
            enabled = false;
        else
        {
            fullBlood = controller.carSetup.carBlood;
            blood = fullBlood;
        }
	}
	
    public void OnHit(CarBase otherCar)
    {
        // Damage grows with closing speed and the other car's mass; e.g. a relative speed of 10
        // and a mass of 1000 give 100.
        float deltaSpeed = (otherCar.mRigidbody.velocity - controller.mRigidbody.velocity).magnitude;
        float damage = deltaSpeed*otherCar.mRigidbody.mass/100f;

        if(controller.isPlayerCar || otherCar.isPlayerCar)
            Singleton<AudioManager>.Instance.CarCollision();

        // With a spike active, the same damage is also dealt to the other car and credited to this
        // one; this car still takes its own hit below.
        if(controller.carProps.isUsingSpike)
        {
            otherCar.carHealth.OnDamage(damage, controller);
        }
        
        OnDamage(damage, otherCar);
    }

    public void OnLight()
    {
        // Drains 5% of full health per second when called each frame, with no rival, so no kill is
        // credited.
        float light = fullBlood * 0.05f * Time.deltaTime;
        OnDamage(light, null);
    }

    public void OnDamage(float damage, CarBase rival)
    {
        if(controller.isDead)
            return;

        // Dead cars ignore further damage; a rival under getPower doubles the hit before it is
        // applied and credited.
        if(rival && rival.getPower) damage *= 2f;

        blood -= damage;
        if(rival)
        {
            rival.carData.damage += (int)damage;
        }

        if(blood <= 0)
        {
            blood = 0;
            SetDie(rival);
        }
        else
        {
            // The instant-damage readout shows damage in tenths of full health, and only while
            // more than 20% remains; e.g. 30 of 100 shows 3.
            if(rival && controller.isPlayerCar && blood/fullBlood > 0.2f)
            {
                GameManager.instance.gameWin.gameView.broken.ShowInstantDamage((int)(damage/fullBlood*10f));
            }
            
            if(controller.isPlayerCar)
                Singleton<CameraManager>.Instance.ShakeCamera(CamShakeIntensity.Weak);
        }

        SetBlood(Mathf.Clamp01(blood/fullBlood));


    }

    public void SetDie(CarBase rival)
    {
        if(controller.isDead)
            return;

        if(rival)
        {
            rival.carData.crash ++;
            if(rival.isPlayerCar)
            {
                Singleton<GameDataManager>.Instance.playerData.opponentCrash++;
                Singleton<GameDataManager>.Instance.CheckQuest(6, 1);
                // The banner follows the rival's total crash count after the increment: 1 to 5 map
                // to Kill through UltraKill, and 6 or more show GodLike.
                switch(rival.carData.crash)
                {
                    case 1:
                        GameManager.instance.gameWin.ShowUIState(GameStateEvent.Kill);
                        break;
                    case 2:
                        GameManager.instance.gameWin.ShowUIState(GameStateEvent.DoubleKill);
                        break;
                    case 3:
                        GameManager.instance.gameWin.ShowUIState(GameStateEvent.TriKill);
                        break;
                    case 4:
                        GameManager.instance.gameWin.ShowUIState(GameStateEvent.PanKill);
                        break;
                    case 5:
                        GameManager.instance.gameWin.ShowUIState(GameStateEvent.UltraKill);
                        break;
                    default:
                        GameManager.instance.gameWin.ShowUIState(GameStateEvent.GodLike);
                        break;
                }
            }

            if(rival.isPlayerCar && TutorialManager.isInTut)
                Singleton<TutorialManager>.Instance.FinishedProp();
        }

        // Fills the shared die-data object before sending Match_CarDie, so listeners can read both
        // cars from it.
        CarDie_Data_fianl dieData = Singleton<EventManager>.Instance.eventData.dieData;
        dieData.deadCar = controller;
        dieData.hitCar = rival;
        Singleton<EventManager>.Instance.SendEvent(GameEvent.Match_CarDie);
 
        blood = 0;
        if(controller.isPlayerCar)
        {
            Singleton<CameraManager>.Instance.ShakeCamera(CamShakeIntensity.Strong);
            Singleton<EventManager>.Instance.SendEvent(GameEvent.Match_PlayerCarDie);
        }

    }

    public void OnMissile()
    {
        
    }

    public void Reset()
    {
        blood = fullBlood;
        SetBlood(1);
    }

    void SetBlood(float value)
    {
        // The floating bar is updated only when uiRef is set.
        if(uiRef)
        {
            uiRef.SetProgress(value);
        }

        if(controller.isPlayerCar)
            GameManager.instance.gameWin.gameView.myCarBlood.value = value;
    }

    public void SetBloodVisible(bool vis)
    {
        if(uiRef)
        {
            Singleton<UIManager>.Instance.info.carUIFlag.SetVisible(mTransform, vis);
        }

        if(controller.isPlayerCar)
            GameManager.instance.gameWin.gameView.myCarBlood.gameObject.SetActiveRecursively(vis);
    }

}
