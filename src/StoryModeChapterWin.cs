/*
 * The story chapter tiles; each tile opens its chapter's levels.
 */
using UnityEngine;

public class StoryModeChapterWin : WindowBase
{
    StoryModeChapterView gameView;

    /// <summary>
    /// This runs once, on the first Show, so the back button is bound a single time.
    /// </summary>
    protected override void Register()
    {
        gameView = (StoryModeChapterView)view;
        UIEventListener.Get(gameView.backBt).onClick += OnBack;
    }

    public override void Show()
    {
        base.Show();
        // Every tile's Init runs on each Show, not just the first, so the tiles are set up again
        // whenever the screen opens.
        for (int i = 0; i < gameView.chapters.Length; i++)
        {
            gameView.chapters[i].Init();
        }
    }

    public override void OnEscape()
    {
        OnBack(null);
    }

    void OnBack(GameObject go)
    {
        // Back and Escape both return to the main window.
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.MainWin);
    }
}
