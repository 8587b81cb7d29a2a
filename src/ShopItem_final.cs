/*
 * One slot in the garage shop. Clicking it previews the item in the UI scene, then refreshes the
 * garage's tab selection and special power, and for weapons its weapon info. SetStates stores
 * whether the item is unowned, owned or equipped, picks the border sprite and writes the name.
 * Selecting the slot then shows either a buy button priced from the CSV tables or the garage's
 * own/equip buttons. The garage window is looked up by name on first need and cached.
 */
using UnityEngine;

public class ShopItem_final : MonoBehaviour 
{
	/// <summary>
	/// Row in this type's CSV table. Wheels, vents and ornaments read idx-1, so their idx 1 is row
	/// 0; bodies, fire and weapons use idx directly.
	/// </summary>
	public int idx;
	public CarItemType itemType;
	public UISprite boardSprite;

	private CarItemStatus cacheStatus;
    /// <summary>
    /// state[1] must carry a UILabel for the item name.
    /// </summary>
    public GameObject[] state;

	private GameObject selectedSprite;
	
	private GarageWin_final gw;
    
    /// <summary>
    /// Indexed by the status enum's integer value, which must fall in 0..2.
    /// </summary>
    private string[] boardSpriteNames = new string[]{
    	"biankuang1_hong","biankuang1","biankuang1_lan"
	};

    void OnClick()
	{
        Singleton<AudioManager>.Instance.UI_Tab();
        ShowItem();
	}
	
	public void ShowItem()
	{
		// The cast throws if the named window isn't a GarageWin_final.
		if(gw == null)
		{
        	WindowBase gwin = Singleton<UIManager>.Instance.GetWindowByName(WindowName.GarageWin);
            gw = (GarageWin_final)gwin; 
		}
        // An unmatched type changes nothing but still refreshes the tab and power.
        switch (itemType) {
            case CarItemType.CarBody:
                Singleton<UIScene>.Instance.ChangeCar(idx);
                break;
            case CarItemType.Wheel:
                Singleton<UIScene>.Instance.ChangeWheel(idx);
                break;
            case CarItemType.Vent:
                Singleton<UIScene>.Instance.ChangeVent(idx);
                break;
            case CarItemType.Or:
                Singleton<UIScene>.Instance.ChangeOrnament(idx);
                break;
            case CarItemType.Fire:
                Singleton<UIScene>.Instance.ChangeFireID(idx);
                break;
            case CarItemType.Weapon:
                Singleton<UIScene>.Instance.ChangeWeapID(idx);
                gw.ShowWeaponInfo();
                break;
        }
		gw.ShowSelectTabItem();
        gw.ShowSpecialPower();
	}
	
	private void SetButtons()
	{
		if(gw == null)
		{
			WindowBase gwin = Singleton<UIManager>.Instance.GetWindowByName(WindowName.GarageWin);
			gw = (GarageWin_final)gwin; 
		}
		// Uses the status cached by the last SetStates call; any other value shows no buttons.
		if(cacheStatus == CarItemStatus.NotBuy)
		{
			ShowBuy();
		}
		else if(cacheStatus == CarItemStatus.Owned)
		{
			gw.ShowOwn();
		}
		else if(cacheStatus == CarItemStatus.Equiped)
		{
			gw.ShowEquip();
		}
	}

	public void ShowBuy()
	{
		// Both stay 0 for an unmatched type, so the garage gets a price of 0 in unit 0.
		int unit = 0;
		int cost = 0;
		switch(itemType)
		{
		case CarItemType.CarBody:
            {
                CarItemData item = CSVData.instance.carItemData[idx];
                unit = item.unit;
                cost = item.cost;
			    break;
            }
		case CarItemType.Wheel:
            {
                // idx 1 reads the first tyre row.
                TyreData item = CSVData.instance.tyreData[idx - 1];
                unit = item.unit;
                cost = item.cost;
                break;
            }
		case CarItemType.Vent:
            {
                RocketData item = CSVData.instance.rocketData[idx - 1];
                unit = item.unit;
                cost = item.cost;
                break;
            }
		case CarItemType.Or:
            {
                DecorData item = CSVData.instance.decorData[idx - 1];
                unit = item.unit;
                cost = item.cost;
                break;
            }
        case CarItemType.Fire:
            {
                FireData item = CSVData.instance.fireData[idx];
                unit = item.unit;
                cost = item.cost;
                break;
            }
        case CarItemType.Weapon:
            {
                WeaponData item = CSVData.instance.weaponData[idx];
                unit = item.unit;
                cost = item.cost;
                break;
            }
		}
        
		// Relies on gw already cached by ShowItem or SetButtons.
		gw.ShowBuy(unit,cost);
	}
	
	public void SetStates(CarItemStatus st)
	{
		boardSprite.spriteName = boardSpriteNames[(int)st];	
        state[1].GetComponent<UILabel>().text = GetItemName();
		// Cached for SetButtons when this slot becomes selected.
		cacheStatus = st;
	}

    public string GetItemName()
    {
        // Stays null for an unmatched type.
        string name = null;
        switch (itemType)
        {
            case CarItemType.CarBody:
                {
                    CarItemData item = CSVData.instance.carItemData[idx];
                    name = item.name;
                    break;
                }
            case CarItemType.Wheel:
                {
                    TyreData item = CSVData.instance.tyreData[idx - 1];
                    name = item.name;
                    break;
                }
            case CarItemType.Vent:
                {
                    RocketData item = CSVData.instance.rocketData[idx - 1];
                    name = item.name;
                    break;
                }
            case CarItemType.Or:
                {
                    DecorData item = CSVData.instance.decorData[idx - 1];
                    name = item.name;
                    break;
                }
            case CarItemType.Fire:
                {
                    FireData item = CSVData.instance.fireData[idx];
                    name = item.name;
                    break;
                }
            case CarItemType.Weapon:
                {
                    WeaponData item = CSVData.instance.weaponData[idx];
                    name = item.name;
                    break;
                }
        }
        return name;
    }
	
	public void ShowSelected(bool visiable)
	{
		if(selectedSprite == null)
		{
			// Looked up once by the exact child name "Selectd" and cached.
			selectedSprite = transform.FindChild("Selectd").gameObject;	
		}
		if(selectedSprite.active != visiable)
		{
			selectedSprite.active = visiable;
		}
        if (visiable)
        {
            // Only the selected slot drives the buttons, so SetStates must run before this call.
            SetButtons();
        }
	}
}
