/*
 * Controller of the player info window. Register binds the close button. Each Show builds 25 level
 * rows by cloning the first row, then re-inits them all. It then fills the experience bar, logo,
 * name and level from the saved player data, and shows tutorial step 0 if that step is not done.
 */
using UnityEngine;

public class PlayerInfoWin_final : WindowBase
{
    internal PlayerInfoView_fianl gameView;
    protected override void Register()
    {
        base.Register();
        gameView = (PlayerInfoView_fianl)view;
        UIEventListener.Get(gameView.closeBt).onClick += OnClose;
    }
    public override void Show()
    {
        base.Show();
        Transform grid = gameView.firstItem.parent;
        // The rows are cloned only on the first Show; later calls reuse them and only re-run Init.
        if (gameView.lvItems == null)
        {
            gameView.lvItems = new PlayerLevelItem_fianl[GlobalDefine.TOTAL_PLAYERLV];
            gameView.lvItems[0] = gameView.firstItem.GetComponent<PlayerLevelItem_fianl>();
            for (int i = 1; i < GlobalDefine.TOTAL_PLAYERLV; i++)
            {
                Transform trans = Instantiate(gameView.firstItem) as Transform;
                trans.parent = grid;
                // Rows sit under the same grid as firstItem, 44 units apart; row 3 lands at y =
                // -132.
                trans.localPosition = new Vector3(0, -44 * i, 0);
                trans.localScale = Vector3.one;
                gameView.lvItems[i] = trans.GetComponent<PlayerLevelItem_fianl>();
            }
        }

        for (int i = 0; i < GlobalDefine.TOTAL_PLAYERLV; i++)
        {
            gameView.lvItems[i].Init(i);
        }

        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        int lv = playerData.playerLevel;
        int currentExp=playerData.exp;
        int totalExp = 0;
        // Levels 0 to 23 read next_exp from their own table row. From level 24 up, the bar uses
        // row 24 and shows full, because current experience is set equal to the requirement.
        if (lv < 24)
        {
            totalExp = CSVData.instance.playerLevelData[lv].next_exp;
        }
        else
        {
            totalExp = CSVData.instance.playerLevelData[24].next_exp;
            currentExp = totalExp;
        }
        gameView.SetExp(currentExp, totalExp);
        gameView.SetLogoAndName(playerData.myTeamIdx);
        gameView.SetLv(lv);

        // Tutorial step 0 keeps appearing on every Show until hasTut[0] is set.
        if (!playerData.hasTut[0])
        {
            Singleton<TutorialManager>.Instance.ShowTut(0);
        }

    }
    void OnClose(GameObject go)
    {
        Hide();
    }
}
