/*
 * Builds the match scene in order: audio, the tutorial check, the UI with its windows, the pools,
 * the car and prop setup, the camera, then the GameManager holding that camera. Objects are mostly
 * made inactive, filled in and then switched on, so their components wake only after their fields
 * are set.
 */
using UnityEngine;

/// <summary>The match scene: UI with the match windows, pools, camera and the GameManager.</summary>
public static partial class GameStart
{
    static void BuildMatch()
    {
        BuildAudio();
        // isInTut is read further down to decide on the tutorial objects, so the check has to come
        // first.
        TutorialManager.CheckTut();
        Transform ui = UIRootWithInfo();
        GameObject flag = Child(ui.Find("UIInfo"), "carUIFlag", false);
        CarUIFlag_final carUIFlag = flag.AddComponent<CarUIFlag_final>();
        carUIFlag.carFlags = new Ref[6];
        // The root is still inactive, so the search must include inactive children, or it finds no
        // UIInfo.
        ui.GetComponentInChildren<UIInfo>(true).carUIFlag = carUIFlag;
        // Switching the flag on does not wake it yet, because the UI root above it stays inactive
        // until every window is built.
        flag.SetActive(true);
        Window<GameWin_final, GameWinView_final>(ui, WindowName.GameWin, v =>
        {
            v.redNumSprites = new UISprite[2];
            v.blueNumSprites = new UISprite[2];
            v.gameOverSprite = Child(v.transform, "gameOverSprite").AddComponent<UISprite>();
            Child(v.gameOverSprite.transform, "label").AddComponent<UILabel>();
            v.broken = Child(v.transform, "broken").AddComponent<ShowBroken_final>();
            v.broken.blood = new UISprite[3];
        });
        Window<PauseWin, PauseView>(ui, WindowName.PauseWin);
        Window<HalfTimeWin, HalfTimeView>(ui, WindowName.HalfTimeWin);
        Window<ResultWin_final, ResultView_final>(ui, WindowName.ResultWin, v => VideoButton<VideoAdBtnOfResult>(v.transform));
        VideoAds(ui);
        if (TutorialManager.isInTut)
            BuildTutorial(ui);
        // Waking the root wakes the UI manager, the windows and the flag at once; the car flags
        // are switched off only after this.
        ui.gameObject.SetActive(true);
        foreach (Ref carFlag in carUIFlag.carFlags)
            carFlag.gameObject.SetActive(false);

        // There are three pools, named Particle, Props and PropBox; each pool's name is set while
        // its object is inactive, before the pool wakes.
        foreach (string pool in new[] { "Particle", "Props", "PropBox" })
        {
            GameObject go = Child(null, pool + "Pool", false);
            go.AddComponent<SpawnPool_final>().poolName = pool;
            go.SetActive(true);
        }
        BuildProps();

        GameObject cam = Child(null, "Main Camera", false);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<Animation>();
        cam.AddComponent<CameraManager>();
        cam.AddComponent<CamSmoothFollow_final>();
        cam.AddComponent<CamLookBallFollow_fianl>();
        cam.AddComponent<CamLookAt_final>();
        CameraReplay_final replay = cam.AddComponent<CameraReplay_final>();
        // The replay bounds span the whole pitch: x from -SIDE_X to SIDE_X, z from one door line
        // to the other, and height from 2 to 30.
        replay.minObj = Child(null, "replayMin").transform;
        replay.minObj.position = new Vector3(-PitchInfo.SIDE_X, 2f, -PitchInfo.DOOR_Z);
        replay.maxObj = Child(null, "replayMax").transform;
        replay.maxObj.position = new Vector3(PitchInfo.SIDE_X, 30f, PitchInfo.DOOR_Z);
        cam.AddComponent<CameraAnim_final>();
        cam.SetActive(true);

        GameObject gm = Child(null, "GameManager", false);
        GameManager manager = gm.AddComponent<GameManager>();
        manager.carCamera = cam.GetComponent<CameraManager>();
        manager.AIDebug = false;
        // The curve rises from 0.2 at time 0 to 1 at time 1.
        manager.goalTimeCurve = new AnimationCurve(new Keyframe(0, 0.2f), new Keyframe(1, 1));
        gm.SetActive(true);
    }

    /// <summary>
    /// The tutorial's team choice under the UI, hidden and wired as its scene wires it, and the marker of its move step.
    /// </summary>
    static void BuildTutorial(Transform ui)
    {
        GameObject go = Child(ui, "ChooseTeam", false);
        ChooseTeam_final choose = go.AddComponent<ChooseTeam_final>();
        choose.bg = Child(go.transform, "bg");
        choose.teamRoot = Child(go.transform, "teamRoot");
        // There is one team slot per default player name, each with a texture, a scale tween left
        // off and an info label.
        choose.teams = new GameObject[UINameDefine.playerNameDefault.Length];
        choose.teamInfoLabel = new GameObject[choose.teams.Length];
        for (int i = 0; i < choose.teams.Length; i++)
        {
            choose.teams[i] = Child(choose.teamRoot.transform, "teams" + i);
            choose.teams[i].AddComponent<UITexture>();
            choose.teams[i].AddComponent<TweenScale>().enabled = false;
            choose.teamInfoLabel[i] = Child(choose.teams[i].transform, "teamInfoLabel");
        }
        choose.twAlpha = Child(go.transform, "twAlpha").AddComponent<TweenAlpha>();
        choose.okBt = Child(choose.twAlpha.transform, "okBt");
        choose.backBt = Child(choose.twAlpha.transform, "backBt");
        choose.loadingRoot = Child(go.transform, "loadingRoot");
        choose.loadingBg = Child(choose.loadingRoot.transform, "loadingBg");
        // The background click reaches a bgClick method on the team choice's object by message,
        // not by a direct call.
        UIEventListener.Get(choose.bg).onClick += bg => choose.SendMessage("bgClick", bg);
        UIEventListener.Get(choose.okBt).onClick += choose.OK;
        UIEventListener.Get(choose.backBt).onClick += choose.Back;

        GameObject tut = Child(null, "TutorialManager", false);
        TutorialManager manager = tut.AddComponent<TutorialManager>();
        // The move marker starts hidden under the tutorial manager, and its trigger is a sphere of
        // radius 3.
        manager.posTarget = Child(tut.transform, "posTarget", false);
        manager.chooseTeam = choose;
        GameObject trigger = Child(manager.posTarget.transform, "trigger");
        SphereCollider area = trigger.AddComponent<SphereCollider>();
        area.isTrigger = true;
        area.radius = 3f;
        trigger.AddComponent<PosTrigger_final>();
        tut.SetActive(true);
    }
}
