/*
 * Keeps one audio player for the whole game. On Awake the first instance survives scene loads,
 * adds a looping AudioSource for music, and loads every clip under Resources Audio/Effects and
 * Audio/BGM into dictionaries keyed by clip name. Effects get one AudioSource per name, created on
 * first play and reused after that, so replaying a name restarts its source and StopEffect can
 * stop it by name. Each OnClick call flips a mute flag: the BGM and effect flags mute the sources
 * directly, and the voice flag is passed on to VoiceManager.
 */
using UnityEngine;
using System.Collections.Generic;

///音效管理器
public class AudioManager : Singleton<AudioManager>
{
    private Dictionary<string, AudioClip> _effectDictionary; //音效字典
    private Dictionary<string, AudioClip> _bgmDictionary;    //背景音乐字典
    private Dictionary<string, AudioSource> _effectSources = new Dictionary<string, AudioSource>();
    private AudioSource _bgmSource;
    private bool _isMuteBGM;
    private bool _isMuteEffect;
    private bool _isMuteVoice;

    private void Awake()
    {
        // Any object that is not the singleton instance destroys itself, so only one set of
        // sources and dictionaries exists.
        if (Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        _bgmSource = gameObject.AddComponent<AudioSource>();
        _bgmSource.loop = true;
        _effectDictionary = LoadClips("Audio/Effects");
        _bgmDictionary = LoadClips("Audio/BGM");
    }

    //加载文件夹下所有音频，并将其写入字典
    private Dictionary<string, AudioClip> LoadClips(string path)
    {
        Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
        foreach (AudioClip clip in Resources.LoadAll<AudioClip>(path))
        {
            // Dictionary.Add throws on a duplicate key, so two clips with the same name in one
            // folder stop the load.
            clips.Add(clip.name, clip);
        }
        return clips;
    }

    //播放背景音乐
    public void PlayBGM(string bgmName)
    {
        // An unknown name is ignored, and whatever music is playing keeps playing.
        if (_bgmDictionary.ContainsKey(bgmName))
        {
            _bgmSource.clip = _bgmDictionary[bgmName];
            _bgmSource.Play();
        }
    }

    public void PlayEffect(string effectName)
    {
        PlayEffect(effectName, false);
    }

    //播放音效，同名音效用同一个音源，StopEffect按名字停止
    public void PlayEffect(string effectName, bool loop)
    {
        if (!_effectDictionary.ContainsKey(effectName))
        {
            return;
        }
        if (!_effectSources.ContainsKey(effectName))
        {
            // The new source is added to this persistent object and stays mapped to the name for
            // later plays and StopEffect.
            _effectSources.Add(effectName, gameObject.AddComponent<AudioSource>());
        }
        AudioSource source = _effectSources[effectName];
        source.clip = _effectDictionary[effectName];
        source.loop = loop;
        // Mute is applied at play time, so a source created while effects are muted starts muted
        // too.
        source.mute = _isMuteEffect;
        source.Play();
    }

    public void StopEffect(string effectName)
    {
        if (_effectSources.ContainsKey(effectName))
        {
            _effectSources[effectName].Stop();
        }
    }

    public bool IsMuteBGM()
    {
        return _isMuteBGM;
    }

    public bool IsMuteEffect()
    {
        return _isMuteEffect;
    }

    public bool IsMuteVoice()
    {
        return _isMuteVoice;
    }

    //背景音乐开关
    public void OnClickBGM()
    {
        _isMuteBGM = !_isMuteBGM;
        _bgmSource.mute = _isMuteBGM;
    }

    //音效开关
    public void OnClickEffect()
    {
        _isMuteEffect = !_isMuteEffect;
        foreach (AudioSource source in _effectSources.Values)
        {
            source.mute = _isMuteEffect;
        }
    }

    //语音开关
    public void OnClickVoice()
    {
        _isMuteVoice = !_isMuteVoice;
        // The voice flag only reaches VoiceManager.Instance, which must exist when this is called.
        VoiceManager.Instance.ChangeVoiceMuteState(_isMuteVoice);
    }
}
