using UnityEngine;

/// <summary>
/// Plays the game's music and effects, kept across scenes. Effects play once and only while the
/// sound setting is on; the music loops and switches only while the music setting is on.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController instance_;

    public AudioSource musicSource;
    public AudioSource effectSource;

    public AudioClip buttonClick, levelClear, gameOver, menuMusic, gamePlayMusic;

    void Awake()
    {
        instance_ = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ButtonClickPlay()
    {
        if (Constant.IsSoundOn())
            effectSource.PlayOneShot(buttonClick);
    }

    public void LevelClearClickPlay()
    {
        if (Constant.IsSoundOn())
            effectSource.PlayOneShot(levelClear);
    }

    public void GameOverPlay()
    {
        if (Constant.IsSoundOn())
            effectSource.PlayOneShot(gameOver);
    }

    public void MenuMusicPlay()
    {
        if (Constant.IsMusicOn())
        {
            musicSource.clip = menuMusic;
            musicSource.Play();
        }
    }

    public void InGamePlay()
    {
        if (Constant.IsMusicOn())
        {
            musicSource.clip = gamePlayMusic;
            musicSource.Play();
        }
    }
}
