using UnityEngine;

/// <summary>
/// The modes of the menu scene: quick play and its setup screen, the story chapters and levels,
/// the cup choice, the cup bracket and the pre-match screen.
/// </summary>
public static partial class GameStart
{
    static void BuildModes(Transform ui)
    {
        Window<QuickPlayWin_final, QuickPlayView_final>(ui, WindowName.QuickPlayWin, v => Head(v.transform));
        Window<QuickPlayInfoWin_final, QuickPlayInfoView_final>(ui, WindowName.QuickPlayInfoWin, v =>
        {
            // In the order the next button reads them; the arena follows the match type, which
            // leaves only the fourth arena for a deathmatch.
            SelectArenaButton_final arena = Selector<SelectArenaButton_final>(v.transform, "arena", "ARENA 1", "ARENA 2", "ARENA 3", "ARENA 4");
            SelectButtons_final size = Selector<SelectButtons_final>(v.transform, "teamSize", "2 VS 2", "3 VS 3");
            SelectButtons_final ai = Selector<SelectButtons_final>(v.transform, "aiLevel", "EASY", "MEDIUM", "HARD", "HELL");
            SelectRulesButton_final rules = Selector<SelectRulesButton_final>(v.transform, "matchType", "REGULAR MATCH", "SHOOT BALLS", "BATTLE ROYALE");
            arena.rulesBt = rules;
            rules.arenaBts = arena;
            v.selectItems = new SelectButtons_final[] { arena, size, ai, rules };
            Head(v.transform);
        });

        Window<StoryModeChapterWin, StoryModeChapterView>(ui, WindowName.StoryModeChapterWin, v =>
        {
            v.chapters = new ChatperItem_final[GlobalDefine.TOTAL_CHAPTERS];
            for (int i = 0; i < v.chapters.Length; i++)
            {
                // The star counts sit in the tile's "Bottom", which a locked or complete chapter hides.
                GameObject tile = Child(v.transform, "chapter" + i);
                Transform bottom = Child(tile.transform, "Bottom").transform;
                ChatperItem_final item = tile.AddComponent<ChatperItem_final>();
                item.chapterIdx = i;
                item.starNum = Child(bottom, "starNum").AddComponent<UILabel>();
                item.starPercent = Child(bottom, "starPercent").AddComponent<UILabel>();
                // The complete label shows only at 15 stars.
                item.completeItem = Child(tile.transform, "completeItem").AddComponent<UILabel>();
                item.completeItem.enabled = false;
                v.chapters[i] = item;
            }
            Head(v.transform);
        });
        Window<StoryModeLevelWin_final, StoryModeLevelView_final>(ui, WindowName.StoryModeLevelWin, v =>
        {
            v.levelBts = new GameObject[StoryModeLevelWin_final.LEVELS_PER_CHAPTER];
            v.levelLabels = new UILabel[v.levelBts.Length];
            for (int i = 0; i < v.levelBts.Length; i++)
            {
                v.levelBts[i] = Child(v.transform, "level" + i);
                v.levelLabels[i] = Child(v.levelBts[i].transform, "label").AddComponent<UILabel>();
            }
            Head(v.transform);
        });

        Window<LeagueMenuWin, LeagueMenuView>(ui, WindowName.LeagueMenuWin, v =>
        {
            v.cupBts = new GameObject[2];
            Head(v.transform);
        });
        Window<ChampionShipWin_final, ChampionShipView_final>(ui, WindowName.ChampionShipWin, v =>
        {
            v.teams = new CupTeam_final[14];
            v.lineSprites = new UISprite[2];
            v.scoresLable = new UILabel[14];
            Head(v.transform);
        });
        Window<ChampionShipInfoWin_final, ChampionShipInfoView_final>(ui, WindowName.ChampionShipInfoWin, v => Head(v.transform));
    }

    /// <summary>A selector with its candidate texts, its label and its left and right arrows.</summary>
    static T Selector<T>(Transform parent, string name, params string[] texts) where T : SelectButtons_final
    {
        GameObject go = Child(parent, name);
        T selector = go.AddComponent<T>();
        selector.contentCandidate = texts;
        selector.contentLabel = Child(go.transform, "label").AddComponent<UILabel>();
        UIEventListener.Get(Child(go.transform, "leftBt")).onClick += g => selector.LeftButtonClick();
        UIEventListener.Get(Child(go.transform, "rightBt")).onClick += g => selector.RightButtonClick();
        return selector;
    }
}
