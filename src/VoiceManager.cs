/*
 * Plays voice clips from one persistent AudioSource. All clips under Resources/Audio/Voices are
 * loaded into a dictionary keyed by clip name. A single clip can be played by name, or an array
 * can be played in order: each step plays one clip, waits for its length in a coroutine, and then
 * calls itself with the next index. StopDelayCallVoices stops the sequence and sets the index to a
 * reset value, so the next array call starts again from the first clip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

///声音管理器
[RequireComponent(typeof(AudioSource))]
public class VoiceManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake. Callers use it directly, so VoiceManager has to exist
    /// before anything calls it.
    /// </summary>
    public static VoiceManager Instance;
    private Dictionary<string, AudioClip> _voiceDictionary; //语音字典
    private AudioSource _voiceSource;   //语音音效源
    /// <summary>
    /// Position in the running sequence. The value 1000 marks a sequence that was stopped, and the
    /// next array call turns it back to 0.
    /// </summary>
    private int _index;
    [HideInInspector]
    public bool IsFinishEffect = false; //是否播放完一组语音

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            _voiceSource = GetComponent<AudioSource>();
            LoadVoice();
        }
        // A later copy finds Instance already set and destroys itself. The first instance passes
        // both checks and stays.
        if (Instance != this)
        {
            Destroy(gameObject);
        }

    }

    void Start()
    {

       // These settings are applied in Start, after LoadVoice has already run in Awake.
       _voiceSource.playOnAwake = false;
        _voiceSource.loop = false;
    }

    /// <summary>
    /// 加载所有语音，并将其写入字典
    /// </summary>
    private void LoadVoice()
    {
        _voiceDictionary = new Dictionary<string, AudioClip>();
        AudioClip[] _voiceArray = Resources.LoadAll<AudioClip>("Audio/Voices");
        foreach (AudioClip voice in _voiceArray)
        {
            // Dictionary.Add throws on a duplicate key, so two voice clips with the same name
            // under the folder would stop the loading.
            _voiceDictionary.Add(voice.name, voice);
        }
    }

    /// <summary>
    /// 播放语音
    /// </summary>
    /// <param name="voiceName"></param>
    public AudioClip PlayVoices(string voiceName)
    {
        // An unknown name plays nothing and returns null, leaving the clip that was playing
        // untouched.
        if (_voiceDictionary.ContainsKey(voiceName))
        {
            _voiceSource.clip = _voiceDictionary[voiceName];
            _voiceSource.Play();
            return _voiceSource.clip;
        }
        return null;
    }

    /// <summary>
    /// 语音开关
    /// </summary>
    public void ChangeVoiceMuteState(bool state)
    {
        _voiceSource.mute = state;
    }

    /// <summary>
    /// 停止语音
    /// </summary>
    public void StopVoice()
    {
        _voiceSource.Stop();
        _voiceSource.clip = null;
    }
    /// <summary>
    /// 按顺序播放一组音效
    /// </summary>
    /// <param name="voiceNames"> 音效名的集合</param>
    public void PlayVoices(string[] voiceNames)
    {
        // A null or empty array returns at once. It neither marks the sequence as finished nor
        // resets the index.
        if (voiceNames == null || voiceNames.Length <= 0)
        {
            return;
        }

        // Turns the stop value back into 0, so calling this after StopDelayCallVoices starts a new
        // sequence from the first clip.
        if (_index == 1000)
        {
            _index = 0;
        }
        // Reached once the index passes the last clip. For example, with four names, indices 0 to
        // 3 play and index 4 ends the sequence. StopDelayCallVoices then sets the index to 1000 so
        // the next sequence restarts.
        if (_index >= voiceNames.Length)
        {
            IsFinishEffect = true;
            StopDelayCallVoices();

            return;
        }
        // When a name is missing from the dictionary, nothing plays and no next step is scheduled,
        // so the sequence halts without setting IsFinishEffect.
        if (_voiceDictionary.ContainsKey(voiceNames[_index]))
        {
            _voiceSource.clip = _voiceDictionary[voiceNames[_index]];
            _voiceSource.Play();
            IsFinishEffect = false;

            // The next step is scheduled for the clip's length, so each clip finishes before the
            // next one begins.
            StartCoroutine(DelayCallBack1(_voiceSource.clip.length, voiceNames)); //迭代用这个而不用update
        }

    }

    /// <summary>
    /// 延迟执行回调1
    /// </summary>
    private IEnumerator DelayCallBack1(float time, string[] voiceNames)
    {
        // WaitForSeconds uses scaled time, so a lower Time.timeScale lengthens the gaps between
        // clips.
        yield return new WaitForSeconds(time);
        _index++;
        PlayVoices(voiceNames);
    }

    /// <summary>
    /// 停止延迟调用回掉的语音播放
    /// </summary>
    public void StopDelayCallVoices()
    {
        // Clears the clip and stops all coroutines on this component, so no pending step of the
        // sequence can resume.
        _voiceSource.Stop();
        _voiceSource.clip = null;
        // The reset value is set here and turned back into 0 by the next array call to PlayVoices.
        _index = 1000;
        StopAllCoroutines();
    }

}
