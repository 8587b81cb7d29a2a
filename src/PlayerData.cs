/*
 * Serializable save record for one player: currencies, level and experience, equipped and owned
 * garage items, quest slots, level stars, cup progress, roulette counters and statistics. The
 * purchase methods act only on the first purchase of an item. Each then logs an analytics event,
 * sets the owned flag, marks a slot in the shared HasGetWheelItem table and raises that category's
 * count. PlayerGameSetting is a separate serializable record of sound, notification, ad and sale
 * options and counters.
 */
using System;

[Serializable]
public class PlayerData
{
    //-------货币--------
    public int coin;
    public int gem;
    //-------基本信息--------
    public int myTeamIdx;
    public int playerLevel;
    public int wheelCoin;
    public int exp;
    public int tutorialState;
    //-------商店轮胎等购买物品装备--------
    public int carID;
    public int fireID;
    public int weaponID;
    public int wheelID = 1;
    public int ventID = 1;
    public int orID = -1;
    public int boostID = -1;
    //-------物品购买--------
    public bool[] hasBoughtCar = new bool[GlobalDefine.TOTAL_CARS];
    public bool[] hasBoughtVent = new bool[7];
    public bool[] hasBoughtOrnament = new bool[11];
    public bool[] hasBoughtWheel = new bool[7];
    public bool[] hasBoughtFire = new bool[11];
    public bool[] hasBoughtWeapon = new bool[11];
    public int[] boostNum = new int[GlobalDefine.TOTAL_BOOST];
    //-------每日、每周、成长 任务--------
    public int[] dailyQuestType = new int[3];
    public int[] dailyQuestNum = new int[3];
    public int[] weeklyQuestType = new int[3];
    public int[] weeklyQuestNum = new int[3];
    public int[] growQuestState = new int[2];
    public string dailyQuestTime;
    public string weeklyQuestTime;
    //-------关卡--------
    public int currentChapter;
    public int currentLevel;
    public int currentRewardChapter = 1;
    public int currentRewardLevel = 1;
    public int lastFirstPlayLevel;
    public int[] levelStar = new int[GlobalDefine.TOTAL_LEVELS];
    public int[] chapterStar = new int[GlobalDefine.TOTAL_CHAPTERS];
    public bool[] hasGetChapterBox = new bool[GlobalDefine.TOTAL_CHAPTERS];
    //-------杯赛、死亡竞赛、成就--------
    public int cup1, cup2;//普通杯，死亡杯的进度
    public bool hasGetReward1, hasGetReward2;
    public MatchInfo[] normalMatchCup = new MatchInfo[7];
    public MatchInfo[] deathCup = new MatchInfo[7];
    public int cup1State = -1;
    public int cup2State = -1;
    //-------奖励轮盘--------
    public int luckWheelTimes;
    //-------奖励轮盘玩法--------
    public int coinGet;
    public int gemsGet;
    public int orGet;
    /// <summary>
    /// These counts start at 1 and the Bought methods raise them by one per new item, while
    /// coinGet, gemsGet and orGet start at 0.
    /// </summary>
    public int carGet = 1;
    public int tyreGet = 1;
    public int rocketGet = 1;
    public int weaponGet = 1;
    //-------玩家数据统计--------
    public int maxBP;
    public int matchesFinished;
    public int goalsAchieve;
    public int opponentCrash;
    public int mvpAchieve;
    public int dieTimes;
    public int equipTimes;
    //-------每日任务、成就--------
    public int dailyTaskFinished;
    public int boostUsed;
    public int[] achievementState = new int[GlobalDefine.TOTAL_ACHIEVEMENTS];

    public bool[] hasTut = new bool[4];
    /// <summary>
    /// One table of 50 flags shared by all garage categories, each at its own offset: car idx-1,
    /// tyre idx+5, rocket idx+10, ornament idx+16, weapon idx+25. For example, tyre 2 marks slot 7
    /// and weapon 3 marks slot 28.
    /// </summary>
    public bool[] HasGetWheelItem=new bool[50];
    /// <summary>
    /// Needs idx of at least 1, because the car's slot in HasGetWheelItem is idx-1; the analytics
    /// event reports idx+1.
    /// </summary>
    public void BoughtCar(int idx)
    {
        if (!hasBoughtCar[idx])
        {
            Platform.FlurryLogEventMap("Garage", "car", (idx+1).ToString());
            HasGetWheelItem[idx - 1] = true;
            hasBoughtCar[idx] = true;
            carGet++;
        }
    }
    public void BoughtTyre(int idx)
    {
        // A repeat purchase of the same tyre changes nothing and logs nothing; tyre, rocket and
        // ornament events report idx unchanged.
        if (!hasBoughtWheel[idx])
        {
            Platform.FlurryLogEventMap("Garage", "tyre", idx.ToString());
            HasGetWheelItem[idx + 5] = true;
            hasBoughtWheel[idx] = true;
            tyreGet++;
        }
    }
    public void BoughtRocket(int idx)
    {
        if (!hasBoughtVent[idx])
        {
            Platform.FlurryLogEventMap("Garage", "rocket", idx.ToString());
            HasGetWheelItem[idx + 10] = true;
            hasBoughtVent[idx] = true;
            rocketGet++;
        }
    }
    public void BoughtOr(int idx)
    {
        if (!hasBoughtOrnament[idx])
        {
            Platform.FlurryLogEventMap("Garage", "decor", idx.ToString());
            HasGetWheelItem[idx + 16] = true;
            hasBoughtOrnament[idx] = true;
            orGet++;
        }
    }
    public void BoughtWeapon(int idx)
    {
        if (!hasBoughtWeapon[idx])
        {
            Platform.FlurryLogEventMap("Garage", "weapon", (idx + 1).ToString());
            HasGetWheelItem[idx + 25] = true;
            hasBoughtWeapon[idx] = true;
            weaponGet++;
        }
    }

    /// <summary>
    /// Unlike the Bought methods, this has no ownership check: every call adds one boost of that
    /// kind and logs an event.
    /// </summary>
    public void GetBoost(int idx)
    {
        boostNum[idx]++;
        Platform.FlurryLogEventMap("Garage", "boost", (idx + 1).ToString());
    }


}

[Serializable]
public class PlayerGameSetting
{
    /// <summary>
    /// Sound, music, notifications and the sale and daily-reward prompts default to on.
    /// </summary>
    public bool isSoundOn=true;
    public bool isMusicOn=true;
    public bool isNotificationOn=true;
    public bool isAdFree;
    public bool shouldShowSale=true;
    public bool shouldShowDailyReward=true;
    public bool showDailySale=true;
    public string lastWatchVideoAdsTime=string.Empty;
    public bool hasShowRate;
    public bool hasShowMoreGameRedDot;
    public int saleIdx;
    public int loseCnt;
    public int winCnt;
    public int watchVideoCntToday;
}
