using UnityEngine;

/// <summary>The AudioManager that the menu and the match scenes hold.</summary>
public static partial class GameStart
{
    /// <summary>
    /// The music source sits on the music object, which stays off until the manager's Start turns it on when the
    /// settings allow; two effect sources; a blank clip for each BGMSoundType and for the button click.
    /// </summary>
    static void BuildAudio()
    {
        GameObject go = Child(null, "AudioManager", false);
        AudioManager audio = go.AddComponent<AudioManager>();
        audio.music = Child(go.transform, "music", false);
        audio.musicSource = audio.music.AddComponent<AudioSource>();
        audio.musicSource.loop = true;
        audio.sound = Child(go.transform, "sound").AddComponent<AudioSource>();
        audio.sound2 = Child(go.transform, "sound2").AddComponent<AudioSource>();
        audio.bgm = new[] { Clip("bgm_gameplay"), Clip("bgm_gameplay_hot") };
        audio.buttonClick = Clip("UI_click");
        go.SetActive(true);
    }

    static AudioClip Clip(string name)
    {
        return Resources.Load("Audio/" + name) as AudioClip;
    }
}
