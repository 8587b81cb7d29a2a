/*
 * Shown between the halves; continue returns to the match and starts the second half.
 */
using UnityEngine;

public class HalfTimeWin : WindowBase
{
    HalfTimeView gameView;

    protected override void Register()
    {
        gameView = (HalfTimeView)view;
        UIEventListener.Get(gameView.continueBt).onClick += OnContinue;
    }

    void OnContinue(GameObject go)
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.GameWin);
        GameManager.instance.EndHalfTime();
    }
}
