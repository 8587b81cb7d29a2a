/*
 * Keeps the player's save data and settings. Awake loads both from two files under
 * Application.persistentDataPath, and DataHelper_final writes them back whenever coins or gems
 * change, on destroy and on pause. The coin and gem properties track total amounts gained, pass
 * amounts spent to CheckQuest and notify the static change callbacks. The first-entry time and the
 * daily sale markers live in PlayerPrefs and drive the timed sale checks. Level-ups and BP totals
 * are read from CSVData tables.
 */
using System;
using System.Text;
using UnityEngine;


[ExecuteInEditMode]
public class GameDataManager : Singleton<GameDataManager>
{    
    string PlayerDataFilePath;
    string SettingDataFilePath;
    public PlayerData playerData;
    public PlayerGameSetting gameSetting;
    public static Void_Int_Delegate onCoinNumChange;
    public static Void_Int_Delegate onGemNumChange;

    public int CoinNum
    {
        get
        {
            return playerData.coin;
        }
        set
        {
            // A gain adds to the lifetime coinGet total, a spend goes to quest type 13, and an
            // unchanged value returns without saving. For example, 500 to 800 adds 300 to coinGet,
            // and 800 to 500 calls CheckQuest(13, 300); either change then saves both files.
            if (value > playerData.coin)
            {
                playerData.coinGet += value - playerData.coin;
            }
            else if (value < playerData.coin)
            {
                CheckQuest(13, playerData.coin - value);
            }
            else
            {
                return;
            }
                playerData.coin = value;
            if (onCoinNumChange != null)
            {
                onCoinNumChange(playerData.coin);
            }
            Save();
        }
    }
    public int GemNum
    {
        get
        {
            return playerData.gem;
        }
        set
        {            
            // Same bookkeeping as CoinNum, using gemsGet and quest type 14, except that assigning
            // the current value still notifies and saves.
            if (value > playerData.gem)
            {
                playerData.gemsGet += value - playerData.gem;
            }
            else if (value < playerData.gem)
            {
                CheckQuest(14, playerData.gem - value);
            }
            playerData.gem = value;
            if (onGemNumChange != null)
                onGemNumChange(playerData.gem);
            Save();
        }
    }

    public bool IsAdFree
    {
        get
        {
            return gameSetting.isAdFree;
        }
        set
        {
            // Not saved here; the flag reaches disk on the next Save.
            gameSetting.isAdFree = value;
        }
    }

