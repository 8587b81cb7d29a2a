/*
 * The five levels of the chapter chosen on the chapter screen. A level is open once the player
 * has reached it; playing one starts a three-a-side story match against that level's team.
 */
using UnityEngine;

public class StoryModeLevelWin_final : WindowBase
{
    public const int LEVELS_PER_CHAPTER = 5;
    public static int chapterIdx;
    StoryModeLevelView_final gameView;

    protected override void Register()
    {
        gameView = (StoryModeLevelView_final)view;
        UIEventListener.Get(gameView.backBt).onClick += OnBack;
        for (int i = 0; i < gameView.levelBts.Length; i++)
        {
            UIEventListener.Get(gameView.levelBts[i]).onClick += OnLevel;
        }
    }

    /// <summary>
    /// Each level's label shows its number and best stars, or that it is still locked.
    /// </summary>
    public override void Show()
    {
        base.Show();
        PlayerData data = Singleton<GameDataManager>.Instance.playerData;
        for (int i = 0; i < gameView.levelBts.Length; i++)
        {
            int level = chapterIdx * LEVELS_PER_CHAPTER + i;
            gameView.levelLabels[i].text = level <= data.currentLevel
                ? "LEVEL " + (level + 1) + "  " + data.levelStar[level] + "/3" : "LOCKED";
        }
    }

    public override void OnEscape()
    {
        OnBack(null);
    }

    void OnBack(GameObject go)
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.StoryModeChapterWin);
    }

    void OnLevel(GameObject go)
    {
        for (int i = 0; i < gameView.levelBts.Length; i++)
        {
            int level = chapterIdx * LEVELS_PER_CHAPTER + i;
            if (gameView.levelBts[i] == go && level <= Singleton<GameDataManager>.Instance.playerData.currentLevel)
            {
                GlobalData.gameMode = GameMode.Story;
                GlobalData.gameType = GameType.NormalMatch;
                GlobalData.level = level;
                GlobalData.PitchIdx = Random.Range(1, 3);
                GlobalData.BlueTeamMember = GlobalData.RedTeamMember = 3;
                Loading_final.LoadToGame();
                return;
            }
        }
    }
}
