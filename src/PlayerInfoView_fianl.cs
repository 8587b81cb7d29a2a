/*
 * View of the player info window: level, experience bar, name and team logo, and the level rows
 * that PlayerInfoWin_final creates.
 */
using UnityEngine;

public class PlayerInfoView_fianl : WindowView 
{
    public GameObject closeBt;
    public UILabel nameLabel;
    public UILabel expLabel;
    public UILabel lvLabel;
    public UISlider lvBar;
    public UITexture[] logo;
    public Transform firstItem;
    
    internal PlayerLevelItem_fianl[] lvItems;
    
    public void SetLv(int lv)
    {
        lvLabel.text = "LV"+lv.ToString();
    }
    public void SetExp(int exp,int totalNeed)
    {
        expLabel.text=string.Format("EXP  {0}/{1}",exp.ToString(),totalNeed.ToString());
        // The bar is filled to exp/totalNeed, so 30 of 120 gives 0.25; a totalNeed of 0 gives an
        // infinite or NaN value.
        lvBar.value = (float)exp / totalNeed;
    }
    public void SetName(string name)
    {
        nameLabel.text = name;
    }
    public void SetLogoAndName(int teamIdx)
    {
        // Only enables the logo at teamIdx; the other logos are left as they are.
        logo[teamIdx].enabled = true;
        nameLabel.text = UINameDefine.GetMyName(teamIdx);
    }
}
