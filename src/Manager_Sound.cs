/*
 * Singleton sound hub. It plays one-shot effects through a pool of AudioSource clones that grows
 * as needed. It switches between two music tracks by setting their mixer volumes to 0 or -80 dB
 * instead of stopping them. It mirrors GameSave's sound, music and SFX toggles onto AudioMixer
 * exposed parameters. Start hooks the GameSave callbacks and applies the current settings once.
 * Every volume property writes to the mixer only for values between -80 and 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class Manager_Sound : MonoBehaviour
{
    /// <summary>
    /// Awake assigns unconditionally, so the last instance to wake becomes the singleton.
    /// </summary>
    private static Manager_Sound _instance;

    public static Manager_Sound Instance { get { return _instance; } }

    [SerializeField]
    private AudioClip EatEffect;
    [SerializeField]
    private AudioClip BoomEffect;
    [SerializeField]
    private AudioClip HitEffect;

    [SerializeField]
    private AudioSource OrdnaryMusic;
    [SerializeField]
    private AudioSource SpecialMusic;
    [SerializeField]
    private AudioSource SoundEffectObj;
    [SerializeField]
    private AudioMixer mixer;

    /// <summary>
    /// Clones of SoundEffectObj created by PlaySFXSound; the pool never shrinks.
    /// </summary>
    private List<AudioSource> RealPlayers = new List<AudioSource>();


    /// <summary>
    /// 当前播放的背景音乐
    /// </summary>
    bool isPlay;

    // Use this for initialization
    private void Awake()
    {
        _instance = this;
    }
    /// <summary>
    /// 静态播放播放音效
    /// </summary>
    /// <param name="clipIndex">音频</param>
    /// <param name="position">位置</param>
    public void PlaySFXSound(int clipIndex, Vector3 position)
    {
        AudioSource source = null;
        // Keeps the first idle source found; the loop runs on but never replaces it.
        foreach (var item in RealPlayers)
        {
            if (!item.isPlaying && source == null)
            {
                source = item;
            }
        }
        if (source == null)
        {
            // A new clone is made only when every pooled source is busy, and it goes under the
            // template's parent.
            source = Instantiate(SoundEffectObj.gameObject,
                         SoundEffectObj.transform.parent).GetComponent<AudioSource>();
            RealPlayers.Add(source);
        }

        // 0 is boom, 1 is hit, 2 is eat. Any other index leaves the source with the clip it
        // already had.
        if (clipIndex == 0)
        {
            source.clip = BoomEffect;
        }
        if (clipIndex == 1)
        {
            source.clip = HitEffect;
        }
        if (clipIndex == 2)
        {
            source.clip = EatEffect;
        }
        source.transform.position = position;
        source.Play();
    }
    /// <summary>
    /// 播放背景音乐
    /// 有多个播放音效的声源，名称不一定
    /// </summary>
    public void PlaySpecialMusic()
    {
        // Both tracks can keep playing; -80 dB mutes the ordinary one while the special one comes
        // up to 0.
        this.Ordnary_Music_Volume = -80;
        this.Special_Music_Volume = 0;
        if (!SpecialMusic.isPlaying)
        {
            SpecialMusic.Play();
        }
    }

    /// <summary>
    /// 播放普通背景音乐
    /// 有多个播放音效的声源，名称不一定
    /// </summary>
    public void PlayOrdnaryMusic()
    {
        this.Special_Music_Volume = -80;
        this.Ordnary_Music_Volume = 0;
        if (!OrdnaryMusic.isPlaying)
        {
            OrdnaryMusic.Play();
        }
    }

    /// <summary>
    /// 关闭背景音乐
    /// </summary>
    public void StopAllSound()
    {
        // Stopping leaves the mixer volumes as they were.
        SpecialMusic.Stop();
        OrdnaryMusic.Stop();
    }

    public void FadeOutSpecialMusic(float FadeTime)
    {
        FadeOutSpecialMusicVolume(FadeTime);
    }

    /// <summary>
    /// 渐弱背景音乐
    /// </summary>
    /// <param name="FadeTime"></param>
    private void FadeOutSpecialMusicVolume(float FadeTime)
    {
        // Each call applies one step of the fade; once FadeTime reaches zero or below, control
        // passes to the ordinary music.
        if (FadeTime <= 0)
        {
            PlayOrdnaryMusic();
            Debug.Log("结束" + FadeTime);
        }
        else
        {
            Debug.Log("未结束" + FadeTime);
            // FadeTime 2 gives 0 dB, 1 gives -15 dB and 0.5 gives -22.5 dB. A FadeTime above 2
            // gives a positive value, which the setter ignores.
            Special_Music_Volume = -(2 - FadeTime) * 15;
            Debug.Log(Special_Music_Volume);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Plain assignment replaces any handler GameSave already had.
        GameSave.Instance().OnSoundChange = Switch_Sound_CallBack;
        GameSave.Instance().OnMusicChange = Switch_Music_CallBack;
        GameSave.Instance().OnSFXChange = Switch_SFX_CallBack;
        Switch_Sound_CallBack(GameSave.Instance().SoundVolume);
        Switch_Music_CallBack(GameSave.Instance().Sound_Music_Volume);
        Switch_SFX_CallBack(GameSave.Instance().Sound_SFX_Volume);
    }

    private void Switch_Sound_CallBack(bool switch_Sound)
    {
        if (switch_Sound)
        {
            // 0 dB plays at full level and -80 dB is the mixer's silent floor.
            mixer.SetFloat("MasterVolume", 0);
        }
        else
        {
            mixer.SetFloat("MasterVolume", -80);
        }
    }

    private void Switch_Music_CallBack(bool switch_Music)
    {
        if (switch_Music)
        {
            Music_Volume = 0;
        }
        else
        {
            Music_Volume = -80;
        }
    }

    private void Switch_SFX_CallBack(bool switch_SFX)
    {
        if (switch_SFX)
        {
            SFX_Volume = 0;
        }
        else
        {
            SFX_Volume = -80;
        }
    }

    private float ordnary_Music_Volume;
    private float Ordnary_Music_Volume
    {
        get
        {
            // The getter reads the mixer back into the field, so it reports the mixer's value and
            // not only the last value written here.
            mixer.GetFloat("OrdnaryVolume", out ordnary_Music_Volume);
            return ordnary_Music_Volume;
        }
        set
        {
            // Values outside -80 to 0, such as 5 or -100, are dropped without any change.
            if (value <= 0 && value >= -80)
            {
                ordnary_Music_Volume = value;
                mixer.SetFloat("OrdnaryVolume", ordnary_Music_Volume);
            }
        }
    }

    private float special_Music_Volume;
    private float Special_Music_Volume
    {
        get
        {
            mixer.GetFloat("SpecialVolume", out special_Music_Volume);
            return special_Music_Volume;
        }
        set
        {
            if (value <= 0 && value >= -80)
            {
                special_Music_Volume = value;
                mixer.SetFloat("SpecialVolume", special_Music_Volume);
            }
        }
    }

    private float musicVolume;

    private float Music_Volume
    {
        get
        {
            mixer.GetFloat("MusicVolume", out musicVolume);
            return musicVolume;
        }
        set
        {
            if (value <= 0 && value >= -80)
            {
                musicVolume = value;
                mixer.SetFloat("MusicVolume", musicVolume);
            }
        }
    }

    private float sFXVolume;
    private float SFX_Volume
    {
        get
        {
            mixer.GetFloat("SFXVolume", out sFXVolume);
            return sFXVolume;
        }
        set
        {
            if (value <= 0 && value >= -80)
            {
                sFXVolume = value;
                mixer.SetFloat("SFXVolume", sFXVolume);
            }
        }
    }
}
