/*
 * Runs the quest window with three tabs: daily, weekly and growth. Show first re-rolls daily and
 * weekly quests once their stored expiry date has come, then opens the first tab that has a reward
 * to claim. All state lives in PlayerData: the *QuestType arrays index the CSV tables, the
 * matching *QuestNum arrays hold progress, and Finished_Num marks a slot as claimed. Claiming adds
 * the row's coins, marks the slot or raises the growth target, then redraws the tab. The static
 * checks are also used from outside through IsQuestFinished.
 */
using System;
using UnityEngine;

public class QuestWin_final : WindowBase
{
	/// <summary>
	/// A marker for a claimed slot; it is above any target, so the display code tests for equality
	/// before comparing progress with the target.
	/// </summary>
	private const int Finished_Num = 1000000;

	internal QuestView_final gameView;
	
	internal int currentTab = 0;

    /// <summary>
    /// Hooks up the close button, three tab buttons and three claim buttons, so the view arrays
    /// need at least three entries.
    /// </summary>
    protected override void Register()
    {
        base.Register();
		
		gameView = (QuestView_final) view;
		
		UIEventListener.Get(gameView.closeBt).onClick += OnClose;
		
		for (int i = 0; i < 3; i++)
		{
			UIEventListener.Get(gameView.smallTabs[i]).onClick += this.ChangeTab;
		}
		
		for (int i = 0; i < 3; i++)
		{
			UIEventListener.Get(gameView.questItem[i].getBt).onClick += this.GetReward;
		}
    }

    public override void Show()
    {
        base.Show();

        CheckDailyQuest();
        CheckWeeklyQuest();

        // Daily comes before weekly, which comes before growth. If nothing is claimable,
        // currentTab keeps the tab from the last time the window was open.
        if (IsDailyQuestFinished())
        {
            currentTab = 0;
        }
        else if (IsWeeklyQuestFinished())
        {
            currentTab = 1;
        }
        else if (IsGrowQuestFinished())
        {
            currentTab = 2;
        }

        ShowTab(currentTab);
    }

    /// <summary>
    /// The stored string is an expiry date. When it is empty it becomes today, and today &gt;=
    /// today, so a first run always rolls new quests.
    /// </summary>
    public static void CheckDailyQuest()
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;

        string dailyTime = playerData.dailyQuestTime;

        DateTime beforeTime;
        if (string.IsNullOrEmpty(dailyTime))
        {
            beforeTime = System.DateTime.Now.Date;
            playerData.dailyQuestTime = beforeTime.ToString("yyyy-MM-dd");
        }
        else
        {
            beforeTime = DateTime.Parse(dailyTime);
        }

