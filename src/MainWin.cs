/*
 * The main menu: the entry to quick play, the story chapters, the championship, the lucky
 * wheel and the garage. Escape asks whether to leave the game.
 */
using UnityEngine;

public class MainWin : WindowBase
{
    MainView gameView;

    protected override void Register()
    {
        gameView = (MainView)view;
        UIEventListener.Get(gameView.quickPlayBt).onClick += OnQuickPlay;
        UIEventListener.Get(gameView.storyBt).onClick += OnStory;
        UIEventListener.Get(gameView.championBt).onClick += OnChampion;
        UIEventListener.Get(gameView.luckyWheelBt).onClick += OnLuckyWheel;
        UIEventListener.Get(gameView.garageBt).onClick += OnGarage;
    }

    public override void OnEscape()
    {
        Singleton<UIManager>.Instance.ShowPopWin(WindowName.ExitWin, true);
    }

    void OnQuickPlay(GameObject go)
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.QuickPlayWin);
    }

    void OnStory(GameObject go)
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.StoryModeChapterWin);
    }

    void OnChampion(GameObject go)
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.LeagueMenuWin);
    }

    void OnLuckyWheel(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowPopWin(WindowName.LuckyWheelWin, true);
    }

    // As the showroom car opens the garage, but the garage's own Show picks the part to show.
    void OnGarage(GameObject go)
    {
        Singleton<AudioManager>.Instance.UI_ChangeToGarage();
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.GarageWin);
        Singleton<UIScene>.Instance.ShowGarageCamera();
    }
}
