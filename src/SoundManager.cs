using UnityEngine;

/// <summary>
/// Plays the music and the sound effects, each on an AudioSource of its own. One instance,
/// created in the first scene and kept across scene loads.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioClip Go;
    public AudioClip GPSound;
    public AudioClip MMSound;
    public AudioClip LevelComplete;
    public AudioClip LevelFail;
    public AudioClip BtnClick;
    public AudioClip FollowMe;
    public AudioClip WarChatter;

    public AudioSource Music;
    public AudioSource Effects;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            Music = gameObject.AddComponent<AudioSource>();
            Effects = gameObject.AddComponent<AudioSource>();
        }
    }

    /// <summary>
    /// Plays the clip as looping music at that volume, in place of the music before.
    /// </summary>
    public void PlayBG(AudioClip clip, float volume)
    {
        Music.clip = clip;
        Music.volume = volume;
        Music.loop = true;
        Music.Play();
    }

    public void PlayBtnClick(AudioClip clip)
    {
        Effects.clip = clip;
        Effects.Play();
    }

    public void PlayGoGo(AudioClip clip)
    {
        PlayBtnClick(clip);
    }

    public void WarChatters()
    {
        PlayBtnClick(WarChatter);
    }
}
