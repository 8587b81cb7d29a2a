/*
 * One row of the level list. Init always sets the level caption, shown one-based. Rows at or below
 * the player's level get the level's ability text. The current level is tinted c2 with a different
 * frame sprite, and earlier levels are tinted c1. Higher rows keep the prefab's own text and
 * colours.
 */
using UnityEngine;

public class PlayerLevelItem_fianl : MonoBehaviour 
{
    public UILabel levelLabel;
    public UILabel abilityLabel;
    Color c1 = new Color(114f / 255, 201f / 255, 105f / 255);
    Color c2 = new Color(103f / 255, 185f / 255, 253f / 255);
    public void Init(int lv)
    {
        levelLabel.text = "Lv." + (lv + 1).ToString();
        int curLv = Singleton<GameDataManager>.Instance.playerData.playerLevel;
        if (lv <= curLv)
        {
            string ss = CSVData.instance.GetPlayerLevelData(lv).content;
            
            abilityLabel.text = ss;
            if (lv == curLv)
            {
                levelLabel.color = c2;
                abilityLabel.color = c2;
                GetComponent<UISprite>().spriteName = "biankuang1_lan";
            }
            else
            {
                levelLabel.color = c1;
                abilityLabel.color = c1;
            }
        }
    }
}
