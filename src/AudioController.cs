using UnityEngine;

/// <summary>
/// Sound effects, guide voices and music, by clip name from Resources/Sound. It lives on the
/// persistent "Launcher" object. Headless: it plays nothing and only records what it was asked to
/// play.
/// </summary>
public class AudioController : MonoSingletion<AudioController>
{
    /// <summary>
    /// The effect last played, null once stopped
    /// </summary>
    public AudioClip sound;
    /// <summary>
    /// 背景音乐
    /// </summary>
    public AudioClip bgm;
    public bool isBGMPlaying;

    /// <summary>
    /// Plays only while the role has sound effects on (UISet only flips that flag).
    /// </summary>
    public void SoundPlay(string name, float volume = 1f)
    {
        if (!PureSingleton<DataManager>.instance.CurRole.issoundeffect)
        {
            return;
        }
        sound = Resources.Load<AudioClip>("Sound/" + name);
    }

    /// <summary>
    /// Stops the effect of that name if it is the one playing.
    /// </summary>
    public void SoundStop(string name)
    {
        if (sound != null && sound.name == name)
        {
            sound = null;
        }
    }

    /// <summary>
    /// Loops the music; callers check CurRole.isplaymusic themselves.
    /// </summary>
    public void BGMPlay(string name, float volume = 1f)
    {
        bgm = Resources.Load<AudioClip>("Sound/" + name);
        isBGMPlaying = true;
    }

    public void BGMPause()
    {
        isBGMPlaying = false;
    }
}
