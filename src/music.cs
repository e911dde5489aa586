/*
 * Plays a randomly chosen looping stage tune at the saved music volume, and swaps to one-shot fail
 * or win music on request.
 */
using System;
using UnityEngine;

[Serializable]
public class music : MonoBehaviour
{
    public AudioClip failMusic;
    public AudioClip winMusic;
    public float volume;

    public virtual void Start()
    {
        // Range(1, 7) on ints returns 1 to 6, one of the six stage tunes.
        var song = ((int) Mathf.Round(UnityEngine.Random.Range(1, 7)));
        AudioClip newSong = null;
        switch (song)
        {
        case 1:
            newSong = ((AudioClip) Resources.Load("music/stage1"));
            break;
        case 2:
            newSong = ((AudioClip) Resources.Load("music/stage2"));
            break;
        case 3:
            newSong = ((AudioClip) Resources.Load("music/stage3"));
            break;
        case 4:
            newSong = ((AudioClip) Resources.Load("music/stage4"));
            break;
        case 5:
            newSong = ((AudioClip) Resources.Load("music/stage5"));
            break;
        case 6:
            newSong = ((AudioClip) Resources.Load("music/stage6"));
            break;
        }
        // musicVolume falls back to 0.5 when it has never been saved; the value is kept in volume
        // so UnmuteMusic can restore it.
        var savedVolume = PlayerPrefs.GetFloat("musicVolume", 0.5f);
        audio.volume = savedVolume;
        volume = savedVolume;
        audio.clip = newSong;
        audio.loop = true;
        audio.Play();
        // The fail and win clips are loaded only after the stage tune has started playing.
        failMusic = ((AudioClip) Resources.Load("music/failMusic"));
        winMusic = ((AudioClip) Resources.Load("music/winMusic"));
    }

    public virtual void Update()
    {
    }

    public virtual void PlayFailMusic()
    {
        audio.Stop();
        audio.clip = failMusic;
        audio.loop = false;
        // Fail and win music always play once at 0.5, regardless of the saved volume.
        audio.volume = 0.5f;
        audio.Play();
    }

    public virtual void PlayWinMusic()
    {
        audio.Stop();
        audio.clip = winMusic;
        audio.loop = false;
        audio.volume = 0.5f;
        audio.Play();
    }

    public virtual void MuteMusic()
    {
        // Muting only zeroes the volume, so playback continues; UnmuteMusic restores the saved
        // level, even over fail or win music that started at 0.5.
        audio.volume = 0;
    }

    public virtual void UnmuteMusic()
    {
        audio.volume = volume;
    }

    public virtual void Main()
    {
    }
}
