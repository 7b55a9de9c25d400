using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声音控制: 背景音乐、音效和依次播放的语音队列. 声音在 Resources/Audio/ 下, 按名字加载.
/// 遵守设置: login_audio_key 为 0 时不放音效和语音, login_BGM_key 不为 1 时不放背景音乐.
/// </summary>
public class AudioController : MonoBehaviour
{
    private const string AUDIO_PATH = "Audio/";
    /// <summary>
    /// 座位号语音, 例如 3 号为 "Audio/No3"
    /// </summary>
    private const string SEAT_NO_AUDIO = "No";

    private static AudioController instance;

    private AudioSource bgmSource;
    private AudioSource soundSource;
    /// <summary>
    /// 等待播放的语音
    /// </summary>
    private Queue<string> audioQueue = new Queue<string>();
    /// <summary>
    /// 当前语音放完的时间(Time.time)
    /// </summary>
    private float queueEndTime = 0;

    /// <summary>
    /// 第一次使用时创建, 跨场景保留
    /// </summary>
    public static AudioController Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("AudioController");
                go.hideFlags = HideFlags.HideAndDontSave;
                DontDestroyOnLoad(go);
                instance = go.AddComponent<AudioController>();
            }
            return instance;
        }
    }

    void Awake()
    {
        bgmSource = gameObject.AddComponent<AudioSource>();
        bgmSource.loop = true;
        soundSource = gameObject.AddComponent<AudioSource>();
    }

    void Update()
    {
        // 上一条放完再放下一条
        if (audioQueue.Count > 0 && Time.time >= queueEndTime)
        {
            AudioClip clip = Play(soundSource, audioQueue.Dequeue());
            queueEndTime = Time.time + clip.length;
        }
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="name">声音名.</param>
    /// <param name="type">0 按设置播放; 1 不看设置直接播放.</param>
    public void SoundPlay(string name, int type = 0)
    {
        if (type == 0 && !IsSoundOn())
        {
            return;
        }
        Play(soundSource, name);
    }

    /// <summary>
    /// 循环播放背景音乐
    /// </summary>
    /// <param name="name">声音名.</param>
    /// <param name="type">0 按设置播放; 1 不看设置直接播放(设置界面刚打开音乐时, 设置还没写入).</param>
    public void BGMPlay(string name, int type = 0)
    {
        if (type == 0 && PlayerPrefs.GetInt(GameConstant.PrefsKey.LOGIN_BGM_KEY) != 1)
        {
            return;
        }
        Play(bgmSource, name);
    }

    public void BGMStop()
    {
        bgmSource.Stop();
    }

    /// <summary>
    /// 停止所有声音: 背景音乐、音效和语音队列
    /// </summary>
    public void SoundAllPause()
    {
        StopPlayAudio();
        BGMStop();
    }

    /// <summary>
    /// 停止当前音效和语音, 清空队列
    /// </summary>
    public void StopPlayAudio()
    {
        audioQueue.Clear();
        soundSource.Stop();
    }

    /// <summary>
    /// 语音排队依次播放: 座位号语音, 然后 clipNames, clip 在最后;
    /// clipFirst 为 true 时 clip 放在座位号前面(如 "PlayerDieNo" 之后读出死亡的座位号).
    /// </summary>
    /// <param name="seatNos">座位号.</param>
    /// <param name="clipNames">语音名.</param>
    /// <param name="clip">单条语音名.</param>
    /// <param name="clipFirst">clip 是否先于座位号播放.</param>
    public void AddAudioQueue(List<int> seatNos, List<string> clipNames, string clip = null, bool clipFirst = false)
    {
        if (!IsSoundOn())
        {
            return;
        }
        if (clip != null && clipFirst)
        {
            audioQueue.Enqueue(clip);
        }
        if (seatNos != null)
        {
            for (int i = 0; i < seatNos.Count; i++)
            {
                audioQueue.Enqueue(SEAT_NO_AUDIO + seatNos[i]);
            }
        }
        if (clipNames != null)
        {
            for (int i = 0; i < clipNames.Count; i++)
            {
                audioQueue.Enqueue(clipNames[i]);
            }
        }
        if (clip != null && !clipFirst)
        {
            audioQueue.Enqueue(clip);
        }
    }

    /// <summary>
    /// 只有 0 表示关闭
    /// </summary>
    private bool IsSoundOn()
    {
        return PlayerPrefs.GetInt(GameConstant.PrefsKey.LOGIN_AUDIO_KEY) != 0;
    }

    private AudioClip Play(AudioSource source, string name)
    {
        source.clip = Resources.Load<AudioClip>(AUDIO_PATH + name);
        source.Play();
        return source.clip;
    }
}
