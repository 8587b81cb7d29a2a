using UnityEngine;

/// <summary>The match scene: UI with the match windows, pools, camera and the GameManager.</summary>
public static partial class GameStart
{
    static void BuildMatch()
    {
        Transform ui = UIRootWithInfo();
        GameObject flag = Child(ui.Find("UIInfo"), "carUIFlag", false);
        CarUIFlag_final carUIFlag = flag.AddComponent<CarUIFlag_final>();
        carUIFlag.carFlags = new Ref[6];
        ui.GetComponentInChildren<UIInfo>(true).carUIFlag = carUIFlag;
        flag.SetActive(true);
        Window<GameWin_final, GameWinView_final>(ui, WindowName.GameWin, v =>
        {
            v.redNumSprites = new UISprite[2];
            v.blueNumSprites = new UISprite[2];
            v.gameOverSprite = Child(v.transform, "gameOverSprite").AddComponent<UISprite>();
            Child(v.gameOverSprite.transform, "label").AddComponent<UILabel>();
        });
        Window<PauseWin, PauseView>(ui, WindowName.PauseWin);
        Window<HalfTimeWin, HalfTimeView>(ui, WindowName.HalfTimeWin);
        Window<ResultWin_final, ResultView_final>(ui, WindowName.ResultWin);
        ui.gameObject.SetActive(true);

        foreach (string pool in new[] { "Particle", "Props", "PropBox" })
        {
            GameObject go = Child(null, pool + "Pool", false);
            go.AddComponent<SpawnPool_final>().poolName = pool;
            go.SetActive(true);
        }

        GameObject cam = Child(null, "Main Camera", false);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<Animation>();
        cam.AddComponent<CameraManager>();
        cam.AddComponent<CamSmoothFollow_final>();
        cam.AddComponent<CamLookBallFollow_fianl>();
        cam.AddComponent<CamLookAt_final>();
        cam.AddComponent<CameraReplay_final>();
        cam.AddComponent<CameraAnim_final>();
        cam.SetActive(true);

        GameObject gm = Child(null, "GameManager", false);
        GameManager manager = gm.AddComponent<GameManager>();
        manager.AIDebug = false;
        manager.goalTimeCurve = new AnimationCurve(new Keyframe(0, 0.2f), new Keyframe(1, 1));
        gm.SetActive(true);
    }
}
