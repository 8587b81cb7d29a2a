/*
 * One row of the boost picker. Init shows the boost's icon, how many the player holds and whether
 * it is the chosen one. Buy adds one boost (for coins, or free when a video pays it with a null
 * sender); using a held boost makes it the boost of the next match.
 */
using UnityEngine;

public class BoostItem_final : MonoBehaviour
{
    public const int COST = 200;

    public GameObject buyBt;
    public GameObject useBt;
    public UILabel numLabel;
    public UISprite propSprite;
    public UISprite chosenSprite;

    private int currentIdx;
    private bool isBound;

    public void Init(int idx)
    {
        currentIdx = idx;
        PlayerData data = Singleton<GameDataManager>.Instance.playerData;
        propSprite.spriteName = "boost0" + (idx + 1).ToString();
        numLabel.text = data.boostNum[idx].ToString();
        chosenSprite.enabled = data.boostID == idx;
        if (!isBound)
        {
            isBound = true;
            UIEventListener.Get(buyBt).onClick += Buy;
            UIEventListener.Get(useBt).onClick += Use;
        }
    }

    public void Buy(GameObject go)
    {
        if (go != null)
        {
            if (Singleton<GameDataManager>.Instance.CoinNum < COST)
            {
                ShopWin_final.SetCoinTab();
                Singleton<UIManager>.Instance.ShowPopWin(WindowName.ShopWin, false);
                return;
            }
            Singleton<GameDataManager>.Instance.CoinNum -= COST;
        }
        Singleton<GameDataManager>.Instance.playerData.GetBoost(currentIdx);
        NotifyParent();
    }

    public void Use(GameObject go)
    {
        PlayerData data = Singleton<GameDataManager>.Instance.playerData;
        if (data.boostNum[currentIdx] > 0)
        {
            data.boostID = currentIdx;
            NotifyParent();
        }
    }

    private void NotifyParent()
    {
        SelectItemWin_final win = (SelectItemWin_final)Singleton<UIManager>.Instance.GetWindowByName(WindowName.SelectItem);
        win.ChildChange();
    }
}
