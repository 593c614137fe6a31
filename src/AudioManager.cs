using UnityEngine;

/// <summary>
/// Plays the BGM and the sound effects. The first instance is kept across scene loads.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    /// <summary>
    /// Each value's index picks the clip at the same position in sfxClips.
    /// </summary>
    public enum Sfx { Explosion, Hit, LevelUp, Lose, Marie, Midori, Momoi, Pink, Range, SG, SR, arisCharge, arisShot, arisSkill, g_launcher, grenade, select, win }

    public BGM bgmPlayer;

    public AudioClip[] sfxClips;
    public float sfxVolume;
    public int channels;
    AudioSource[] sfxPlayers;
    int channelIndex;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Init();
    }

    /// <summary>
    /// Builds one AudioSource per effect channel on a child object named SfxPlayer.
    /// </summary>
    void Init()
    {
        GameObject sfxObject = new GameObject("SfxPlayer");
        sfxObject.transform.parent = transform;
        sfxPlayers = new AudioSource[channels];

        for (int i = 0; i < sfxPlayers.Length; i++)
        {
            sfxPlayers[i] = sfxObject.AddComponent<AudioSource>();
            sfxPlayers[i].playOnAwake = false;
            sfxPlayers[i].volume = sfxVolume;
        }
    }

    public void PlayBgm(bool isPlay)
    {
        if (isPlay)
        {
            bgmPlayer.audioPlayer.Play();
        }
        else
        {
            bgmPlayer.audioPlayer.Stop();
        }
    }

    /// <summary>
    /// Uses the first free channel after the last one used. When every channel is busy the effect
    /// is dropped.
    /// </summary>
    public void PlaySfx(Sfx sfx)
    {
        for (int i = 0; i < sfxPlayers.Length; i++)
        {
            int loopIndex = (channelIndex + 1 + i) % sfxPlayers.Length;

            if (sfxPlayers[loopIndex].isPlaying)
            {
                continue;
            }

            channelIndex = loopIndex;
            sfxPlayers[loopIndex].clip = sfxClips[(int)sfx];
            sfxPlayers[loopIndex].Play();
            break;
        }
    }

    public void SfxStop()
    {
        for (int i = 0; i < sfxPlayers.Length; i++)
        {
            sfxPlayers[i].Stop();
        }
    }

    public void BgmVolume(float volume)
    {
        bgmPlayer.audioPlayer.volume = volume;
    }

    public void SfxVolume(float volume)
    {
        sfxVolume = volume;

        for (int i = 0; i < sfxPlayers.Length; i++)
        {
            sfxPlayers[i].volume = volume;
        }
    }
}
