/*
 * The match pause. The match window stops time as it opens it; resume starts time again and
 * returns to the match, quit leaves for the menu.
 */
using UnityEngine;

public class PauseWin : WindowBase
{
    PauseView gameView;

    protected override void Register()
    {
        gameView = (PauseView)view;
        UIEventListener.Get(gameView.resumeBt).onClick += OnResume;
        UIEventListener.Get(gameView.quitBt).onClick += OnQuit;
    }

    public override void OnEscape()
    {
        OnResume(null);
    }

    void OnResume(GameObject go)
    {
        Time.timeScale = 1;
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.GameWin);
    }

    void OnQuit(GameObject go)
    {
        Time.timeScale = 1;
        Application.LoadLevel("UIScene");
    }
}
