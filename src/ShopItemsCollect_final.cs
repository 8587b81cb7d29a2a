/*
 * Refreshes a group of shop slots of one item type. It reads the equipped id and bought flags from
 * player data, and the previewed id from the UI scene. It marks each slot equipped, owned or not
 * bought. Only the slot whose idx equals the previewed id is selected, which also drives the
 * garage buttons.
 */
using UnityEngine;

public class ShopItemsCollect_final : MonoBehaviour 
{
    public ShopItem_final[] carItems;
    public CarItemType itemType;
    private GarageWin_final gw;

	public void ShowItem()
	{
		if(gw == null)
		{
        	WindowBase gwin = Singleton<UIManager>.Instance.GetWindowByName(WindowName.GarageWin);
            gw = (GarageWin_final)gwin; 
		}
		
		// Both default to 0; each case replaces them with that type's equipped and previewed ids.
		int carItemID = 0;
		int idx = 0;
		bool[] hasBought = null;
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        switch (itemType) {
            case CarItemType.CarBody:
                carItemID = playerData.carID;
                idx = Singleton<UIScene>.Instance.currentCarID;
                hasBought = playerData.hasBoughtCar;
                break;
            case CarItemType.Or:
                carItemID = playerData.orID;
                idx = Singleton<UIScene>.Instance.currentOrID;
                hasBought = playerData.hasBoughtOrnament;
                break;
            case CarItemType.Wheel:
                carItemID = playerData.wheelID;
                idx = Singleton<UIScene>.Instance.currentWheelID;
                hasBought = playerData.hasBoughtWheel;
                break;
            case CarItemType.Vent:
                carItemID = playerData.ventID;
                idx = Singleton<UIScene>.Instance.currentVentID;
                hasBought = playerData.hasBoughtVent;
                break;
            case CarItemType.Fire:
                carItemID = playerData.fireID;
                idx = Singleton<UIScene>.Instance.currentFireID;
                hasBought = playerData.hasBoughtFire;
                break;
            case CarItemType.Weapon:
                carItemID = playerData.weaponID;
                idx = Singleton<UIScene>.Instance.currentWeaponID;
                hasBought = playerData.hasBoughtWeapon;
                break;
        }
        int n = carItems.Length;
        for (int i = 0; i < n; i++)
        {  
        	ShopItem_final boxItem = carItems[i];
            int itemID = boxItem.idx;
            // The bought array is indexed by the slot's own idx, so every slot idx must lie within
            // it.
            if (hasBought[itemID])
            {
                // Equipped needs both purchase and a match. Example: carID 2 and previewed car 3
                // make bought slot 2 Equiped and bought slot 3 Owned and selected.
                if (carItemID == itemID)
                {
                    boxItem.SetStates(CarItemStatus.Equiped);
                }
                else
                {
                    boxItem.SetStates(CarItemStatus.Owned);
                }
            }
            else
            {
                boxItem.SetStates(CarItemStatus.NotBuy);
            }
        	// Status is set before selection, so SetButtons sees this refresh's value.
        	if(itemID == idx)
        	{
        		boxItem.ShowSelected(true); 
        	}
        	else
        	{
        		boxItem.ShowSelected(false);
        	}
        }
	}
}
