/*
 * One row of the level list. Init always sets the level caption, shown one-based. Rows at or below
 * the player's level get the level's ability text. The current level is tinted currentColor with a
 * different frame sprite, and earlier levels are tinted reachedColor. Higher rows keep the prefab's
 * own text and colours.
 */
using UnityEngine;

public class PlayerLevelItem_fianl : MonoBehaviour 
{
    public UILabel levelLabel;
    public UILabel abilityLabel;
    Color reachedColor = new Color(114f / 255, 201f / 255, 105f / 255);
    Color currentColor = new Color(103f / 255, 185f / 255, 253f / 255);
    public void Init(int lv)
    {
        levelLabel.text = "Lv." + (lv + 1).ToString();
        int curLv = Singleton<GameDataManager>.Instance.playerData.playerLevel;
        if (lv <= curLv)
        {
            string ability = CSVData.instance.GetPlayerLevelData(lv).content;
            
            abilityLabel.text = ability;
            if (lv == curLv)
            {
                levelLabel.color = currentColor;
                abilityLabel.color = currentColor;
                GetComponent<UISprite>().spriteName = "biankuang1_lan";
            }
            else
            {
                levelLabel.color = reachedColor;
                abilityLabel.color = reachedColor;
            }
        }
    }
}
