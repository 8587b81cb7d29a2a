/*
 * Quick-play screen view that shows the chosen weapon icon and boost icon, each resized to 65×65.
 * A negative boost index shows an empty slot with a plus sprite and a glow instead.
 */
using UnityEngine;

public class QuickPlayInfoView_final : WindowView
{
	public GameObject backBt;
	public GameObject nextBt;
	
	public SelectButtons_final[] selectItems;
    public GameObject selectWeapon;
    public GameObject selectBoost;

    public UISprite prop;
    /// <summary>
    /// This order differs from PropsSystem's sprite table, so idx is a weapon-selection index here,
    /// not PropType - 3.
    /// </summary>
    private string[] propsSpriteName = { "huojian_anniu", "hudun_anniu", "chongjibo_anniu", "dingci_anniu", "bingdong_anniu", "dilei_anniu", "gouzhua_anniu", "genzhonghuojian_anniu", "tiemen_anniu", "shijian_anniu"};

    public UISprite boostSprite;
    public UISprite boostLight;
    public UISprite boostBoard;

    private string[] boostSpriteName = { "boost01", "boost02", "boost03", "boost04", "boost05", "boost06" };

    public void UpdateCurrentWeapon(int idx)
    {
        prop.spriteName = propsSpriteName[idx];
        GameTools.AdjustSprite(prop, 65, 65);
    }

    public void UpdateCurrentBoost(int idx)
    {
        // No boost has been chosen, so the board is hidden and the light shown; idx 0 to 5 picks
        // from boostSpriteName.
        if (idx < 0)
        {
            boostSprite.spriteName = "jiahao";
            boostBoard.enabled = false;
            boostLight.enabled = true;
        }
        else
        {
            boostBoard.enabled = true;
            boostLight.enabled = false;
            boostSprite.spriteName = boostSpriteName[idx];
        }
        GameTools.AdjustSprite(boostSprite, 65, 65);
    }
}
