/*
 * The match result. Show settles the match once: it pays the coin reward and experience, records
 * the statistics and quest counts, and records the game in the cup's bracket or the story level's
 * stars. Back returns to the menu.
 */
using UnityEngine;

public class ResultWin_final : WindowBase
{
    public const int WIN_COIN = 200;
    public const int LOSE_COIN = 50;
    public const int WIN_EXP = 3;
    public const int LOSE_EXP = 1;
    ResultView_final gameView;

    /// <summary>
    /// The coins this match paid; the video button multiplies it.
    /// </summary>
    public int Reward { get; private set; }

    /// <summary>
    /// The blue team is the player's. In a deathmatch each death scores for the dead car's team,
    /// so the side with more deaths loses.
    /// </summary>
    public static bool IsWin()
    {
        GameSession_final session = GameManager.instance.gameSession;
        if (GameManager.instance.gameType == GameType.Deathmatch)
        {
            return session.redScores > session.blueScores;
        }
        return session.blueScores > session.redScores;
    }

    protected override void Register()
    {
        gameView = (ResultView_final)view;
        UIEventListener.Get(gameView.backBt).onClick += OnBack;
    }

    public override void Show()
    {
        base.Show();
        GameDataManager dataManager = Singleton<GameDataManager>.Instance;
        PlayerData data = dataManager.playerData;
        GameSession_final session = GameManager.instance.gameSession;
        bool win = IsWin();
        int exp = win ? WIN_EXP : LOSE_EXP;
        // The player level's coin bonus is a fraction of the base reward: 0.05 pays 5% more.
        float bonus = CSVData.instance.GetPlayerLevelData(data.playerLevel).GetCoinGet();
        Reward = (int)((win ? WIN_COIN : LOSE_COIN) * (1 + bonus));
        dataManager.CoinNum += Reward;
        dataManager.AddExp(exp);

        // Every match counts as finished, the player's car's own goals, a win and an MVP.
        int goals = Singleton<CarManager>.Instance.playerController.carData.goal;
        bool mvp = IsMvp();
        data.matchesFinished++;
        data.goalsAchieve += goals;
        dataManager.CheckQuest(1, 1);
        dataManager.CheckQuest(3, goals);
        if (win)
            dataManager.CheckQuest(2, 1);
        if (mvp)
        {
            data.mvpAchieve++;
            dataManager.CheckQuest(4, 1);
        }

        string stars = "";
        if (GlobalData.gameMode == GameMode.Champion)
        {
            ChampionShipWin_final.FinishedMatch(win);
        }
        else if (GlobalData.gameMode == GameMode.Story)
        {
            int star = RecordLevel(win, session.blueScores - session.redScores);
            stars = "  STARS " + star + "/3";
            if (win)
                dataManager.CheckQuest(5, 1);
        }
        dataManager.Save();
        Singleton<AudioManager>.Instance.PlayWinOrLose(win);
        gameView.resultLabel.text = win ? "YOU WIN" : "YOU LOSE";
        gameView.rewardLabel.text = Reward.ToString();
        gameView.expLabel.text = "+" + exp + " EXP";
        gameView.statsLabel.text = "GOALS " + goals + "  CRASHES " + Singleton<CarManager>.Instance.playerController.carData.crash
            + (mvp ? "  MVP" : "") + stars;
    }

    /// <summary>
    /// The player's car is the match's MVP when it scored at all and beats every other car's score.
    /// </summary>
    static bool IsMvp()
    {
        CarManager cars = Singleton<CarManager>.Instance;
        int best = cars.playerController.carData.GetScore();
        if (best == 0)
            return false;
        foreach (CarBase[] team in new[] { cars.blueTeamC, cars.redTeamC })
        {
            foreach (CarBase car in team)
            {
                if (car && car != cars.playerController && car.carData.GetScore() >= best)
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Keeps the story level's best stars (a win earns one a goal of difference, up to three) in
    /// levelStar and its chapter's chapterStar; winning the newest open level opens the next, and
    /// its fifth opens the next chapter. Returns this match's stars.
    /// </summary>
    static int RecordLevel(bool win, int goalDiff)
    {
        PlayerData data = Singleton<GameDataManager>.Instance.playerData;
        int level = GlobalData.level;
        int star = win ? Mathf.Clamp(goalDiff, 1, 3) : 0;
        if (star > data.levelStar[level])
        {
            data.chapterStar[GlobalData.GetChapterFromLevel()] += star - data.levelStar[level];
            data.levelStar[level] = star;
        }
        for (int i = 0; i < star; i++)
        {
            Singleton<AudioManager>.Instance.PlayGetStar(i);
        }
        if (win && level == data.currentLevel)
        {
            data.currentLevel++;
            data.currentChapter = data.currentLevel / StoryModeLevelWin_final.LEVELS_PER_CHAPTER;
        }
        return star;
    }

    public override void OnEscape()
    {
        OnBack(null);
    }

    void OnBack(GameObject go)
    {
        Application.LoadLevel("UIScene");
    }
}
