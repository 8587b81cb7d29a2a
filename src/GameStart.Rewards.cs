using UnityEngine;

/// <summary>The reward windows of the menu: quests, achievements, the lucky wheel and the video reward pop-up.</summary>
public static partial class GameStart
{
    static void BuildRewards(Transform ui)
    {
        Window<QuestWin_final, QuestView_final>(ui, WindowName.QuestWin, v =>
        {
            v.smallTabs = new GameObject[3];
            v.bigTabs = new GameObject[3];
            v.questItem = new QuestItem_final[3];
        });
        Window<AchievementWin_final, AchievementView_final>(ui, WindowName.AchievementWin, v =>
        {
            // The window copies this row into 21; its claim button is a real object, as the row adds its own listener.
            AchievementItem_final item = Child(v.transform, "firstItem").AddComponent<AchievementItem_final>();
            item.bgStars = new GameObject[3];
            item.fgStars = new GameObject[3];
            item.rewardBt = Child(item.transform, "rewardBt");
            item.btCollider = item.rewardBt.AddComponent<Collider>();
            v.firstItem = item;
        });
        Window<LuckyWheelWin_final, LuckyWheelView_final>(ui, WindowName.LuckyWheelWin, v => VideoButton<VideoAdBtnOfSpin>(v.transform));
        VideoAds(ui);
    }

    /// <summary>
    /// The pop-up that VideoAdsManager finds at VideoAds/VideoReward under the UI root; its close button hides it.
    /// The scene's manager is kept across scenes: a later copy removes itself, and the kept one finds the new pop-up.
    /// </summary>
    static void VideoAds(Transform ui)
    {
        GameObject go = Child(Child(ui, "VideoAds").transform, "VideoReward", false);
        VideoReward reward = go.AddComponent<VideoReward>();
        reward.thingSprite = new UISprite[1];
        UIEventListener.Get(Child(go.transform, "closeBt")).onClick += g => reward.Close();
        go.SetActive(true);
        GameObject manager = Child(null, "VideoAdsManager", false);
        manager.AddComponent<VideoAdsManager>().reward = reward;
        manager.SetActive(true);
    }

    /// <summary>A rewarded-video button under a window's view (the shop's, the result's, the wheel's).</summary>
    static void VideoButton<T>(Transform parent) where T : VideoAdBtn
    {
        Child(parent, "videoAdBtn").AddComponent<T>();
    }
}
