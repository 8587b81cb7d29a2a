/*
 * One row of the weapon shop. Init reads the weapon's CSV row and the player's ownership to show a
 * buy, equip or equipped button. Buy charges coins or gems, records the purchase and equips the
 * weapon, and when funds fall short it opens the shop on the matching currency tab. Equip and a
 * successful Buy both tell the select-weapon window to redraw through NotifyParent.
 */
using UnityEngine;

public class WeaponItem_final : MonoBehaviour
{
	public GameObject buyBt;
	
	public GameObject equipBt;
	
	public GameObject ownBt;
	
	public UILabel buyNumLabel;
	
	public UISprite costUnit;
	
	public UILabel contentLabel;
	
	public UISprite propSprite;
	
	/// <summary>
	/// Indexed by weapon index, so an idx past these ten entries throws.
	/// </summary>
	string[] propsSpriteName = new string[]{"huojian_anniu", "hudun_anniu", "chongjibo_anniu", "dingci_anniu", "bingdong_anniu", "dilei_anniu", "gouzhua_anniu", "genzhonghuojian_anniu", "tiemen_anniu", "shijian_anniu"};

	private int currentIdx;
	
	public void Init(int idx)
	{
		currentIdx = idx;
		PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
		
		WeaponData weaponData = CSVData.instance.weaponData[idx];
		
		SetContent(weaponData.describe);
		SetPropSprite(idx);
		
		// Status 0 means not bought, 1 means bought but not equipped, and 2 means equipped
		// (weaponID equals idx).
		int status = 0;
		if(playerData.hasBoughtWeapon[idx])
		{
			status = playerData.weaponID == idx ?  2 : 1;
		}
		
		SetBt(status, weaponData.unit, weaponData.cost);
	}
	
	public void SetContent(string str)
	{
		contentLabel.text = str;
	}
	
	public void SetPropSprite(int idx)
	{
		propSprite.spriteName = propsSpriteName[idx];
        GameTools.AdjustSprite(propSprite, 90);
	}
	
	public void SetBt(int st, int unit, int value)
	{
		switch(st)
		{
		case 0://unbuyed
			buyBt.SetActiveRecursively(true);
			ownBt.SetActiveRecursively(false);
			equipBt.SetActiveRecursively(false);
			// A unit of 0 prices the weapon in coins and anything else in gems, the same rule Buy
			// uses.
			costUnit.spriteName = unit == 0 ? "luoshi" : "zhuanshi";
			buyNumLabel.text = value.ToString();

			GameTools.AdjustSprite(costUnit, 40);
			
			UIEventListener listener = buyBt.GetComponent<UIEventListener>();
			// The handler is subscribed only when the listener is first added, so repeated Init
			// calls do not stack Buy handlers.
			if(listener == null)
			{
				listener = buyBt.AddComponent<UIEventListener>();
				listener.onClick += Buy;
			}
			break;
		case 1://buyed, not used
			buyBt.SetActiveRecursively(false);
			ownBt.SetActiveRecursively(true);
			equipBt.SetActiveRecursively(false);
			
			UIEventListener listener1 = ownBt.GetComponent<UIEventListener>();
			if(listener1 == null)
			{
				listener1 = ownBt.AddComponent<UIEventListener>();
				listener1.onClick += Equip;
			}
			break;
		default://used
			buyBt.SetActiveRecursively(false);
			ownBt.SetActiveRecursively(false);
			equipBt.SetActiveRecursively(true);
			break;
		}
	}

	public void Equip(GameObject go)
	{
		Singleton<GameDataManager>.Instance.playerData.weaponID = currentIdx;
		NotifyParent();
	}
	
	private void NotifyParent()
	{
		// Cast to SelectWeaponWin_final so that ChildChange can redraw every item row.
		SelectWeaponWin_final win = 
			(SelectWeaponWin_final)Singleton<UIManager>.Instance.GetWindowByName(WindowName.SelectWeapon);
		win.ChildChange();
	}
	
	public void Buy(GameObject go)
	{
		bool result = false;
		bool isUnitCoin = true;
		WeaponData weaponData = CSVData.instance.weaponData[currentIdx];
		
		if(weaponData.unit == 0)
		{
			// With a cost of 300 and 250 coins, the buy fails and nothing is deducted.
			if(Singleton<GameDataManager>.Instance.CoinNum >= weaponData.cost)
			{
				Singleton<GameDataManager>.Instance.CoinNum -= weaponData.cost;
				result = true;
			}
		}
		else
		{
			isUnitCoin = false;
			if(Singleton<GameDataManager>.Instance.GemNum >= weaponData.cost)
			{
				Singleton<GameDataManager>.Instance.GemNum -= weaponData.cost;
				result = true;
			}
		}
		
		if(result)
		{
			Singleton<GameDataManager>.Instance.playerData.BoughtWeapon(currentIdx);
			// A bought weapon is equipped at once.
			Singleton<GameDataManager>.Instance.playerData.weaponID = currentIdx;
			NotifyParent();
		}
		else
		{
			// A failed coin buy opens the coin tab and a failed gem buy opens the gem tab.
			if(isUnitCoin)
			{
				ShopWin_final.SetCoinTab();
			}
			else
			{
				ShopWin_final.SetGemTab();
			}
			
			Singleton<UIManager>.Instance.ShowPopWin(WindowName.ShopWin, false);
		}
	}
}
