/*
 * Runs the exit confirmation window. Showing it asks the platform for a small full-screen ad and
 * starts a loop that, every 0.2 seconds, moves the upper and lower parts apart while that ad is
 * visible and back together when it is gone. Hiding it closes the ad if it is up and stops the
 * loop. The buttons quit the application, close the window or open more games.
 */
using System.Collections;
using UnityEngine;

public class ExitWin_final : WindowBase
{
    public bool showingAD;
    private WaitForSeconds wait02s = new WaitForSeconds(0.2f);
    internal ExitView_final gameView;
    public override void Show()
    {
        base.Show();
        Platform.ShowFullScreenExitSmall();
        // Reset so that the first poll after showing applies the ad layout if the ad is already
        // up.
        showingAD = false;
        StartCoroutine(CheckUpdate_Seq());
    }
    public override void Hide()
    {
        base.Hide();
        if (Platform.IsFullScreenSmallShowing())
        {
            Platform.HideFullScreenSmall();
        }
        StopAllCoroutines();
    }
    IEnumerator CheckUpdate_Seq()
    {
        while (true)
        {
            CheckUpdate();
            yield return wait02s;
        }
    }
    protected override void Register()
    {
        base.Register();
        gameView = (ExitView_final)view;
        UIEventListener.Get(gameView.yesBt).onClick += YesBtOnClick;
        UIEventListener.Get(gameView.noBt).onClick += NoBtOnClick;
        UIEventListener.Get(gameView.moreGameBt).onClick += MoregameBtOnClick;
    }

    void CheckUpdate()
    {
        if (!showingAD && Platform.IsFullScreenSmallShowing())
        {
            showingAD = true;
            ShowWithAd();
        }
        // Both checks run in one poll, but each flips showingAD, so at most one of them changes
        // the layout.
        if(showingAD && !Platform.IsFullScreenSmallShowing())
        {
            showingAD = false;
            ShowWithoutAd();
        }
    }

    void ShowWithAd()
    {
        gameView.upObj.localPosition = new Vector3(0, 205, 0);
        gameView.lowerObj.localPosition = new Vector3(0, -185, 0);
    }
    void ShowWithoutAd()
    {
        gameView.upObj.localPosition = new Vector3(0, 80, 0);
        gameView.lowerObj.localPosition = new Vector3(0, -50, 0);
    }

    public void YesBtOnClick(GameObject go)
    {
        Application.Quit();
    }

    public void NoBtOnClick(GameObject go)
    {
        Hide();
    }

    public void MoregameBtOnClick(GameObject go)
    {
        Platform.ShowMoreGames();
    }
}