        if (System.DateTime.Now.Date >= beforeTime)
        {
            int questNum = CSVData.instance.questDailyData.Length;
            // Draws until three different table rows are found, so the daily table needs at least
            // three rows or this never ends.
            for (int i = 0; i < 3; ) //生成3条每日任务 ，以免rand时出现重复
            {
                int randIndex = UnityEngine.Random.Range(0, questNum);
                bool isDrawn = false;
                // Only the slots already filled this round (j < i) are compared, so old entries in
                // later slots do not block a draw.
                for (int j = 0; j < i; j++)
                {
                    if (playerData.dailyQuestType[j] == randIndex)
                    {
                        isDrawn = true;
                        break;
                    }
                }

                if (!isDrawn)
                {
                    playerData.dailyQuestType[i] = randIndex;
                    playerData.dailyQuestNum[i] = 0;
                    i++;
                }
            }
            // Example: rolled on any day, the quests expire at the start of the next date, and the
            // first check on or after it rolls again.
            playerData.dailyQuestTime = DateTime.Now.Date.AddDays(1).ToString("yyyy-MM-dd");
        }
    }

    /// <summary>
    /// Works like CheckDailyQuest, but the new set lasts seven days from the roll date rather than
    /// to a fixed weekday.
    /// </summary>
    public static void CheckWeeklyQuest()
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;

        string weeklyTime = playerData.weeklyQuestTime;

        DateTime beforeTime;
        if (string.IsNullOrEmpty(weeklyTime))
        {
            beforeTime = System.DateTime.Now.Date;
            playerData.weeklyQuestTime = beforeTime.ToString("yyyy-MM-dd");
        }
        else
        {
            beforeTime = DateTime.Parse(weeklyTime);
        }

        if (System.DateTime.Now.Date >= beforeTime)
        {
            int questNum = CSVData.instance.questWeeklyData.Length;
            for (int i = 0; i < 3; ) //生成3条每周任务 ，以免rand时出现重复
            {
                int randIndex = UnityEngine.Random.Range(0, questNum);
                bool isDrawn = false;
                for (int j = 0; j < i; j++)
                {
                    if (playerData.weeklyQuestType[j] == randIndex)
                    {
                        isDrawn = true;
                        break;
                    }
                }

                if (!isDrawn)
                {
                    playerData.weeklyQuestType[i] = randIndex;
                    playerData.weeklyQuestNum[i] = 0;
                    i++;
                }
            }
            playerData.weeklyQuestTime = DateTime.Now.Date.AddDays(7).ToString("yyyy-MM-dd");
        }
    }

    private void GetReward(GameObject go)
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;

        var index = -1;
        // Finds which row's claim button was clicked and ignores clicks from any other object.
        for (int i = 0; i < 3; i++)
        {
            if (gameView.questItem[i].getBt == go)
            {
                index = i;
                break;
            }
        }

        if (index < 0)
            return;

        // claimCoins was set by ShowContent when the row was drawn as claimable.
        Singleton<GameDataManager>.Instance.CoinNum += gameView.questItem[index].claimCoins;
        Singleton<AudioManager>.Instance.GetScrew();

        // On the growth tab, row 0 is the level milestone and row 1 the chapter milestone.
        // Claiming moves the target up by one. Example: claiming level 7 sets the target to 8,
        // which pays 800.
        if (currentTab == 2) //成长任务
        {
            if (index == 0)
                playerData.currentRewardLevel += 1;
            else
                playerData.currentRewardChapter += 1;
        }
        else if (currentTab == 1)
        {
			Platform.FlurryLogEvent("Finish_weekly_quest");
			// Marks the slot as claimed so it shows as done and no longer counts as claimable.
			playerData.weeklyQuestNum[index] = Finished_Num;
        }
        else if (currentTab == 0)
        {
			Platform.FlurryLogEvent("Finish_daily_quest");
			playerData.dailyQuestNum[index] = Finished_Num;
            // Only daily claims raise this running total.
            playerData.dailyTaskFinished++;
        }

        // Redraws so the claimed row shows its new state at once.
        ShowTabContent(currentTab);		
    }
	
	/// <summary>
	/// Only unselected tabs can be clicked, because ShowTab hides the small button of the selected
	/// tab.
	/// </summary>
	private void ChangeTab(GameObject go)
	{
		for (int i = 0; i < 3; i++)
		{
			if (go == gameView.smallTabs[i]) {
				currentTab = i;
				ShowTab(i);
			}
		}
	}
    
    private void OnClose(GameObject go)
    {
        Hide();
    }

    public void ShowTabContent(int idx)
    {
        switch (idx)
        { 
            case 0: SetDailyQuest(); break;
            case 1: SetWeeklyQuest(); break;
            case 2: SetGrowQuest(); break;
        }
    }

    /// <summary>
    /// Draws one row per assigned quest. The type id is 1-based, hence type-1. Claimed slots show
    /// as done, progress at or above the target shows as claimable, and anything else shows as
    /// "progress/target". Example: target 5 and progress 3 shows "3/5".
    /// </summary>
    private void SetDailyQuest()
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;

        var quests = playerData.dailyQuestType;
        for (int i = 0; i < quests.Length; i++)
        {
            var data = CSVData.instance.questDailyData[quests[i]];
            string questStr = string.Format(CSVData.instance.questTypeData[data.type-1].quest, data.value);

            if (playerData.dailyQuestNum[i] == Finished_Num)
            {
                gameView.questItem[i].ShowContent(questStr, 2, 0, string.Empty);
            }
            else if (data.value <= playerData.dailyQuestNum[i])
            {
                gameView.questItem[i].ShowContent(questStr, 1, data.reward, string.Empty);
            }
            else
            {
                gameView.questItem[i].ShowContent(questStr, 0, data.reward, playerData.dailyQuestNum[i] +"/"+ data.value);
            }
        }
    }

    /// <summary>
    /// Same state rules as SetDailyQuest, using the weekly arrays and table.
    /// </summary>
    private void SetWeeklyQuest()
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;

        var quests = playerData.weeklyQuestType;
        for (int i = 0; i < quests.Length; i++)
        {
            var data = CSVData.instance.questWeeklyData[quests[i]];

            string questStr = string.Format(CSVData.instance.questTypeData[data.type - 1].quest, data.value);

            if (playerData.weeklyQuestNum[i] == Finished_Num)
            {
                gameView.questItem[i].ShowContent(questStr, 2, 0, string.Empty);
            }
            else if (data.value <= playerData.weeklyQuestNum[i])
            {
                gameView.questItem[i].ShowContent(questStr, 1, data.reward, string.Empty);
            }
            else
            {
                gameView.questItem[i].ShowContent(questStr, 0, data.reward, playerData.weeklyQuestNum[i] + "/" + data.value);
            }
        }
    }

    /// <summary>
    /// Row 0 offers level milestones up to 50 and pays level × 100. Row 1 offers chapter milestones
    /// up to 10 and pays chapter × 1000. Past either cap the row shows as done. Example: target
    /// level 7 with currentLevel 9 is claimable for 700.
    /// </summary>
    private void SetGrowQuest()
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;

        int itemIdx = 0;

        if (playerData.currentRewardLevel <= GlobalDefine.TOTAL_LEVELS)
        {
            string progress = "Up to Level "+playerData.currentRewardLevel;

            if (playerData.currentLevel >= playerData.currentRewardLevel)
            {
                gameView.questItem[itemIdx].ShowContent(progress, 1, playerData.currentRewardLevel * 100, string.Empty);
            }
            else
            {
                gameView.questItem[itemIdx].ShowContent(progress, 0, playerData.currentRewardLevel * 100, string.Empty);
            }
        }
        else
        {
            string progress = "Up to Level " + GlobalDefine.TOTAL_LEVELS;
            gameView.questItem[itemIdx].ShowContent(progress, 2, 0, string.Empty);
        }

        itemIdx++;
        if (playerData.currentRewardChapter <= GlobalDefine.TOTAL_CHAPTERS)
        {
            string progress = "Finish Chapter " + playerData.currentRewardChapter;
            if (playerData.currentChapter >= playerData.currentRewardChapter)
            {
                gameView.questItem[itemIdx].ShowContent(progress, 1, playerData.currentRewardChapter * 1000, string.Empty);
            }
            else
            {
                gameView.questItem[itemIdx].ShowContent(progress, 0, playerData.currentRewardChapter * 1000, string.Empty);
            }
        }
        else
        {
            string progress = "Finish Chapter " + GlobalDefine.TOTAL_CHAPTERS;
            gameView.questItem[itemIdx].ShowContent(progress, 2, 0, string.Empty);
        }

        itemIdx++;
        // Hides the third row; ShowContent turns it back on when another tab draws it.
        for (int i = itemIdx; i < 3; i++)
        {
            gameView.questItem[i].gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// The selected tab shows its big graphic and hides its small button; every other tab does the
    /// reverse.
    /// </summary>
    public void ShowTab(int idx)
    {
        for (int i = 0; i < 3; i++)
        {
            if (i == idx)
            {
                gameView.smallTabs[i].SetActiveRecursively(false);
                gameView.bigTabs[i].SetActiveRecursively(true);
            }
            else
            {
                gameView.smallTabs[i].SetActiveRecursively(true);
                gameView.bigTabs[i].SetActiveRecursively(false);
            }
        }

        ShowTabContent(idx);
    }

    /// <summary>
    /// Runs the expiry checks first, so just asking this question can re-roll quests and change
    /// player data.
    /// </summary>
    public static bool IsQuestFinished()
    {
        CheckDailyQuest();
        CheckWeeklyQuest();

        return IsDailyQuestFinished() || IsWeeklyQuestFinished() || IsGrowQuestFinished();
    }

    /// <summary>
    /// Here "finished" means reached but not yet claimed; claimed slots hold Finished_Num and are
    /// skipped.
    /// </summary>
    public static bool IsDailyQuestFinished()
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        var quests = playerData.dailyQuestType;

        bool isFinished = false;
        for (int i = 0; i < quests.Length; i++)
        {
            var data = CSVData.instance.questDailyData[quests[i]];

            if (playerData.dailyQuestNum[i] != Finished_Num && data.value <= playerData.dailyQuestNum[i])
            {
                isFinished = true;
                break;
            }
        }

        return isFinished;
    }

    public static bool IsWeeklyQuestFinished()
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        var quests = playerData.weeklyQuestType;

        bool isFinished = false;
        for (int i = 0; i < quests.Length; i++)
        {
            var data = CSVData.instance.questWeeklyData[quests[i]];

            if (playerData.weeklyQuestNum[i] != Finished_Num && data.value <= playerData.weeklyQuestNum[i])
            {
                isFinished = true;
                break;
            }
        }

        return isFinished;
    }

    /// <summary>
    /// Uses the same conditions that make SetGrowQuest draw a row as claimable.
    /// </summary>
    public static bool IsGrowQuestFinished()
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        bool isFinished = false;

        if (playerData.currentRewardLevel <= GlobalDefine.TOTAL_LEVELS && playerData.currentLevel >= playerData.currentRewardLevel)
        {
            isFinished = true;
        }
        if (playerData.currentRewardChapter <= GlobalDefine.TOTAL_CHAPTERS && playerData.currentChapter >= playerData.currentRewardChapter)
        {
            isFinished = true;
        }
        return isFinished;
    }
}
