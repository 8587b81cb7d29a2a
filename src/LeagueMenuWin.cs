/*
 * Picks the cup: button 0 the championship cup, button 1 the battle royale cup.
 */
using UnityEngine;

/// <summary>
/// Routes the league menu's clicks: every cup button shares one handler that finds its index, and
/// back or escape returns to the main menu.
/// </summary>
public class LeagueMenuWin : WindowBase
{
    LeagueMenuView gameView;

    protected override void Register()
    {
        gameView = (LeagueMenuView)view;
        UIEventListener.Get(gameView.backBt).onClick += OnBack;
        for (int i = 0; i < gameView.cupBts.Length; i++)
        {
            UIEventListener.Get(gameView.cupBts[i]).onClick += OnCup;
        }
    }

    public override void OnEscape()
    {
        // Escape reuses the back handler, which ignores its argument.
        OnBack(null);
    }

    void OnBack(GameObject go)
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.MainWin);
    }

    void OnCup(GameObject go)
    {
        for (int i = 0; i < gameView.cupBts.Length; i++)
        {
            // The clicked object is matched by reference, its position becomes the cup type, and a
            // click from an unlisted object changes nothing.
            if (gameView.cupBts[i] == go)
            {
                ChampionShipWin_final.type = i;
                Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.ChampionShipWin);
            }
        }
    }
}
