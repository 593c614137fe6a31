/*
 * Sets up this object's AudioSource to loop at bgmVolume without playing on awake, then hands this
 * component to AudioManager in Start, after all Awake calls have run.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class BGM : MonoBehaviour
{
    public AudioSource audioPlayer;
    public float bgmVolume;
    BGM bgm;
    void Awake()
    {
        // GetComponent<BGM> returns this same component.
        bgm = GetComponent<BGM>();
        audioPlayer = GetComponent<AudioSource>();
        
        audioPlayer.playOnAwake = false;
        audioPlayer.loop = true;
        audioPlayer.volume = bgmVolume;
    }
    private void Start()
    {
        AudioManager.instance.bgmPlayer = bgm;
    }
}
