/*
 * Plays the game's one-shot sound effects through a single AudioSource, and each one is gated by
 * soundCanPlay. Load copies that flag from GameplayControl, so sounds follow the saved setting
 * only after Load has run. SoundOnOff flips the flag here and then forwards the toggle to
 * GameplayControl.
 */
using UnityEngine;

public class Source : MonoBehaviour
{
    public AudioClip Ping;
    public AudioClip Pong;
    public AudioClip CoinTic;
    public AudioClip LiveAdd;
    public AudioClip CoinAdd;
    public AudioClip NotPerfect;
    public AudioClip Perfect;
    public AudioClip GameOver;
    public AudioSource AudioSource;

    [SerializeField]
    private bool soundCanPlay;
    [SerializeField]
    private GameplayControl control;

    public void Load()
    {
        soundCanPlay = control.soundCanPlay;
    }

    public bool GetSoundTumbler()
    {
        return soundCanPlay;
    }

    public void PlayTap()
    {
        // Random.value lies in [0,1], so Ping and Pong each play about half the time, and only
        // when sound is enabled.
        if (Random.value > 0.5f)
        {
            if (soundCanPlay)
            {
                AudioSource.PlayOneShot(Ping);
            }
        }
        else
        {
            if (soundCanPlay)
            {
                AudioSource.PlayOneShot(Pong);
            }
        }
    }

    public void PlayPerfect()
    {
        if (soundCanPlay)
        {
            AudioSource.PlayOneShot(Perfect);
        }
    }

    public void PlayNotPerfect()
    {
        if (soundCanPlay)
        {
            AudioSource.PlayOneShot(NotPerfect);
        }
    }

    public void PlayGameOver()
    {
        if (soundCanPlay)
        {
            AudioSource.PlayOneShot(GameOver);
        }
    }

    public void SoundOnOff()
    {
        soundCanPlay = !soundCanPlay;

        // The tap is played after the flip. Turning sound on gives an audible confirmation, while
        // turning it off stays silent.
        PlayTap();

        control.SoundOnOff();
    }

    public void PlayCoinTic()
    {
        if (soundCanPlay)
        {
            AudioSource.PlayOneShot(CoinTic);
        }
    }

    public void PlayLiveAdd()
    {
        if (soundCanPlay)
        {
            AudioSource.PlayOneShot(LiveAdd);
        }
    }

    public void PlayCoinAdd()
    {
        if (soundCanPlay)
        {
            AudioSource.PlayOneShot(CoinAdd);
        }
    }
}
