/*
 * The lucky wheel pop-up. A spin costs one wheel coin and pays one slot of the wheel in coins or
 * gems; SetItem redraws the coins left, and the video button adds more.
 */
using UnityEngine;

/// <summary>
/// Redraws the wheel-coin count each time the window opens and turns a spin into a random prize,
/// paid into the player's coins or gems and announced through the video-reward dialog.
/// </summary>
public class LuckyWheelWin_final : WindowBase
{
    /// <summary>
    /// Parallel tables: slot i pays slotNum[i] of slotType[i], so slot 3 pays 1000 coins and slot 4
    /// pays 5 gems.
    /// </summary>
    private static readonly GoodType[] slotType = { GoodType.Coin, GoodType.Coin, GoodType.Coin, GoodType.Coin, GoodType.Gem, GoodType.Gem };
    private static readonly int[] slotNum = { 100, 200, 500, 1000, 5, 10 };
    LuckyWheelView_final gameView;

    protected override void Register()
    {
        gameView = (LuckyWheelView_final)view;
        UIEventListener.Get(gameView.closeBt).onClick += OnClose;
        UIEventListener.Get(gameView.spinBt).onClick += OnSpin;
    }

    public override void Show()
    {
        base.Show();
        SetItem();
    }

    public override void OnEscape()
    {
        Hide();
    }

    public void SetItem()
    {
        gameView.wheelCoinLabel.text = Singleton<GameDataManager>.Instance.playerData.wheelCoin.ToString();
    }

    void OnClose(GameObject go)
    {
        Hide();
    }

    void OnSpin(GameObject go)
    {
        PlayerData data = Singleton<GameDataManager>.Instance.playerData;
        // With no coin left the click returns at once, so no coin, count or prize changes.
        if (data.wheelCoin <= 0)
        {
            return;
        }
        data.wheelCoin--;
        data.luckWheelTimes++;
        Singleton<GameDataManager>.Instance.CheckQuest(8, 1);
        Singleton<AudioManager>.Instance.LuckySpin();
        // The integer Range leaves out its upper bound, giving slots 0 to 5, each with odds of one
        // in six.
        int slot = Random.Range(0, slotNum.Length);
        if (slotType[slot] == GoodType.Coin)
        {
            Singleton<GameDataManager>.Instance.CoinNum += slotNum[slot];
            VideoAdsManager.Instance.RewardDlg.ShowReward(false, "luoshi", "+" + slotNum[slot]);
        }
        else
        {
            Singleton<GameDataManager>.Instance.GemNum += slotNum[slot];
            VideoAdsManager.Instance.RewardDlg.ShowReward(false, "zhuanshi", "+" + slotNum[slot]);
        }
        // Redraws the label after the decrement.
        SetItem();
    }
}
