/*
 * Championship info view that shows the chosen weapon and boost icons. Both icons are picked by
 * index from fixed sprite-name arrays and then resized to 65 by 65.
 */
using UnityEngine;

public class ChampionShipInfoView_final : WindowView {
	public GameObject backBt;
	public GameObject nextBt;
	public GameObject selectWeapon;
	public GameObject selectBoost;
	public UISprite myLogo;
	public UISprite opLogo;
	public UILabel ruleTxt;
	
	public UISprite prop;//显示武器
	public UISprite boostSprite;//显示circle
	public UISprite boostLight;
	public UISprite boostBoard;
	
	/// <summary>
	/// There are ten entries, matching the ten weapon indices used for weaponID.
	/// </summary>
	private string[] propsSpriteName=new string[]
	{
		"huojian_anniu",
		"hudun_anniu",
		"chongjibo_anniu",
		"dingci_anniu",
		"bingdong_anniu",
		"dilei_anniu",
		"gouzhua_anniu",
		"genzhonghuojian_anniu",
		"tiemen_anniu",
		"shijian_anniu",
	};
	
	private string[] boostSpriteName = new string[]
	{
		"boost01",
		"boost02",
		"boost03",
		"boost04",
		"boost05",
		"boost06",
	};
	
	public void UpdateCurrentWeapon(int idx)
	{
		prop.spriteName=propsSpriteName[idx];
		GameTools.AdjustSprite(prop,65,65);
	}
	
	public void UpdateCurrentBoost(int idx)
	{
		// An index of -1 shows the placeholder with the light on and the board hidden. Indices 0
		// to 5 show a boost sprite with the board on.
		if(idx <0)//设置开关 当idx=-1的时候为+，所以显示bg(含上“+”)
		{
			boostSprite.spriteName="jiahao";
			boostBoard.enabled=false;//开
			boostLight.enabled=true;
		}
		else // 当长按选择时，显示circle
		{
			boostBoard.enabled=true;//关
			boostLight.enabled=false;
			boostSprite.spriteName=boostSpriteName[idx];
		}
		GameTools.AdjustSprite(boostSprite,65,65);
	}
}
