/*
 * Plays background music on one source and effects on two others, gated by the player's music and
 * sound settings read at Start. InitGameAudio and InitUIAudio load effect clips from Resources,
 * but skip loading on Low quality; any clip left null makes its play call silent. Gameplay sounds
 * are dropped during a replay. sound2 carries looping effects such as boost, which must be stopped
 * by clip.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : Singleton<AudioManager>
{
	public AudioClip buttonClick;
	
	public GameObject music;
	public AudioSource sound;
	public AudioSource sound2;
	public AudioSource musicSource;
	
	public AudioClip[] bgm;
	
	AudioClip closeDoor;
	AudioClip electric;
	AudioClip ice;
	AudioClip launch;
	AudioClip wave;
	AudioClip stop;
	AudioClip fuel;
	AudioClip steel;
	AudioClip spike;
	AudioClip mine;
	AudioClip ballExplosion;
	AudioClip carCollision;
	AudioClip carExplosion;
	AudioClip ballHit;
	AudioClip countDown;
	AudioClip gameOver;
	AudioClip winOver;
	AudioClip score;
	AudioClip cheer;
	AudioClip boost;
	AudioClip[] stars;

	AudioClip uiWin;
	AudioClip uiLose;

	AudioClip uiGarage;
	AudioClip uiTab;
	AudioClip uiEquip;
    AudioClip uiReward;
    AudioClip uiLuckyBuy;
    AudioClip uiLuckyCoin;
    AudioClip uiLuckyTurn;
    AudioClip uiLuckySuper;
    AudioClip uiScrews;
    AudioClip uiGems;
    AudioClip uiUnlock;

	/// <summary>
	/// Both default to on until Start copies the saved settings.
	/// </summary>
	internal bool isMusicOn = true;
	internal bool isSoundOn = true;
	
	
	void Start()
	{
		isMusicOn = GameDataManager.Instance.gameSetting.isMusicOn;
		isSoundOn = GameDataManager.Instance.gameSetting.isSoundOn;
		// Only the music setting is applied here; isSoundOn is simply checked at each effect call.
		SetMusic(isMusicOn);
	}
	
	public void PlayBGM(int idx)
	{
        // An out-of-range index or a null slot leaves the current clip untouched. The clip is set
        // even when music is off, so SetMusic(true) can start it later.
        if (bgm != null && bgm.Length > idx && bgm[idx] != null)
        {
            musicSource.clip = bgm[idx];
            if (isMusicOn)
            {
                musicSource.Play();
            }
        }

	}
	
	public void StopMusic()
	{
		musicSource.Stop();
	}
	
	public void ButtonClick()
	{
		PlaySfx(buttonClick,0.4f);

	}
	
	/// <summary>
	/// Turning on reactivates the music object and restarts musicSource from its current clip;
	/// turning off only deactivates the object without calling Stop.
	/// </summary>
	public void SetMusic(bool on)
	{
		if (on)
		{
			// A missing or destroyed music object skips the work in either branch, but isMusicOn
			// is still updated.
			if (music)
			{
                music.SetActiveRecursively(true);
				musicSource.Play();
			}
		}
		else
		{
            if (music)
            {
                music.SetActiveRecursively(false);
            }
		}
		
		isMusicOn = on;
	}
	
	void PlaySfx(AudioClip audioClip , float volume = 0.6f)
	{
		if (isSoundOn && audioClip != null)
		{
			// A repeat of the clip already playing is ignored during its first 20%: for a
			// 10000-sample clip, a call at sample 1500 is dropped, while one at 2500 restarts it.
			if (sound.clip == audioClip && sound.isPlaying
				&& audioClip.samples * 0.2f > sound.timeSamples)
				return;
			
			// Otherwise any other effect on this source is cut off, since one source plays one
			// clip.
			sound.volume = volume;
			sound.clip = audioClip;
			sound.Play();
		}
	}
	
	/// <summary>
	/// A second channel lets loops like boost and the lucky wheel run without being cut by one-shot
	/// effects on sound.
	/// </summary>
	void PlaySfx2(AudioClip audioClip , float volume = 0.6f ,bool isLoop = false)
	{
		if (isSoundOn && audioClip != null)
		{
			if (sound2.clip == audioClip && sound2.isPlaying
				&& audioClip.samples * 0.2f > sound2.timeSamples)
				return;
			
			sound2.loop = isLoop;
			sound2.volume = volume;
			sound2.clip = audioClip;
			sound2.Play();
		}
	}

	/// <summary>
	/// Stops only if the given clip is the one playing, so a stop for boost leaves a different loop
	/// running.
	/// </summary>
	void StopSfx2(AudioClip clip)
	{
		if (sound2.clip == clip && sound2.isPlaying)
		{
			sound2.Stop();
		}
	}

	/// <summary>
	/// Returns null on Low quality, which later silences every effect that uses this clip.
	/// </summary>
	public AudioClip LoadSfx(string name)
	{
		if (QualityManager_final.CurrentQuality == Quality.Low)
			return null;
		AudioClip audioClip = Resources.Load(name) as AudioClip;
		return audioClip;
	}

	
	//Cars
	public void HitBall(float volume = 0.6f)
	{
		if (!Replay.Instance.isReplay)
			PlaySfx(ballHit, volume);
	}

	//CountDown 3,2,1
	public void PlayCountDown()
	{
		if(!Replay.Instance.isReplay)
			PlaySfx(countDown);
	}
	
	public void GetWeapon()
	{
		PlayPropSfx(PropType.SpeedBallSmall);
	}
	

	public void PlayPropSfx(PropType prop)
	{
		if(!Replay.Instance.isReplay)
		{
			switch(prop)
			{
				case PropType.Spike:
				case PropType.Mine:
					break;
				case PropType.Shield:
					PlaySfx(steel, 0.6f);
					break;
				case PropType.SpeedBallSmall:
				case PropType.SpeedBallBig:
					PlaySfx(fuel, 0.3f);
					break;
				case PropType.TimeStop:
					PlaySfx(stop);
					break;
				case PropType.Wave:
					PlaySfx(wave);
					break;
				case PropType.Ice:
					PlaySfx(ice);
					break;
				case PropType.Missile:
				case PropType.Claw:
				case PropType.SeekMissile:
					PlaySfx(launch);
					break;
				case PropType.SolidDoor:
					PlaySfx(closeDoor);
					break;
			}
		}
	}
	


	
	public void BallExplosion()
	{
		if (!Replay.Instance.isReplay)
		{
			PlaySfx(ballExplosion);
			// The score hooter follows 0.2 s later on the second channel, but only when the
			// explosion clip exists.
			if (ballExplosion)
				StartCoroutine(PlayDelay(0.2f,score));	
		}
	}

	public void GameStart_Go()
	{
		if(!Replay.Instance.isReplay)
			PlaySfx(score, 0.8f);
	}
	
	IEnumerator PlayDelay(float time,AudioClip clip)
	{
		yield return Yielder.GetWaitForSeconds(time);
		PlaySfx2(clip);
	}

	public void CarCollision()
	{
		if(!Replay.Instance.isReplay)
			PlaySfx(carCollision);
	}	
	
	public void CarExplosion()
	{
		if(!Replay.Instance.isReplay)
			PlaySfx(carExplosion);
	}
	
	/// <summary>
	/// Unlike the other gameplay sounds, this one is not suppressed during a replay.
	/// </summary>
	public void GameOver()
	{
		PlaySfx(gameOver);
	}

	public void Boost()
	{
		PlaySfx2(boost, 0.6f, true);
	}

	public void StopBoost()
	{
		StopSfx2(boost);
	}



	public void InitGameAudio()
	{
		// Each clip is loaded only if still unset, so repeated calls reuse earlier loads; on Low
		// quality nothing loads and the fields stay null.
		if (QualityManager_final.CurrentQuality == Quality.Low)
			return;
		if (!closeDoor)
			closeDoor = LoadSfx("Audio/gameplay_closedoor");
		if (!electric)
			electric = LoadSfx("Audio/gameplay_electric");
		if (!ice)
			ice = LoadSfx("Audio/gameplay_icewave");
		if (!launch)
			launch = LoadSfx("Audio/gameplay_launch");
		if (!wave)
			wave = LoadSfx("Audio/gameplay_shockwave");
		if (!stop)
			stop = LoadSfx("Audio/gameplay_stopwatch");
		if (!fuel)
			fuel = LoadSfx("Audio/gameplay_collectfuel");
		if (!steel)
			steel = LoadSfx("Audio/gameplay_steel");
		if (!spike)
			spike = LoadSfx("Audio/gameplay_sting");
		if (!mine)
			mine = LoadSfx("Audio/gameplay_trap");

		if (!ballExplosion)
			ballExplosion = LoadSfx("Audio/gameplay_ballcrash_2");
		if (!carCollision)
			carCollision = LoadSfx("Audio/gameplay_collision");
		if (!carExplosion)
			carExplosion = LoadSfx("Audio/gameplay_carcrash");

		if (!countDown)
			countDown = LoadSfx("Audio/gameplay_countdown");
		if (!ballHit)
			ballHit = LoadSfx("Audio/gameplay_hitball_2");
		if (!gameOver)
			gameOver = LoadSfx("Audio/gameplay_overhooter");
		if (!score)
			score = LoadSfx("Audio/gameplay_scorehooter");

		if (!cheer)
			cheer= LoadSfx("Audio/gameplay_cheer");
		if (!boost)
			boost= LoadSfx("Audio/gameplay_speedup");

		// The star array is created once, and PlayGetStar checks its length, so indices 0 to 2
		// play.
		if (stars == null)
		{
			stars = new AudioClip[3];
			stars[0] = LoadSfx("Audio/Star1");
			stars[1] = LoadSfx("Audio/Star2");
			stars[2] = LoadSfx("Audio/Star3");
		}

		if (!uiWin)
			uiWin = LoadSfx("Audio/UI_success");
		if (!uiLose)
			uiLose = LoadSfx("Audio/UI_lose");
	}

    public void PlayUnlock()
    {
        PlaySfx(uiUnlock);
    }

	public void PlayWinOrLose(bool win)
	{
		if (win)
		{
            PlaySfx(uiWin, 0.5f);
		}
		else
		{
            PlaySfx(uiLose, 0.5f);
		}
	}

	public void PlayGetStar(int idx)
	{
		if (stars != null && stars.Length > idx)
		{
			PlaySfx(stars[idx]);
		}
	}
    /// <summary>
    /// Loads the menu clips the same way as InitGameAudio, skipping clips already loaded and
    /// everything on Low quality.
    /// </summary>
    public void InitUIAudio()
	{
		if (QualityManager_final.CurrentQuality == Quality.Low)
			return;
		if (!uiGarage)
			uiGarage = LoadSfx("Audio/UI_switch");
		if (!uiTab)
			uiTab = LoadSfx("Audio/UI_tag");
		if (!uiEquip)
			uiEquip = LoadSfx("Audio/UI_equip");
        if (!uiReward)
            uiReward = LoadSfx("Audio/UI_reward");
        if (!uiLuckyBuy)
            uiLuckyBuy = LoadSfx("Audio/UI_luckybuy");
        if (!uiLuckyCoin)
            uiLuckyCoin = LoadSfx("Audio/UI_luckycoin");
        if (!uiLuckyTurn)
            uiLuckyTurn = LoadSfx("Audio/UI_luckyturn");
        if (!uiLuckySuper)
            uiLuckySuper = LoadSfx("Audio/UI_luckysuper");
        if (!uiGems)
            uiGems = LoadSfx("Audio/UI_getgems");
        if (!uiScrews)
            uiScrews = LoadSfx("Audio/UI_getscrews");
        if (!uiUnlock)
            uiUnlock = LoadSfx("Audio/UI_fire");
	}

	public void UI_ChangeToGarage()
	{
        PlaySfx(uiGarage);
	}

	public void UI_Tab()
	{
        PlaySfx(uiTab);
	}

	public void Equip()
	{
        PlaySfx(uiEquip);
	}

    public void Reward()
    {
        PlaySfx(uiReward);
    }

    public void LuckyBuy()
    {
        PlaySfx(uiLuckyBuy);
    }

    public void LuckySpin()
    {
        PlaySfx(uiLuckyCoin);
    }

    /// <summary>
    /// Loops on the second channel until StopTurn, which stops it only while it is still the
    /// current clip.
    /// </summary>
    public void LuckyTurn()
    {
        PlaySfx2(uiLuckyTurn, 0.6f ,true);
    }
    
    public void StopTurn()
    {
        StopSfx2(uiLuckyTurn);
    }

    public void LuckySuper()
    {
        PlaySfx(uiLuckySuper);
    }

    public void GetScrew()
    {
        PlaySfx(uiScrews);
    }

    public void GetGem()
    {
        PlaySfx(uiGems);
    }
}