    public static bool isFirstEnter
    {
        get
        {
            return PlayerPrefs.GetInt("FirstEnter", 0) == 0; 

        }
        set
        {
            // The assigned value is ignored: any assignment marks first entry as done and stamps
            // EnterTick with the current time.
            PlayerPrefs.SetInt("FirstEnter", 1);
            PlayerPrefs.SetString("EnterTick", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }

    public static DateTime GetEnterTick()
    {
        string time = PlayerPrefs.GetString("EnterTick");
        // With no stored time, the current time is stored and returned, so the sale window starts
        // from the first call.
        if (string.IsNullOrEmpty(time))
        {
            PlayerPrefs.SetString("EnterTick", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return DateTime.Now;
        }
        else
            return DateTime.Parse(time);       
    }

    /// <summary>
    /// Adds num to the progress of quests whose CSV type equals questID. Finished quests, where
    /// progress is at or above value, are skipped, and progress is clamped at value: a target of 10
    /// with progress 8 and num 5 ends at 10. Only the first matching daily slot is credited per
    /// call, while every matching weekly slot is.
    /// </summary>
    public void CheckQuest(int questID, int num)
    {
        PlayerData data = playerData;
        int[] type = data.dailyQuestType;
        //check daily
        for (int i = 0; i < type.Length; ++i)
        {
            // dailyQuestType holds row indices into questDailyData and runs parallel to
            // dailyQuestNum.
            QuestDailyData qd = CSVData.instance.questDailyData[type[i]];
            if (qd.value > data.dailyQuestNum[i]) {
                if (qd.type == questID) {
                    data.dailyQuestNum[i] += num;
                    if (qd.value < data.dailyQuestNum[i]) {
                        data.dailyQuestNum[i] = qd.value;
                    }
                    break;
                }
            }
        }
        type = data.weeklyQuestType;
        for (int i = 0; i < type.Length; ++i)
        {
            QuestWeeklyData qd = CSVData.instance.questWeeklyData[type[i]];
            if (qd.value > data.weeklyQuestNum[i]) {
                if (qd.type == questID) {
                    data.weeklyQuestNum[i] += num;
                    if (qd.value < data.weeklyQuestNum[i]) {
                        data.weeklyQuestNum[i] = qd.value;
                    }
                }
            }
        }
        
    }
    public bool IsAlreadyBuySale()
    {
        // The sale checks tie car 3 to saleIdx 0 and car 4 to saleIdx 1; with both bought there is
        // nothing left to offer.
        return playerData.hasBoughtCar[3] && playerData.hasBoughtCar[4];
    }
    public bool CouldShowResultSale()
    {
        if (!playerData.hasBoughtCar[3])
        {
            gameSetting.saleIdx = 0;
            return true;
        }
        else if (!playerData.hasBoughtCar[4])
        {
            gameSetting.saleIdx = 1;
            return true;
        }
        return false;
    }

    public bool CouldShowSale()
    {
        if (gameSetting.shouldShowSale)
        {
            // The sale lasts 48 hours from first entry, or 96 hours once car 3 is bought. Entering
            // at noon on day one without car 3 ends the sale at noon on day three.
            double hours = 48;
            if (playerData.hasBoughtCar[3])
            {
                hours = 48 * 2;
            }
            DateTime endTime = GetEnterTick().AddHours(hours);
            // An expired or fully bought sale clears shouldShowSale, so later calls return false
            // at once.
            if (endTime < DateTime.Now)
            {
                gameSetting.shouldShowSale = false;
                return false;
            }
            if (!playerData.hasBoughtCar[3])
            {
                gameSetting.saleIdx = 0;
                return true;
            }
            else if (!playerData.hasBoughtCar[4])
            {
                gameSetting.saleIdx = 1;
                return true;
            }
            gameSetting.shouldShowSale = false;
            return false;
        }
        return false;
        
    }

    public bool HaveShowSaleToday()
    {
        // Returns true only if the stored day is today; otherwise it stores the current time and
        // returns false. So the first call on each new day returns false, and later calls that day
        // return true.
        string time = PlayerPrefs.GetString("SaleDay");
        if (string.IsNullOrEmpty(time))
        {
            PlayerPrefs.SetString("SaleDay", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return false;
        }
        bool haveShowToday = DateTime.Parse(time).Date == DateTime.Now.Date;
        if (!haveShowToday)
            PlayerPrefs.SetString("SaleDay", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

        return haveShowToday;
    }

    public bool HaveShowSaleGarage()
    {
        string time = PlayerPrefs.GetString("SaleGarage");
        if (string.IsNullOrEmpty(time))
        {
            PlayerPrefs.SetString("SaleGarage", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return false;
        }
        bool haveShow = DateTime.Parse(time).Date == DateTime.Now.Date;
        if (!haveShow)
            PlayerPrefs.SetString("SaleGarage", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

        return haveShow;

    }
    public void Save()
    {
        DataHelper_final.Save(playerData, PlayerDataFilePath);
        DataHelper_final.Save(gameSetting, SettingDataFilePath);
    }
    // Use this for initialization
    void Awake()
    {
        InitPlayerData();
    }
    void InitPlayerData()
    {
        Debug.LogError("InitPlayerData()");
        // Fixed file names under the persistent data folder, one for progress and one for
        // settings.
        PlayerDataFilePath = Application.persistentDataPath + "/abf2e34b";
        SettingDataFilePath = Application.persistentDataPath + "/ce23dda1";
        playerData = (PlayerData)DataHelper_final.Load(PlayerDataFilePath);
        if (playerData == null)
        {
            CreateNewRecord();
        }
        else
        {
            // Saves without the cup arrays get seven fresh MatchInfo entries each. Only slot 0 is
            // tested, so a partly filled array is left as it is.
            if (playerData.normalMatchCup == null)
            {
                playerData.normalMatchCup = new MatchInfo[7];
            }
            if (playerData.normalMatchCup[0] == null)
            {
                for (int i = 0; i < playerData.normalMatchCup.Length; i++)
                {
                    playerData.normalMatchCup[i] = new MatchInfo();
                }
            }
            if (playerData.deathCup == null)
            {
                playerData.deathCup = new MatchInfo[7];
            }
            if (playerData.deathCup[0] == null)
            {
                for (int i = 0; i < playerData.deathCup.Length; i++)
                {
                    playerData.deathCup[i] = new MatchInfo();
                }
            }
            // Written back so the filled-in arrays are on disk even if Save never runs.
            DataHelper_final.Save(playerData, PlayerDataFilePath);
        }
        gameSetting = (PlayerGameSetting)DataHelper_final.Load(SettingDataFilePath);
        if (gameSetting == null)
        {
            gameSetting = new PlayerGameSetting();
        }
    }

    public void CreateNewRecord()
    {
        Debug.LogError("CreateNewRecord()");
        playerData = new PlayerData();
        // Starting inventory: car 0, vent 1, wheel 1, fire 0, weapon 0 and 2000 coins.
        playerData.hasBoughtCar[0] = true;
        playerData.hasBoughtVent[1] = true;
        playerData.hasBoughtWheel[1] = true;
        playerData.hasBoughtFire[0] = true;
        playerData.hasBoughtWeapon[0] = true;
        playerData.coin = 2000;
        playerData.gem = 0;
        for (int i = 0; i < playerData.normalMatchCup.Length; i++)
        {
            playerData.normalMatchCup[i] = new MatchInfo();
        }
        for (int i = 0; i < playerData.deathCup.Length; i++)
        {
            playerData.deathCup[i] = new MatchInfo();
        }
        DataHelper_final.Save(playerData, PlayerDataFilePath);
    }

    public void OnDestroy() {
        Save();
    }

    public void OnApplicationPause(bool paused)
    {
        // Saves only when pausing, not when resuming.
        if (paused)
        {
            Save();
        }
    }

    /// <summary>
    /// Adds exp and raises at most one level per call, carrying the remainder over. At level 2 with
    /// next_exp 100 and exp 90, adding 30 gives level 3 with exp 20. Returns false for zero exp or
    /// at GlobalDefine.TOTAL_PLAYERLV; in both cases no exp is added.
    /// </summary>
    public bool AddExp(int exp) {
        if (exp == 0)
        {
            return false;
        }
        if (playerData.playerLevel == GlobalDefine.TOTAL_PLAYERLV)
        {
            //max level;
            return false;
        }
        bool getNewLevel = false;
        playerData.exp += exp;
        int levelId = playerData.playerLevel;
        int nextExp = CSVData.instance.playerLevelData[levelId].next_exp;
        if (playerData.exp >= nextExp)
        {
            playerData.playerLevel++;
            playerData.exp -= nextExp;
            getNewLevel = true;
            Platform.FlurryLogEventMap("other", "Player_Level", playerData.playerLevel.ToString());
        }
        return getNewLevel;
    }

    /// <summary>
    /// Sums BP from the car, the player's level, the decor (skipped when decIdx is 0), the tyre and
    /// the rocket. The decor, wheel and vent indices are one-based, so wheelIdx 2 reads
    /// tyreData[1].
    /// </summary>
    public int GetBPValue(int carIdx, int wheelIdx, int ventIdx, int decIdx) {
        int val = 0;
        CarItemData cid = CSVData.instance.carItemData[carIdx];
        val += cid.bp;
        PlayerLevelData pld = CSVData.instance.GetPlayerLevelData(playerData.playerLevel);
        val += pld.bp;
        if(decIdx>0)
        {
            DecorData dd = CSVData.instance.decorData[decIdx-1];
            val += dd.bp;
        }
        TyreData td = CSVData.instance.tyreData[wheelIdx - 1];
        val += td.bp;
        RocketData rd = CSVData.instance.rocketData[ventIdx - 1];
        val += rd.bp;
        return val;
    }
}
