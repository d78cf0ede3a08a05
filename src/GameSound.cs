/*
 * Plays sound effects and music through AudioSources created on a persistent "Sound" object: one
 * for music, one default effect source and 16 numbered effect channels. Awake builds the sources,
 * then loads every clip from Resources into two dictionaries keyed by enum name. The static
 * helpers reach the singleton Instance and pass an enum value to PlaySe or PlayBgm, which look up
 * the clip and pick a source through GetAudioSource.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;

public class GameSound : SingletonMonoBehaviour<GameSound> {

    private enum BgmNames{
        main,
        intro,
        stageselect,
        MAX
    }

    private enum SeNames{
        ok,
        result,
        ball,
        bomb,
        bumper,
        cheer,
        clear,
        get,
        hit_figure,
        hit_pin,
        hit_redpin,
        nice,
        perfect,
        yah,
        MAX
    }

    private enum SoundType{
        Se, Bgm
    }

    /// <summary>
    /// Number of numbered effect channels. Valid channels are 0 to 15; any other value falls back
    /// to the default source.
    /// </summary>
    private const int MaxSeChannel = 16;

    /// <summary>
    /// SeHitPin alternates between channels 12 and 13, so two pin hits can sound together without
    /// cutting each other off.
    /// </summary>
    private const int PinChannelStart = 12;
    private const int PinChannelEnd = 13;

	public AudioMixerGroup groupSe;		// Inspectorで登録（オーディオミクサのグループ）
	public AudioMixerGroup groupBgm;	// Inspectorで登録（オーディオミクサのグループ）
	private GameObject soundObject;
	private AudioSource sourceBgm;
	private AudioSource sourceSeDefault;
	private AudioSource[] sourceSeArray;
	
	private Dictionary<string, AudioClipData> seDatas = new Dictionary<string, AudioClipData>();
	private Dictionary<string, AudioClipData> bgmDatas = new Dictionary<string, AudioClipData>();

	protected override void Awake() {
		// When CheckInstance returns false the rest of Awake is skipped, so that object creates no
		// sources and loads no clips.
		if (CheckInstance() == false) {
			return;
		}
		// サウンド専用のAudioSourceを動的に設定する
		sourceSeArray = new AudioSource[MaxSeChannel];
		// The sources are built only while soundObject is null. DontDestroyOnLoad keeps the object
		// across scene loads.
		if (soundObject == null) {
			soundObject = new GameObject("Sound");
			DontDestroyOnLoad(soundObject);
			sourceBgm = soundObject.AddComponent<AudioSource>();
			sourceBgm.outputAudioMixerGroup = groupBgm;
			sourceBgm.playOnAwake = false;
			
			sourceSeDefault = soundObject.AddComponent<AudioSource>();
			
			sourceSeDefault.outputAudioMixerGroup = groupSe;
			sourceSeDefault.playOnAwake = false;
			
			for (int i=0; i<MaxSeChannel; i++) {
				sourceSeArray[i] = soundObject.AddComponent<AudioSource>();
				sourceSeArray[i].outputAudioMixerGroup = groupSe;
				sourceSeArray[i].playOnAwake = false;
			}
		}
		
		// サウンドデータをResourcesよりロードする
		SetUpSounds();
	}

	/// <summary>
	/// サウンドを、修正して、Resoucesに登録された、データファイル名の前にse_、bgm_をつけた状態に変更する。変更させるのは下記２か所。
	/// SetUpSounds()
	/// PlaySe();PlayBgm();
	/// </summary>
	private void SetUpSounds() {
		// Loads one entry per enum value below MAX. The key is the enum name and the resource name
		// adds a prefix, so hit_pin loads se_hit_pin and main loads bgm_main.
		for (int i = 0; i < (int)SeNames.MAX; ++i) {
            string key = ((SeNames)i).ToString();
			string resName = "se_" + key;
            LoadSe(key, resName);
		}
		
		for (int i = 0; i < (int)BgmNames.MAX; ++i) {
            string key = ((BgmNames)i).ToString();
			string resName = "bgm_" + key;
			LoadBgm(key, resName);
		}
	}

    public static bool SeOk()
    {
        // SeOk and SeResult pass no channel, so they play through PlayOneShot on the default
        // source and can overlap.
        return SingletonMonoBehaviour<GameSound>.Instance.PlaySe(SeNames.ok);
    }

    public static bool SeResult()
    {
        return SingletonMonoBehaviour<GameSound>.Instance.PlaySe(SeNames.result);
    }

    public static bool SeBall()
    {
        // Each of these effects has its own channel from 1 to 11, so replaying one restarts it
        // instead of layering a second copy.
        return SingletonMonoBehaviour<GameSound>.Instance.PlaySe(SeNames.ball, 1);
    }

    public static bool SeBomb()
    {
        return SingletonMonoBehaviour<GameSound>.Instance.PlaySe(SeNames.bomb, 2);
    }

    public static bool SeBumper()
    {
        return SingletonMonoBehaviour<GameSound>.Instance.PlaySe(SeNames.bumper, 3);
    }

    public static bool SeCheer()
    {
        return SingletonMonoBehaviour<GameSound>.Instance.PlaySe(SeNames.cheer, 4);
    }

    public static bool SeClear()
    {
        return SingletonMonoBehaviour<GameSound>.Instance.PlaySe(SeNames.clear, 5);
    }

    public static bool SeGet()
    {
        return SingletonMonoBehaviour<GameSound>.Instance.PlaySe(SeNames.get, 6);
    }

    public static bool SeHitFigure()
    {
        return SingletonMonoBehaviour<GameSound>.Instance.PlaySe(SeNames.hit_figure, 7);
    }

    public static bool SeNice()
    {
        return SingletonMonoBehaviour<GameSound>.Instance.PlaySe(SeNames.nice, 8);
    }

    public static bool SePerfect()
    {
        return SingletonMonoBehaviour<GameSound>.Instance.PlaySe(SeNames.perfect, 9);
    }

    public static bool SeHitRedPin()
    {
        return SingletonMonoBehaviour<GameSound>.Instance.PlaySe(SeNames.hit_redpin, 10);
    }

    public static bool SeYah()
    {
        return SingletonMonoBehaviour<GameSound>.Instance.PlaySe(SeNames.yah, 11);
    }

    private static int CurrentPinChannel = PinChannelStart;
    public static bool SeHitPin()
    {
        // Moves to the next pin channel before playing. Starting from 12, the first call uses 13,
        // the second wraps to 12 and the third uses 13 again.
        CurrentPinChannel++;
        if (CurrentPinChannel > PinChannelEnd)
        {
            CurrentPinChannel = PinChannelStart;
        }
        return SingletonMonoBehaviour<GameSound>.Instance.PlaySe(SeNames.hit_pin, CurrentPinChannel);
    }

    public static bool BgmMain()
    {
        return SingletonMonoBehaviour<GameSound>.Instance.PlayBgm(BgmNames.main);
    }

    public static bool BgmIntro()
    {
        return SingletonMonoBehaviour<GameSound>.Instance.PlayBgm(BgmNames.intro);
    }

    public static bool BgmStageSelect()
    {
        return SingletonMonoBehaviour<GameSound>.Instance.PlayBgm(BgmNames.stageselect);
    }
    
	private void LoadSe(string key, string resName) {
        // Loading an existing key replaces its entry, so each key holds one clip.
        if (seDatas.ContainsKey(key)) {
            seDatas.Remove(key);
        }
		AudioClipData data = new AudioClipData(key, resName);
		seDatas.Add(key, data);
        
	}

    /// <summary>
    /// サウンドを再生する。
    /// </summary>
    /// <param name="se">再生するＳＥ</param>
    /// <param name="channel">
    /// channel値を重複したら、前の音は停止されます。
    /// channelは０～１５まで可能。channel値を指定しない場合はPlayOneShotで再生します。
    /// </param>
    private bool PlaySe(SeNames se, int channel = -1)
    {
        string key = se.ToString();
        if (!seDatas.ContainsKey(key))
        {
			Debug.LogError("PlaySe not exist key : " + key);
            return false;
        }
        AudioClipData data = seDatas[key];
        
		// Giving a channel source a new clip and calling Play stops what it was playing. Channels
		// out of range, including the default -1, use PlayOneShot instead, so those sounds
		// overlap.
		if (channel >= 0 && channel < MaxSeChannel)
		{
			AudioSource source = GetAudioSource(SoundType.Se, channel);
			source.clip = data.clip;
			source.Play();
			
		}
		else{
			AudioSource source = GetAudioSource(SoundType.Se, -1);
			source.PlayOneShot(data.clip);
		}
        
        return true;
    }

    private bool PlayLoopSe(string key, int channel)
    {
        if (!seDatas.ContainsKey(key))
        {
			Debug.LogError("PlaySeLoop not exist key : " + key);
            return false;
        }
		// Looping needs a dedicated channel, so -1 or any value outside 0 to 15 is rejected with
		// an error.
		if (channel >= 0 && channel < MaxSeChannel) {
			//Source有効
		}
		else{
			Debug.LogError("PlaySeLoop channel value is invalid. key : " + key);
			return false;
		}
		
        AudioClipData data = seDatas[key];
		AudioSource source = GetAudioSource(SoundType.Se, channel);
		source.clip = data.clip;
		source.loop = true;
		source.Play();
        
        return true;
    }
    
	private void StopLoopSe(int channel) {
		AudioSource source = GetAudioSource(SoundType.Se, channel);
		source.Stop();
		
	}
    
	private void LoadBgm(string key, string resName) {
        if (bgmDatas.ContainsKey(key)) {
            bgmDatas.Remove(key);
        }
		AudioClipData data = new AudioClipData(key, resName);
		bgmDatas.Add(key, data);
	}

	private bool PlayBgm(BgmNames bgm, bool loop = true) {
        string key = bgm.ToString();
		if (!bgmDatas.ContainsKey(key)) {
			Debug.LogError("PlayBgm not exist key : " + key);
			return false;
		}
        // Stops the current music first, so only one track plays at a time.
        StopBgm();
		AudioClipData data = bgmDatas[key];
		
		AudioSource source = GetAudioSource(SoundType.Bgm);
		source.loop = loop;
		source.clip = data.clip;
		source.Play();
		return true;
	}
	public static void StopBgm() {
		SingletonMonoBehaviour<GameSound>.Instance.GetAudioSource(SoundType.Bgm).Stop();
	}
	public static bool IsBgmPlaying() {
		return SingletonMonoBehaviour<GameSound>.Instance.GetAudioSource(SoundType.Bgm).isPlaying;
	}
	
	/// <param name="type">ＳＥかＢＧＭか</param>
	/// <param name="channel">音を再生させているSourceを返す。Bgmであればchannel値は０固定。ＳＥで指定してあれば、そのチャネルの値のSourceContorolを返す。ＳＥで指定なく、チャネル値もなければ、標準SourceContorolを返す。</param>
	private AudioSource GetAudioSource(SoundType type, int channel = -1) {
		if (type == SoundType.Bgm) {
			return sourceBgm;
		}
		else if (channel >= 0 && channel < MaxSeChannel) {
			return sourceSeArray[channel];
		}
		return sourceSeDefault;
	}
	
	private class AudioClipData {
	
		public string keyName;
		
		public string resourceName;

		public AudioClip clip;
		
		public AudioClipData(string keyName, string resourceName) {
			this.keyName = keyName;
			this.resourceName = resourceName;
			// The clip is loaded when the entry is built. It is null if Resources.Load finds
			// nothing or the asset is not an AudioClip.
			clip = Resources.Load(this.resourceName) as AudioClip;
		}
	}
}
