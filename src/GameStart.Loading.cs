using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loading page: the notice, the fill bar with its step chain and tips, the start button, and
/// the story slides that the first launch shows before the start button.
/// </summary>
public static partial class GameStart
{
    static void BuildLoading()
    {
        GameObject page = Child(null, "Loading", false);
        StoryControl02 ctrl = page.AddComponent<StoryControl02>();
        ctrl.baRongBaChi = Child(page.transform, "baRongBaChi", false);
        ctrl.baRongBaChi.AddComponent<Image>();

        ctrl.LoadResObj = Child(page.transform, "LoadResObj", false);
        ctrl.LoadProcessObj = Child(ctrl.LoadResObj.transform, "LoadProcessObj");
        ctrl.LoadProcess = UI<Image>(ctrl.LoadProcessObj.transform, "LoadProcess");
        ctrl.LoadImage = UI<Image>(ctrl.LoadProcessObj.transform, "LoadImage").transform;
        ctrl.LoadText = UI<Text>(ctrl.LoadProcessObj.transform, "LoadText");
        ctrl.Loadtip = UI<Text>(ctrl.LoadProcessObj.transform, "Loadtip");
        ctrl.Btn_start = Child(ctrl.LoadResObj.transform, "Btn_start");
        ctrl.Btn_start.AddComponent<Image>();
        ctrl.Btn_start.AddComponent<Button>().onClick.AddListener(ctrl.ClickStartBtn);
        ctrl.loadProcessList = new List<RandomLoad>
        {
            new RandomLoad { duration = 1f, addProcess = 0.4f, tips = "Loading the cars" },
            new RandomLoad { duration = 1.5f, addProcess = 0.6f, tips = "Loading the arenas" },
        };
        ctrl.delayTimeList = new List<RandomLoad> { new RandomLoad { duration = 0.5f } };
        ctrl.LoadTipsList = new List<string> { "Loading" };

        ctrl.StoryLineObj = Child(page.transform, "StoryLineObj", false);
        ctrl.StorySprite = UI<Image>(ctrl.StoryLineObj.transform, "StorySprite");
        ctrl.StorySprite.gameObject.AddComponent<Button>().onClick.AddListener(ctrl.ClickStoryBtn);
        ctrl.StorySprites = new List<Sprite> { new Sprite { name = "story1" }, new Sprite { name = "story2" } };
        ctrl.skipBtn = Child(ctrl.StoryLineObj.transform, "skipBtn");

        ctrl.LoadTipObj = Child(page.transform, "LoadTipObj", false);
        ctrl.LoadProcess02 = UI<Image>(ctrl.LoadTipObj.transform, "LoadProcess02");
        ctrl.LoadTipText02 = UI<Text>(ctrl.LoadTipObj.transform, "LoadTipText02");
        ctrl.LoadProcessText02 = UI<Text>(ctrl.LoadTipObj.transform, "LoadProcessText02");
        page.SetActive(true);
        // The notice comes first; nothing in the scripts starts it, so the page does as it opens.
        // It leads to the story on the first launch and straight to UIScene on later ones.
        ctrl.StartCoroutine("ShowBaRongBaChi");
    }

    /// <summary>A new object under parent carrying a new T.</summary>
    static T UI<T>(Transform parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }
}
