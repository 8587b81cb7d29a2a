/*
 * HUD view for a match. It holds the scene references for the timer, two-digit team scores, boost
 * gauge, prop icon and cooldown, state banners and game-over panel. It turns plain values into
 * sprite names, fill amounts and tween playback. GameWin_final calls these methods. The prop
 * cooldown runs as a coroutine started by name, driven by the shared cdTime/endTime fields. Show
 * restarts that coroutine when the cooldown sprite is still enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameWinView_final : WindowView
{
    public GameObject gamePlayView;

    public GameObject boostBt;
    public GameObject changeCamBt;
    public GameObject pauseBt;
    public GameObject changeBt;
    public GameObject propBt;

    public JoystickController_final joystic;
    public UISprite[] redNumSprites;
    public UISprite[] blueNumSprites;
    public UILabel time;
    public UISprite propIcon;


    public UITexture iceTexture;
    public UISprite timeStopTexture;

    public UISprite propCD;

    public GameObject mainView;
    public GameObject replayView;
    public GameObject replayBg;

    public UISprite uiStateSprite;
    public UISprite uiStateSprite2;
    public UISprite gameOverSprite;
    public ShowBroken_final broken;
    public SpriteAnimation_final propSpriteAnimation;
    public UISprite normalPropBoard;
    public UILabel timeStopLabel;
    public UISprite shootRedGoalTips;

    public GameObject animShow;
    public UILabel animLabel;
    public UITweener animItemTweener;

    public GameObject dieGo;
    public UILabel dieCountDown;

    public ReviveCountDown_final reviveCountDown;

    public UISprite boostFill;
    public UISprite boostFull;
    public UISprite boostLogo;

    public TweenAlpha gameOverTw;

    public UILabel firstHalfLabel;

    public UISlider myCarBlood;
    /// <summary>
    /// Digit sprite names indexed by digit value 0 to 9. The two score methods index these arrays
    /// directly.
    /// </summary>
    private string[] redNumSpriteName = new string[] { "R0", "R1", "R2", "R3", "R4", "R5", "R6", "R7", "R8", "R9" };
    private string[] blueNumSpriteName = new string[] { "B0", "B1", "B2", "B3", "B4", "B5", "B6", "B7", "B8", "B9" };
    /// <summary>
    /// One builder reused by ShowLeftTime; each call clears it by setting Length to 0.
    /// </summary>
    System.Text.StringBuilder sb = new System.Text.StringBuilder(16);

    /// <summary>
    /// Indexed by the integer value of GameStateEvent, so entry order has to follow that enum.
    /// </summary>
    private string[] uiStateSpriteName = new string[] {"1","2","3",
        "FIRST TOUCH01","KILL01","DOUBLE KILL01","TRIPLE KILL01","PANTTA KILL01","ULTRA KILL01","GODLIKE01","ACE01","GOAL01","go"};

    

    public void ShowLeftTime(int time_s)
    {
        sb.Length = 0;
        // Formats minutes:seconds with seconds padded to two digits, e.g. 125 gives "2:05".
        sb.Append(time_s / 60);
        sb.Append(":");                        
        sb.Append((time_s % 60).ToString("00"));
        time.text = sb.ToString();
    }

    public void ShowRedNum(int num)
    {
        // Scores are capped at two digits. For 10 to 99, slot 0 shows the ones and slot 1 the
        // tens, e.g. 47 sets R7 and R4. Scores of 9 or less set only slot 0 and leave slot 1 as it
        // was.
        if (num > 99) { num = 99; }
        if (num > 9)
        {
            int tens = num / 10;
            int ones = num % 10;
            redNumSprites[0].spriteName = redNumSpriteName[ones];
            redNumSprites[1].enabled = true;
            redNumSprites[1].spriteName = redNumSpriteName[tens];
        }
        else
        {
            redNumSprites[0].spriteName = redNumSpriteName[num];
        }
    }

    public override void Show()
    {
        base.Show();
        // Unity stops coroutines when an object is deactivated. An enabled cooldown sprite means a
        // cooldown was running, so it is restarted from the stored cdTime/endTime.
        if (propCD.enabled) { 
            StartCoroutine("CoCD");
        }
    }

    public void StartPropCD(float cdTime, float endTime)
    {
        // The cooldown sprite being enabled is the sign that CoCD may still be running, so it is
        // stopped by name before restarting with new times.
        if (propCD.enabled)
        {
            StopCoroutine("CoCD");
        }
        this.cdTime = cdTime;
        this.endTime = endTime;
        StartCoroutine("CoCD");
    }


    /// <summary>
    /// Shared with CoCD. cdTime is the full duration and endTime is the Time.time at which the
    /// cooldown ends.
    /// </summary>
    float cdTime, endTime;
    IEnumerator CoCD()
    {
        propCD.enabled = true;        
        while (Time.time < endTime)
        {            
            // Fill is the fraction of the cooldown still left, e.g. cdTime 10 with 4 seconds
            // remaining gives 0.4. When time runs out the loop ends with the sprite still enabled;
            // EndPropCD hides it.
            propCD.fillAmount = Mathf.Clamp01((endTime - Time.time) / cdTime);            
            yield return null;
        }
    }

    public void EndPropCD()
    {
        propCD.enabled = false;
    }

    public void ShowBlueNum(int num)
    {
        if (num > 99) { num = 99; }
        if (num > 9)
        {
            int tens = num / 10;
            int ones = num % 10;
            blueNumSprites[0].spriteName = blueNumSpriteName[ones];
            blueNumSprites[1].enabled = true;
            blueNumSprites[1].spriteName = blueNumSpriteName[tens];
        }
        else
        {
            blueNumSprites[0].spriteName = blueNumSpriteName[num];
        }
    }

    public void SetBoostValue(float v)
    {
        // Reads the old fillAmount before it is overwritten. The logo switches to the empty sprite
        // below 0.01. It switches back only when the previous fill was under 0.05, i.e. when the
        // gauge is leaving empty.
        if (v < 0.01f)
        {
            boostLogo.spriteName = "jiashu_anniu2";
        }
        else if (boostFill.fillAmount < 0.05f)
        {
            boostLogo.spriteName = "jiashu_anniu";
        }

        boostFill.fillAmount = v;
        
        // The full marker shows only above 0.99.
        if (v > 0.99f)
        {
            boostFull.enabled = true;
        }
        else
        {
            boostFull.enabled = false;
        }
    }

    public void SetPropIcon(PropType type)
    {
        if (type == PropType.NULL)
        {
            propIcon.enabled = false;
        }
        else
        {
            propIcon.enabled = true;
            propIcon.spriteName = Singleton<PropsSystem>.Instance.GetSpriteName(type);
        }
    }

    public void SetTut(bool visible)
    {
        // Toggles the joystick and the four buttons together.
        joystic.SetVisible(visible);
        boostBt.SetActiveRecursively(visible);
        propBt.SetActiveRecursively(visible);
        pauseBt.SetActiveRecursively(visible);
        changeCamBt.SetActiveRecursively(visible);
    }

    public void ShowCountDown(int num)
    {
        uiStateSprite.spriteName = num.ToString();
    }

    public void ShowUIState(GameStateEvent e)
    {
        UISprite sp = null;

        // Events after Three use the second banner sprite; Three and earlier use the countdown
        // sprite.
        if (e > GameStateEvent.Three) { sp = uiStateSprite2; }
        else { sp = uiStateSprite; }

        sp.spriteName = uiStateSpriteName[(int)e];

        // Sizes the banner to its atlas sprite, capped at the default 800 height.
        GameTools.AdjustSprite(sp);

        var tws = sp.GetComponents<UITweener>();
        for (int i = 0; i < tws.Length; i++)
        {
            // Each tween is rewound before playing so repeated events replay the full animation.
            tws[i].ResetToBeginning();
            tws[i].PlayForward();
        }
    }

    public void GameOver(bool win)
    {
        var tws = gameOverSprite.GetComponents<UITweener>();
        // Played forward without a rewind, so a second call does not replay from the start.
        for (int i = 0; i < tws.Length; i++)
        {
            tws[i].PlayForward();
        }

        // The win/lose text lives on the first child of gameOverSprite; the text is skipped if
        // that child has no UILabel.
        var label = gameOverSprite.transform.GetChild(0).GetComponent<UILabel>();
        if (label)
        {
            label.text = win ? "YOU WIN" : "YOU LOSE";
        }
        gameOverTw.PlayForward();
    }

    public void ShowStopTime(int timeLeft)
    {
        timeStopLabel.text = timeLeft.ToString();
        // Tweens restart on every call; GameWin_final calls this only when the number changes.
        var tws = timeStopLabel.GetComponents<UITweener>();
        for (int i = 0; i < tws.Length; i++)
        {
            tws[i].ResetToBeginning();
            tws[i].PlayForward();
        }
    }
}
