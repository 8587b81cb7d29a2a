/*
 * The menu showroom. It shows the player's car, or the item the garage is browsing, on the
 * turntable carRotation, and keeps the ids of what is shown. The model comes from
 * CarManager.LoadShowingCar and is rebuilt whenever an id changes.
 */
using UnityEngine;

public class UIScene : Singleton<UIScene>
{
    public CarRotation_fianl carRotation;

    /// <summary>
    /// These are the ids on show, which can differ from the saved ones while the garage browses;
    /// LoadPlayerCar sets them back to the save.
    /// </summary>
    internal int currentCarID;
    internal int currentWheelID;
    internal int currentVentID;
    internal int currentOrID;
    internal int currentFireID;
    internal int currentWeaponID;

    /// <summary>
    /// The model on the turntable; LoadCar destroys it and builds a new one.
    /// </summary>
    private Transform showingCar;
    /// <summary>
    /// This stays set while a weapon is on show, so a car rebuilt in that time stays hidden.
    /// </summary>
    private bool isShowingWeapon;

    void Awake()
    {
        Singleton<AudioManager>.Instance.InitUIAudio();
    }

    void Start()
    {
        LoadPlayerCar();
    }

    /// <summary>
    /// Copies the saved equipment into the current ids and rebuilds, dropping anything being
    /// browsed; SaleWin calls this after a purchase so the bought car appears.
    /// </summary>
    public void LoadPlayerCar()
    {
        PlayerData data = Singleton<GameDataManager>.Instance.playerData;
        currentCarID = data.carID;
        currentWheelID = data.wheelID;
        currentVentID = data.ventID;
        currentOrID = data.orID;
        currentFireID = data.fireID;
        currentWeaponID = data.weaponID;
        LoadCar();
    }

    private void LoadCar()
    {
        // The old model is destroyed first, so only one car ever sits on the turntable.
        if (showingCar)
        {
            Destroy(showingCar.gameObject);
        }
        // Only the car, wheel, vent and ornament ids shape the model; the fire and weapon ids do
        // not.
        showingCar = CarManager.LoadShowingCar(currentCarID, currentWheelID, currentVentID, currentOrID);
        // When no model comes back, the turntable stays empty and the later show calls skip it.
        if (showingCar)
        {
            showingCar.parent = carRotation.transform;
            showingCar.localPosition = Vector3.zero;
            showingCar.localEulerAngles = Vector3.zero;
            // A zeroed local pose centres the car on the turntable; the car stays hidden if a
            // weapon is on show.
            showingCar.gameObject.SetActiveRecursively(!isShowingWeapon);
        }
    }

    public void ChangeCar(int idx)
    {
        currentCarID = idx;
        LoadCar();
    }

    public void ChangeWheel(int idx)
    {
        currentWheelID = idx;
        LoadCar();
    }

    public void ChangeVent(int idx)
    {
        currentVentID = idx;
        LoadCar();
    }

    public void ChangeOrnament(int idx)
    {
        currentOrID = idx;
        LoadCar();
    }

    /// <summary>
    /// Changing the fire only switches the current model to its boost effect, with no rebuild.
    /// </summary>
    public void ChangeFireID(int idx)
    {
        currentFireID = idx;
        ShowBoostFire(true);
    }

    /// <summary>
    /// Picking a weapon switches to weapon mode, which hides the car.
    /// </summary>
    public void ChangeWeapID(int idx)
    {
        currentWeaponID = idx;
        ShowWeapon();
    }

    public void ShowCar()
    {
        isShowingWeapon = false;
        if (showingCar)
        {
            showingCar.gameObject.SetActiveRecursively(true);
        }
    }

    public void ShowWeapon()
    {
        isShowingWeapon = true;
        if (showingCar)
        {
            showingCar.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Passing true lights the boost fire and false returns to the engine fire; with no model,
    /// nothing happens.
    /// </summary>
    public void ShowBoostFire(bool isShow)
    {
        if (showingCar)
        {
            RGKCar_Setup setup = showingCar.GetComponent<RGKCar_Setup>();
            if (isShow)
            {
                setup.SetupBoostFire();
            }
            else
            {
                setup.SetEngineFire();
            }
        }
    }

    /// <summary>
    /// Menu mode shows the car with its resting engine fire while the turntable spins.
    /// </summary>
    public void ShowMainWin()
    {
        ShowCar();
        ShowBoostFire(false);
        carRotation.StartRotation();
    }

    public void ShowGarageCamera()
    {
        carRotation.MoveForwardRotation();
    }

    public void PlayBuyCarEffect()
    {
        // The unlock burst is art only; the bought car is already the one shown.
    }
}
