/*
 * Every data table of the game, each read once from Assets/csv through its row type's LoadData
 * when instance is first used.
 */
using UnityEngine;

public class CSVData
{
    public static CSVData instance = new CSVData();

    public CarItemData[] carItemData = CarItemData.LoadData();
    public TyreData[] tyreData = TyreData.LoadData();
    public RocketData[] rocketData = RocketData.LoadData();
    public DecorData[] decorData = DecorData.LoadData();
    public FireData[] fireData = FireData.LoadData();
    public WeaponData[] weaponData = WeaponData.LoadData();
    public PlayerLevelData[] playerLevelData = PlayerLevelData.LoadData();
    public QuestDailyData[] questDailyData = QuestDailyData.LoadData();
    public QuestWeeklyData[] questWeeklyData = QuestWeeklyData.LoadData();
    public QuestTypeData[] questTypeData = QuestTypeData.LoadData();
    public AchievementData[] achievementData = AchievementData.LoadData();
    public AchievementTypeData[] achievementTypeData = AchievementTypeData.LoadData();
    public ChapterData[] chapterData = ChapterData.LoadData();
    public LevelData[] levelData = LevelData.LoadData();
    public TeamMemberData[] teamMemberData = TeamMemberData.LoadData();

    /// <summary>
    /// Row lv holds the running bonuses of player level lv; a level past the table (the top level
    /// reached by AddExp) keeps the last row's.
    /// </summary>
    public PlayerLevelData GetPlayerLevelData(int lv)
    {
        return playerLevelData[Mathf.Min(lv, playerLevelData.Length - 1)];
    }
}
