/*
 * A two-tab shop window. The selected tab is a static index, so it survives hiding and can be
 * preset by SetCoinTab or SetGemTab before Show. Show redisplays that tab. Clicking a small tab
 * button records its index and swaps it for its big tab and content. The restore button grants
 * car, tyre and rocket sets for two purchase ids and saves.
 */
using UnityEngine;

public class ShopWin_final : WindowBase
{
	ShopWinView_final gameView;
    /// <summary>
    /// Static, so it is shared by every instance and persists between openings; 0 is what
    /// IsShowingCoinTab checks.
    /// </summary>
    static int tabIdx = 0;
    public bool IsShowingCoinTab()
    {
        return tabIdx == 0;
    }

    public static void SetCoinTab()
    {
        tabIdx = 0;   
    }

    public static void SetGemTab()
    {
        tabIdx = 1;  
    }

    #region Base Methods  
    public override void Show()
    {
        base.Show();
        ShowTab(tabIdx);
    }
    protected override void Register()
    {
        base.Register();
        gameView = (ShopWinView_final)view;
        UIEventListener.Get(gameView.closeBt).onClick += (go) =>
        {
            Hide();
        };
        // Exactly two tabs are wired, so each tab array needs at least two entries.
        for (int i = 0; i < 2; i++)
        {
            UIEventListener.Get(gameView.smallTab[i]).onClick += TabBtChoose;
        }
        UIEventListener.Get(gameView.restoreBtn).onClick += Restore;
    }
    #endregion
    private void Restore(GameObject go)
    {
        MyAdAndPayTool.RestorePurchase((string str) =>
        {
            // Id 12 equips car 3, tyre 4 and rocket 4; id 13 equips car 4, tyre 5 and rocket 5.
            if (str.Equals(MyAdAndPayTool.PayId[12]))
            {
                Singleton<GameDataManager>.Instance.playerData.BoughtCar(3);
                Singleton<GameDataManager>.Instance.playerData.carID = 3;
                Singleton<GameDataManager>.Instance.playerData.BoughtTyre(4);
                Singleton<GameDataManager>.Instance.playerData.wheelID = 4;
                Singleton<GameDataManager>.Instance.playerData.BoughtRocket(4);
                Singleton<GameDataManager>.Instance.playerData.ventID = 4;
                Singleton<UIScene>.Instance.LoadPlayerCar();
            }else if(str.Equals(MyAdAndPayTool.PayId[13]))
            {
                Singleton<GameDataManager>.Instance.playerData.BoughtCar(4);
                Singleton<GameDataManager>.Instance.playerData.carID = 4;
                Singleton<GameDataManager>.Instance.playerData.BoughtTyre(5);
                Singleton<GameDataManager>.Instance.playerData.wheelID = 5;
                Singleton<GameDataManager>.Instance.playerData.BoughtRocket(5);
                Singleton<GameDataManager>.Instance.playerData.ventID = 5;
                Singleton<UIScene>.Instance.LoadPlayerCar();
            }
            // Saves after any restored id, matched or not.
            Singleton<GameDataManager>.Instance.Save();
        }, null);
    }

    public void TabBtChoose(GameObject go)
    {
    	int n = 2;

    	for (int i = 0; i < n; i++) 
    	{
    		// Matches the clicked object by identity to find its tab index.
    		if(gameView.smallTab[i] == go)
    		{
                tabIdx = i;
        		ShowTab(i);
    		}
    	}
    }

    public void ShowTab(int idx)
    {
    	int n = 2;

    	for (int i = 0; i < n; i++) 
    	{
    		if(i == idx)
    		{
    			// For idx 1, smallTab[0] stays visible while bigTab[1] and tabContent[1] show and
    			// their counterparts hide.
    			gameView.smallTab[i].SetActiveRecursively(false);
    			gameView.bigTab[i].SetActiveRecursively(true);
    			gameView.tabContent[i].SetActiveRecursively(true);
    		}
    		else
    		{
    			gameView.smallTab[i].SetActiveRecursively(true);
    			gameView.bigTab[i].SetActiveRecursively(false);
    			gameView.tabContent[i].SetActiveRecursively(false);
    		}
    	}
    }

    /// <summary>
    /// Hides directly without calling base.OnEscape.
    /// </summary>
    public override void OnEscape()
    {
        Hide();
    }
}
