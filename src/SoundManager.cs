/*
 * Plays pooled sounds through a fixed set of AudioSources per SOUND_TYPE, sized by s_TypeNums and
 * routed to the matching mixer group. Awake creates the sources and a name-to-SoundFileData
 * lookup. PlaySE claims a free slot, evicting the oldest when all are busy, and takes volume and
 * looping from that lookup. Update advances each busy slot, runs volume fades, and frees slots
 * whose end predicate returns true, whose non-looping clip has run past its length, or whose
 * fade-out finished. Before a scene load the non-BGM slots are freed, and each new scene's setup
 * waits for DataManager to restore the saved main volume.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio; //オーディオ

// サウンドの再生方式別
public enum SOUND_TYPE : int
{
    BGM = 0,
    SE,
    VOICE,
}

public enum SOUND_FADE
{
    NONE = 0,
    IN,
    OUT,
}

public class SoundManager : ManagerBase
{
    /// <summary>
    /// Indexed by SOUND_TYPE value; Awake reads one entry per enum member, so the order and length
    /// must follow the enum.
    /// </summary>
    public static readonly int[] s_TypeNums = new[]
    {
        2,  // BGM
        10, // SE
        1,  // VOICE
    };

    /// <summary>
    /// One pool slot. Being a struct, its fields are always changed through the array element,
    /// never a local copy; isUsing marks the slot busy and playTime, in realtime seconds, decides
    /// eviction.
    /// </summary>
    public struct AudioSourceHandler
    {
        public bool isUsing;
        public AudioSource source;
        public System.Func<bool> isEndFunc;
        public System.Action endAction;
        public float playTime;
        public SoundFileData soundFileData;
        public SOUND_FADE fadeType;
        public float fadeTime;
        public float fadeTimeCount;
        public float initVolume;
        public float destVolume;
        public float soundPastTime;
    }

    // Inspector上で操作できるようにする ＆ UNITYの機能でマスター / BGM / SEの３パターンのミキサーを用意する
    public UnityEngine.Audio.AudioMixerGroup[] arrayGroup;

    public const int MAX_SOUND_NUM = 10;  //同時発音数
    //AudioSource配列
    public AudioSourceHandler[][] arrayArrayAudioSource;

    public SoundDataContainer soundDataContainer;
    //サウンドデータ紐付け
    private Dictionary<string, SoundFileData> dictSoundData;

    public AudioSource globalAudioSource { get; private set; }

    private bool endNewSceneSetup { get; set; } = false;

    public DataManager dataManager { get; private set; } = null;

    // はじめに一回実行される
    private void Awake()
    {
        // サウンド種別数だけ、種別あたりの同時発音数分のAudioSource用領域を確保する
        this.arrayArrayAudioSource = new AudioSourceHandler[System.Enum.GetNames(typeof(SOUND_TYPE)).Length][];
        // For type index i, s_TypeNums[i] AudioSources are added to this GameObject; for example
        // SE, index 1, gets 10 sources, all sent to arrayGroup[1].
        for (int i = 0; i < System.Enum.GetNames(typeof(SOUND_TYPE)).Length; ++i)
        {
            AudioSourceHandler[] arrayAudioSource = new AudioSourceHandler[SoundManager.s_TypeNums[i]];

            // 同時発音数分、AudioSource を登録する
            for (int j = 0; j < arrayAudioSource.Length; ++j)
            {
                // AudioSource を、このスクリプトをアタッチしたゲームオブジェクトに追加する
                arrayAudioSource[j].source = gameObject.AddComponent<AudioSource>();
                // 上の行で作成したコンポーネントを取り出しているだけ
                // AudioSource.outputAudioMixerGroup プロパティでAudioMixerGroup で設定していたグループのどれに属するのか指定

                arrayAudioSource[j].source.outputAudioMixerGroup = arrayGroup[i];
            }

            // 初期化した配列を本管理用の配列へ代入する
            arrayArrayAudioSource[i] = arrayAudioSource;
        }

        // サウンドデータ辞書を作成する
        dictSoundData = new Dictionary<string, SoundFileData>();
        // Keys are SoundFileData names and PlaySE looks them up by AudioClip.name, so each played
        // clip's name must match an entry; a duplicate name makes Dictionary.Add throw.
        for (int i = 0; i < soundDataContainer.arrayData.Length; ++i)
        {
            dictSoundData.Add(soundDataContainer.arrayData[i].name, soundDataContainer.arrayData[i]);
        }
    }

    protected override void OnNewSceneStart()
    {
        endNewSceneSetup = false;
        // If this GameObject carries no AudioSource of its own, GetComponent returns one of the
        // pool sources Awake added.
        globalAudioSource = GetComponent<AudioSource>();

        StartCoroutine(_ExecCoroutine_SetupNewScene());
    }

    private IEnumerator _ExecCoroutine_SetupNewScene()
    {
        // DataManager may not exist yet, so the lookup is retried each frame; its own setup must
        // then finish before its save data is read.
        dataManager = Finder.GetManager<DataManager>();
        while (dataManager == null)
        {
            yield return null;
            dataManager = Finder.GetManager<DataManager>();
        }

        while (dataManager.GetEndNewSceneSetup() == false)
        {
            yield return null;
        }

        _SetMainVolume(dataManager.saveData.GetMainVolume());
        yield return null;

        // GetEndNewSceneSetup reports false until the saved volume has been applied.
        endNewSceneSetup = true;
    }

    private void _SetMainVolume(float volume)
    {
        AudioListener.volume = volume; // デフォルト状態で音が鳴らなくなるため
    }

    /// <summary>
    /// Sets the AudioListener volume, which scales all audio, and writes it to save data;
    /// dataManager is only assigned by the setup coroutine.
    /// </summary>
    public void SetMainVolume(float volume)
    {
        AudioListener.volume = volume; // デフォルト状態で音が鳴らなくなるため
        dataManager.saveData.SetMainVolume(volume);
    }

    public float GetMainVolume()
    {
        return dataManager.saveData.GetMainVolume();
    }

    //バックグラウンドミュージックだけをフェードアウトさせる
    public void FadeOutBGM(float fadeTime)
    {
        // Each busy BGM slot not already fading out fades from its current volume to zero over
        // fadeTime, and Update frees it when the fade ends; slots already fading out keep their
        // original timing.
        var arrayAudioSource = arrayArrayAudioSource[(int)SOUND_TYPE.BGM];
        for (int i = 0; i < arrayAudioSource.Length; ++i)
        {
            if (arrayAudioSource[i].isUsing)
            {
                if (arrayAudioSource[i].fadeType != SOUND_FADE.OUT)
                {
                    arrayAudioSource[i].fadeType = SOUND_FADE.OUT;
                    arrayAudioSource[i].fadeTimeCount = 0.0f;
                    arrayAudioSource[i].fadeTime = fadeTime;
                    arrayAudioSource[i].initVolume = arrayAudioSource[i].source.volume;

                    arrayAudioSource[i].destVolume = 0.0f;
                }
            }
        }
    }

    //BGMだけは、別の曲がきたら、終了させたい。同じ曲ならフェードインさせる
    //一番古かった音源を消す
    public void PlaySE(SOUND_TYPE type, AudioClip audioClip, System.Func<bool> isEndFunc = null, ulong deleyTime = 0, System.Action endAction = null)
    {
        var arrayAudioSource = arrayArrayAudioSource[(int)type];

        //BGMのみ同じファイルなら止める。
        if (type == SOUND_TYPE.BGM)
        {
            // If the same clip is already busy on a BGM slot, no new slot is started: a copy that
            // is fading out turns into a one-second fade back to its default volume, and any other
            // copy keeps playing unchanged.
            bool isExec = false;

            //あるかどうか調査する
            for (int i = 0; i < arrayAudioSource.Length; ++i)
            {
                if (arrayAudioSource[i].isUsing && arrayAudioSource[i].source.clip.name == audioClip.name)
                {
                    if (arrayAudioSource[i].fadeType == SOUND_FADE.OUT)
                    {
                        arrayAudioSource[i].fadeType = SOUND_FADE.IN;
                        arrayAudioSource[i].fadeTimeCount = 0.0f;
                        arrayAudioSource[i].initVolume = arrayAudioSource[i].source.volume;
                        arrayAudioSource[i].destVolume = arrayAudioSource[i].soundFileData.volume;
                        arrayAudioSource[i].fadeTime = 1.0f;
                    }
                    isExec = true;
                }
            }

            if (isExec)
            {
                return;
            }
        }

        // Eviction happens only when every slot of this type is busy.
        bool isAllUsed = true;
        for (int i = 0; i < arrayAudioSource.Length; ++i)
        {
            if (arrayAudioSource[i].isUsing == false)
            {
                isAllUsed = false;
            }
        }

        if (isAllUsed)
        {
            // The slot with the smallest playTime, the one started earliest, is freed and its
            // endAction runs; for example SE slots started at 3.0, 1.5 and 2.2 seconds lose the
            // one from 1.5.
            int index = -1;
            float time = float.MaxValue;
            //一番古い音源を探す
            for (int i = 0; i < arrayAudioSource.Length; ++i)
            {
                if (arrayAudioSource[i].playTime < time)
                {
                    index = i;
                    time = arrayAudioSource[i].playTime;
                }
            }

            _DisposeSound(type, index);
        }

        // Takes the first free slot; after an eviction at least one is free.
        for (int i = 0; i < arrayAudioSource.Length; ++i)
        {
            if (arrayAudioSource[i].isUsing == false)
            {
                arrayAudioSource[i].isUsing = true;
                arrayAudioSource[i].source.clip = audioClip;

                if (deleyTime > 0)
                {
                    arrayAudioSource[i].source.Play(deleyTime);
                }
                else
                {
                    arrayAudioSource[i].source.Play();
                }

                //データ保存用
                arrayAudioSource[i].soundFileData = dictSoundData[audioClip.name];

                //デフォルトのボリュームを取得する
                arrayAudioSource[i].source.volume = arrayAudioSource[i].soundFileData.volume;
                arrayAudioSource[i].source.loop = arrayAudioSource[i].soundFileData.isLoop;

                arrayAudioSource[i].isEndFunc = isEndFunc;
                // Realtime is used, so eviction order does not depend on Time.timeScale.
                arrayAudioSource[i].playTime = Time.realtimeSinceStartup;
                arrayAudioSource[i].endAction = endAction;
                // The delay (in samples at 44.1 kHz) is not playing time.
                arrayAudioSource[i].soundPastTime = -(deleyTime / 44100.0f);

                // Example: a delay of 22050 samples sets soundPastTime to -0.5, so the clip-length
                // check in Update waits an extra half second. The break fills only one slot per
                // call.
                break;
            }
        }
    }

    public override bool GetEndNewSceneSetup()
    {
        return endNewSceneSetup;
    }

    /// <summary>
    /// Returns false and does nothing for a free slot. Otherwise it runs endAction first, then
    /// stops the source and resets the slot; initVolume, destVolume and soundFileData are left as
    /// they were and are overwritten when the slot is used again.
    /// </summary>
    private bool _DisposeSound(SOUND_TYPE type, int index)
    {
        var arrayAudioSource = arrayArrayAudioSource[(int)type];
        if (arrayAudioSource[index].isUsing == false)
        {
            return false;
        }

        //再生終了関数があればコールする
        if (arrayAudioSource[index].endAction != null)
        {
            arrayAudioSource[index].endAction();
        }

        arrayAudioSource[index].source.Stop();
        arrayAudioSource[index].source.clip = null;
        arrayAudioSource[index].isEndFunc = null;
        arrayAudioSource[index].isUsing = false;
        arrayAudioSource[index].playTime = 0.0f;
        arrayAudioSource[index].endAction = null;
        arrayAudioSource[index].fadeType = SOUND_FADE.NONE;
        arrayAudioSource[index].fadeTimeCount = 0.0f;
        arrayAudioSource[index].fadeTime = 0.0f;
        arrayAudioSource[index].soundPastTime = 0;

        return true;
    }

    protected override void OnBeforeLoadScene()
    {
        if (arrayArrayAudioSource != null)
        {
            for (int i = 0; i < System.Enum.GetNames(typeof(SOUND_TYPE)).Length; ++i)
            {
                // Index 0 is BGM in SOUND_TYPE, so music keeps playing across a scene load while
                // SE and VOICE slots are freed.
                if (i == 0)
                {
                    //BGMはまだ再生しておきたい
                    continue;
                }
                var arrayAudioSource = arrayArrayAudioSource[i];
                for (int j = 0; j < arrayAudioSource.Length; ++j)
                {
                    _DisposeSound((SOUND_TYPE)i, j);
                }
            }
        }
    }

    // 毎フレーム実行される
    private void Update()
    {
        if (arrayArrayAudioSource == null)
        {
            return;
        }

        for (int i = 0; i < System.Enum.GetNames(typeof(SOUND_TYPE)).Length; ++i)
        {
            _UpdateSource((SOUND_TYPE)i, arrayArrayAudioSource[i]);
        }
    }

    private void _UpdateSource(SOUND_TYPE type, AudioSourceHandler[] arrayAudioSouce)
    {
        for (int i = 0; i < arrayAudioSouce.Length; ++i)
        {
            if (arrayAudioSouce[i].isUsing == false)
            {
                continue;
            }

            // Elapsed time grows by scaled deltaTime, so it stops advancing while Time.timeScale
            // is zero.
            arrayAudioSouce[i].soundPastTime += Time.deltaTime;

            var dispose = false;
            //再生終了検知
            if (arrayAudioSouce[i].isEndFunc != null)
            {
                if (arrayAudioSouce[i].isEndFunc())
                {
                    dispose = true;
                }
            }

            // Non-looping sounds are freed once their elapsed time passes the clip length. Elapsed
            // time starts after a play delay.
            if (arrayAudioSouce[i].source.loop == false && arrayAudioSouce[i].source.clip.length < arrayAudioSouce[i].soundPastTime)
            {
                dispose = true;
            }

            if (arrayAudioSouce[i].fadeType != SOUND_FADE.NONE)
            {
                // The count is clamped to fadeTime; a zero fadeTime ends the fade at once.
                arrayAudioSouce[i].fadeTimeCount = Mathf.Min(arrayAudioSouce[i].fadeTimeCount += Time.deltaTime, arrayAudioSouce[i].fadeTime);
                // Progress runs from 0 to 1; for example fadeTime 2 with fadeTimeCount 0.5 gives
                // 0.25, a quarter of the way from initVolume to destVolume.
                float time = 1.0f;
                if (arrayAudioSouce[i].fadeTime > 0)
                {
                    time = arrayAudioSouce[i].fadeTimeCount / arrayAudioSouce[i].fadeTime;
                }
                arrayAudioSouce[i].source.volume = Mathf.Lerp(arrayAudioSouce[i].initVolume, arrayAudioSouce[i].destVolume, time);

                // A finished fade-out frees the slot, while a finished fade-in only stops fading.
                if (time >= 1.0f)
                {
                    if (arrayAudioSouce[i].fadeType == SOUND_FADE.OUT)
                    {
                        dispose = true;
                    }

                    arrayAudioSouce[i].fadeType = SOUND_FADE.NONE;
                }
            }

            // Freeing comes after the fade step, so the volume change of this frame is applied
            // first.
            if (dispose)
            {
                _DisposeSound(type, i);
            }
        }
    }
}
