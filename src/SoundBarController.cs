/*
 * Two handlers pass the current BGM or SFX slider value to AudioManager's volume setters, reading
 * each slider only when its handler is called.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SoundBarController : MonoBehaviour
{
    public Slider _bgmslider;
    public Slider _sfxslider;

    public void BgmVolume()
    {
        AudioManager.instance.BgmVolume(_bgmslider.value);
    }

    public void SfxVolume()
    {
        AudioManager.instance.SfxVolume(_sfxslider.value);
    }
}
