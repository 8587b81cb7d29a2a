using UnityEngine;

/// <summary>The AudioManager that the menu and the match scenes hold.</summary>
public static partial class GameStart
{
    /// <summary>
    /// The music source sits on the music object, which stays off until the manager's Start turns it on when the
    /// settings allow; two effect sources; a blank clip for each BGMSoundType and for the button click. The scene
    /// gives its music source its own clip.
    /// </summary>
    static AudioManager BuildAudio()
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
        return audio;
    }

    /// <summary>
    /// On a menu window's view: once the window has bound its buttons, as it first shows, each of their clicks
    /// also plays the button click, as the scene's buttons did.
    /// </summary>
    class ButtonSound : MonoBehaviour
    {
        void Start()
        {
            foreach (UIEventListener button in GetComponentsInChildren<UIEventListener>(true))
                button.onClick += g => Singleton<AudioManager>.Instance.ButtonClick();
        }
    }

    static AudioClip Clip(string name)
    {
        return Resources.Load("Audio/" + name) as AudioClip;
    }
}
