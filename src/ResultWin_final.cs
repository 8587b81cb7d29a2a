/*
 * The match result. Show settles the match once: it pays the coin reward and experience and, in a
 * cup, records the game in the bracket. Back returns to the menu.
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
        bool win = IsWin();
        Reward = win ? WIN_COIN : LOSE_COIN;
        Singleton<GameDataManager>.Instance.CoinNum += Reward;
        Singleton<GameDataManager>.Instance.AddExp(win ? WIN_EXP : LOSE_EXP);
        if (GlobalData.gameMode == GameMode.Champion)
        {
            ChampionShipWin_final.FinishedMatch(win);
        }
        Singleton<GameDataManager>.Instance.Save();
        Singleton<AudioManager>.Instance.PlayWinOrLose(win);
        gameView.resultLabel.text = win ? "YOU WIN" : "YOU LOSE";
        gameView.rewardLabel.text = Reward.ToString();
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
