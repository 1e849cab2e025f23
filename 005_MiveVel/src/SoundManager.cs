/*
 * A singleton MonoBehaviour that plays background music, sound effects and voice lines. It is
 * created lazily on first access and persists across scenes. Two looping BGM sources alternate so
 * a new track fades in while the old one fades out, and each replaced track's position is
 * remembered so it can resume later. Effects rotate through ten sources and are found by partial
 * name in clips loaded from Resources. Voice clips come from asset bundles named after the clip
 * prefix. Volumes are kept in a Sound_Info stored through DataBox.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	#region Sound_Info

	/// <summary>
	/// The persisted volume settings, serializable so DataBox can store them. Each defaults to 1
	/// when nothing was saved yet.
	/// </summary>
	[Serializable]
	class Sound_Info
	{
		public float volume_BG = 1f;
		public float volume_SE = 1f;
		public float volume_VC = 1f;
	}

	#endregion


	#region Enum Sound name
	/// <summary>
	/// Library and Novel_Memory share one clip name, so BG_Play treats switching between them as
	/// the same track already playing.
	/// </summary>
	public enum BGM
	{
		[Description("002_main")]
		Main,
		[Description("003_puzzle")]
		Puzzle,
		[Description("103_novel_memory")]
		Library,
		[Description("101_novel_daily_life")]
		Novel_dailyLife,
		[Description("102_novel_sad")]
		Novel_Sad,
		[Description("103_novel_memory")]
		Novel_Memory,
	}

	public enum SE_
	{
		[Description("01_click")]
		Click,
		[Description("02_fail")]
		Fail,
		[Description("03_buy")]
		Buy,
		[Description("04_open_library")]
		Library_Open,
		[Description("05_open_story")]
		Story_Open,
		[Description("05_get_reward")]
		Reward,
	}

	/// <summary>
	/// Last_Chance_Count reuses the click clip name.
	/// </summary>
	public enum SE_Puzzle
	{
		[Description("06_move_block_1")]
		Block_Move_1,
		[Description("07_move_block_2")]
		Block_Move_2,
		[Description("08_break_block")]
		Block_Break,
		[Description("09_item_line_1")]
		Special_Line_1,
		[Description("10_item_line_2")]
		Special_Line_2,
		[Description("11_item_bomb_1")]
		Special_Bomb_1,
		[Description("12_item_bomb_2")]
		Special_Bomb_2,
		[Description("13_item_rainbow")]
		Special_Rainbow,
		[Description("14_item_attack")]
		Item_Attack,
		[Description("15_shake_block")]
		Shake_Block,
		[Description("16_puzzle_clear")]
		Puzzle_Clear,
		[Description("17_puzzle_gameover")]
		Puzzle_Failed,
		[Description("18_last_five")]
		Last_FiveChance,
		[Description("19_add_move")]
		Item_Addmove,
		[Description("20_block_fill_up")]
		Block_FillUp,
		[Description("21_ice_attack")]
		Ice_Attack,
		[Description("22_vine_attack")]
		Vine_Attack,
		[Description("23_box_attack")]
		Box_Attack,
		[Description("24_cake_attack")]
		Cake_Attack,
		[Description("25_bonus_star")]
		Bonus_Star,
		[Description("28_stone_attack")]
		Stone_Attack,
		[Description("29_add_item")]
		Add_Item,
		[Description("30_daily_reward")]
		Daily_Reward,
		[Description("31_combo")]
		Combo,
		[Description("32_last_chance")]
		Last_chance,
		[Description("33_make_item")]
		Make_item,
		[Description("34_seed_drop")]
		Seed_Drop,
		[Description("35_make_bomb")]
		Make_Bomb,
		[Description("36_rainbow_bomb")]
		Rainbow_Bomb,
		[Description("37_lucky")]
		Lucky,
		[Description("01_click")]
		Last_Chance_Count,
		[Description("9_D_1")]
		Combo_Fantastic,

	}
	/// <summary>
	/// Has no Description attributes; these values are played by their enum name instead.
	/// </summary>
	public enum SE_Novel
	{
		SE_arrow,
		SE_attack1,
		SE_attack2,
		SE_attack3,
		SE_attack4,
		SE_bird,
		SE_bomb,
		SE_bone,
		SE_break_1,
		SE_break_2,
		SE_break_3,
		SE_break_4,
		SE_camera,
		SE_chain,
		SE_door_close,
		SE_door_squeak,
		SE_Explosion_Build,
		SE_forest_night,
		SE_free_horror,
		SE_glass_broken1,
		SE_glass_broken2,
		SE_knife,
		SE_knock,
		SE_monster,
		SE_rain,
		SE_rain_thunder,
		SE_scream,
		SE_snow_step,
		SE_spark,
		SE_step_1,
		SE_step_2,
		SE_swimming,
		SE_thunder,
		SE_underground,
		SE_water_drop,
		SE_wind,
	}
	#endregion

	static readonly string Sound_Key = "sdk";
	/// <summary>
	/// Maps a clip name to the playback time, in seconds, at which that track was replaced, so
	/// keepContinue can resume it.
	/// </summary>
	private Dictionary<string, float> Audio_BGM_stoppedTime;
	/// <summary>
	/// Fade rate used by BG_End and BG_Volume; a fade takes about 1/Effect_Sec seconds, and zero or
	/// less switches volume instantly.
	/// </summary>
	public float Effect_Sec;
	/// <summary>
	/// Index of the BGM source considered current. The SE and VC counters work the same way for
	/// their sources.
	/// </summary>
	private int Current_Audio_bgm = 0;
	private int Current_Audio_se = 0;
	private int Current_Audio_vc = 0;
	/// <summary>
	/// Names of clips started within the last 0.1 s; a name already in the list blocks the same
	/// clip from playing again.
	/// </summary>
	private List<string> Playing_Se_List = new List<string>();

	/// <summary>
	/// Exactly two sources, filled in by the instance getter; BG_Play always uses one that is not
	/// playing.
	/// </summary>
	public AudioSource[] AS_BGM = new AudioSource[2];
	private AudioSource[] AS_SE = new AudioSource[10];
	private AudioSource AS_VC = new AudioSource();

	private static Sound_Info sound_Info;

	#region Singleton
	private static SoundManager _Instance;
	/// <summary>
	/// The order matters here. sound_Info must be loaded or created before Audio_Init, because the
	/// VolumeChange methods write into it. The audio sources must also exist by then, since those
	/// methods loop over them.
	/// </summary>
	public static SoundManager instance
	{
		get
		{
			if (_Instance)
				return _Instance;

			var _object = new GameObject("_SoundManager");
			_Instance = _object.AddComponent<SoundManager>();
			DontDestroyOnLoad(_Instance);

			if (DataBox.IsExist_Key(Sound_Key))
			{
				sound_Info = DataBox.LoadLocal_Prefs<Sound_Info>(Sound_Key);
				Debug.Log($"Volume : BG({sound_Info.volume_BG}) SE({sound_Info.volume_SE}) VC({sound_Info.volume_VC})");
			}
			else
			{
				sound_Info = new Sound_Info();
				DataBox.SaveLocal_Prefs(Sound_Key, sound_Info);
			}

			for (int i = 0; i < _Instance.AS_BGM.Length; i++)
			{
				_Instance.AS_BGM[i] = _object.AddComponent<AudioSource>();
				_Instance.AS_BGM[i].loop = true;
			}

			for (int i = 0; i < _Instance.AS_SE.Length; i++)
			{
				_Instance.AS_SE[i] = _object.AddComponent<AudioSource>();
				_Instance.AS_SE[i].loop = false;
				_Instance.AS_SE[i].playOnAwake = false;
			}


			_Instance.AS_VC = _object.AddComponent<AudioSource>();
			_Instance.AS_VC.loop = false;
			_Instance.AS_VC.playOnAwake = false;

			_Instance.Audio_Init(_object);

			return _Instance;
		}
	}
	#endregion

	/// <summary>
	/// Requires the singleton to exist already, since it uses _Instance directly. It releases voice
	/// bundles, resets the counters and stored BGM times, and unloads audio data of clips still
	/// assigned to any source.
	/// </summary>
	public static void Reset_resources()
	{

		_Instance.UnLoad_VoiceAssetBundle();

		_Instance.Audio_BGM_stoppedTime = new Dictionary<string, float>();
		_Instance.Current_Audio_bgm = 0;
		_Instance.Current_Audio_se = 0;
		_Instance.Current_Audio_vc = 0;
		_Instance.Effect_Sec = 1f;

		foreach(var bgm in _Instance.AS_BGM)
		{
			if (bgm.clip != null)
				bgm.clip.UnloadAudioData();
		}

		foreach(var se in _Instance.AS_SE)
		{
			if (se.clip != null)
				se.clip.UnloadAudioData();
		}
		if (_Instance.AS_VC.clip != null)
			_Instance.AS_VC.clip.UnloadAudioData();
	}

	/// <summary>
	/// Applies the saved volumes to the new sources. It then appends every clip under Resources
	/// "Sound_Effects" and "Novel_Sound" to the effect list, and every clip under "BGM" to the
	/// music list.
	/// </summary>
	public void Audio_Init(GameObject obj)
	{
		Audio_BGM_stoppedTime = new Dictionary<string, float>();
		Current_Audio_bgm = 0;
		Current_Audio_se = 0;
		Current_Audio_vc = 0;
		Effect_Sec = 1f;

		VolumeChange_BGM(sound_Info.volume_BG);
		VolumeChange_SE(sound_Info.volume_SE);
		VolumeChange_VC(sound_Info.volume_VC);

        foreach (AudioClip clip in Resources.LoadAll<AudioClip>("Sound_Effects"))
        {
            mSEClips.Add(clip);
        }

        foreach (AudioClip clip in Resources.LoadAll<AudioClip>("Novel_Sound"))
        {
            mSEClips.Add(clip);
        }

        foreach (AudioClip clip in Resources.LoadAll<AudioClip>("BGM"))
        {
            bgmClips.Add(clip);
        }
        
    }


	// Voice preLoad
	List<string> Voice_AssetBundle_Name = new List<string>();
	/// <summary>
	/// Records the fixed bundle name so UnLoad_VoiceAssetBundle releases it later. The callback
	/// runs whether or not loading succeeded.
	/// </summary>
	public void PreLoad_Voice(Action action)
	{
		var voice = $"voice_voice.unity3d";

		if (!Voice_AssetBundle_Name.Contains(voice))
			Voice_AssetBundle_Name.Add(voice); // Preload 안해도 unload 해줘야 함.

		AssetBundle_Manager.instance.LoadAssetBundle_OfName((success) =>
		{
			action();
		}, true, voice);
	}


	#region Audio Volume
	/// <summary>
	/// BGM sources are scaled to 70% of the setting; for example, a setting of 1 gives 0.7. The new
	/// value is only saved when Save_Info runs.
	/// </summary>
	public void VolumeChange_BGM(float val)
	{
		Debug.Log("VolumeChange_BGM : " + val);
		Debug.Log("AS_BGM.Length : " + AS_BGM.Length);
		sound_Info.volume_BG = val;
		foreach (AudioSource audio in AS_BGM)
		{
			audio.volume = 0.7f * val;
		}
	}

	public void VolumeChange_SE(float val)
	{
		Debug.Log("VolumeChange_SE : " + val);
		sound_Info.volume_SE = val;
		foreach (AudioSource audio in AS_SE)
		{
			audio.volume = val;
		}
	}

	public void VolumeChange_VC(float val)
	{
		Debug.Log("VolumeChange_VC : " + val);
		sound_Info.volume_VC = val;
		AS_VC.volume = val;
	}

	public float Get_BG_Volume()
	{
		return sound_Info.volume_BG;
	}
	public float Get_SE_Volume()
	{
		return sound_Info.volume_SE;
	}

	public float Get_VC_Volume()
	{
		return sound_Info.volume_VC;
	}
	#endregion

	#region Background music
	public void BG_MusicUnPause()
	{
		for (int i = 0; i < AS_BGM.Length; i++)
		{
			AS_BGM[i].UnPause();
		}
	}

	public void BG_MusicPause()
	{
		for (int i = 0; i < AS_BGM.Length; i++)
		{
			AS_BGM[i].Pause();
		}
	}


	/// <summary>
	/// Resolves the enum to its Description and uses the string overload.
	/// </summary>
	public void BG_Play(BGM bgm, bool keepContinue = true)
	{
		BG_Play(bgm.GetDescription(), keepContinue);
	}

	/// <summary>
	/// Key under which the outgoing track's position is stored when the next track starts.
	/// </summary>
	private string LastPlayedBgmName = "002_Main";
	/// <summary>
	/// Set by BG_Stop so that asking for the fading track restarts it instead of being ignored as
	/// already playing.
	/// </summary>
	private bool BG_Stopping = false;
	public void BG_Play(string bgm, bool keepContinue = true)
	{
		Debug.Log("BG_Play : " + bgm);
		// The match is a substring test on the current clip's name, so a request whose name is
		// contained in the playing clip's name is skipped.
		if (!BG_Stopping && AS_BGM[Current_Audio_bgm].clip != null && AS_BGM[Current_Audio_bgm].clip.name.Contains(bgm))
		{
			Debug.Log("This BGM is aleady playing : " + bgm);
			return;
		}

		// Takes the first loaded clip whose name contains the request. If nothing matches, the
		// clip overload returns false and nothing changes.
		var clip = bgmClips.Find(x => x.name.Contains(bgm));
		BG_Play(clip, keepContinue);
	}


	/// <summary>
	/// Returns false for a null clip, or when both sources are busy, for example during an
	/// unfinished fade-out.
	/// </summary>
	bool BG_Play(AudioClip clip, bool keepContinue)
	{
		if (clip == null)
		{
			return false;
		}

        Debug.Log("AS_BGM.Length : " + AS_BGM.Length);

        for (int i = 0; i < AS_BGM.Length; i++)
        {
            Debug.Log("Current_Audio_bgm : " + Current_Audio_bgm);
            if(AS_BGM[i].clip != null)
            Debug.Log(AS_BGM[i].clip.name + " / " + AS_BGM[i].isPlaying);
            if (AS_BGM[i].isPlaying == false)
			{
				// When the free source is not the current one, the current track's position is
				// saved under LastPlayedBgmName and that track fades out while the new one starts.
				if (i != Current_Audio_bgm)
				{
					if (Audio_BGM_stoppedTime.ContainsKey(LastPlayedBgmName) == false)
						Audio_BGM_stoppedTime.Add(LastPlayedBgmName, AS_BGM[Current_Audio_bgm].time);
					else
						Audio_BGM_stoppedTime[LastPlayedBgmName] = AS_BGM[Current_Audio_bgm].time;

					StartCoroutine(BG_End(AS_BGM[Current_Audio_bgm], AS_BGM[Current_Audio_bgm].clip));
				}
			
				Current_Audio_bgm = i;

				AS_BGM[Current_Audio_bgm].clip = clip;

				// With keepContinue, a track played before resumes where it was replaced;
				// otherwise it starts at 0.
				if (keepContinue && Audio_BGM_stoppedTime.ContainsKey(clip.name))
					AS_BGM[Current_Audio_bgm].time = Audio_BGM_stoppedTime[clip.name];
				else
					AS_BGM[Current_Audio_bgm].time = 0;
				AS_BGM[Current_Audio_bgm].Play();

				LastPlayedBgmName = clip.name;
				BG_Stopping = false;

				// Fades from the source's present volume up to 70% of the BGM setting.
				StartCoroutine(BG_Volume(AS_BGM[Current_Audio_bgm], (0.7f * sound_Info.volume_BG)));

				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Only fades out; the source is stopped and its clip cleared when BG_End finishes.
	/// </summary>
	public void BG_Stop()
	{
		Debug.Log("BG_Stop");
		if (AS_BGM[Current_Audio_bgm].clip != null)
		{
			BG_Stopping = true;
			StartCoroutine(BG_End(AS_BGM[Current_Audio_bgm], AS_BGM[Current_Audio_bgm].clip));
		}
	}

	IEnumerator BG_End(AudioSource source, AudioClip clip)
	{
		if (clip == null)
			yield break;

		Debug.Log("BG_End : " + clip.name);
		// With Effect_Sec 1 the timer reaches 1 after about 1 s; with Effect_Sec 2 it takes about
		// 0.5 s.
		float time_speed = Effect_Sec / 1f;
		float timer = 0;
		float start_vol = source.volume;

		if (Effect_Sec <= 0)
			source.volume = 0f;
		else
		{
			while (timer < 1.0f)
			{
				timer += Time.deltaTime * time_speed;
				source.volume = Mathf.Lerp(start_vol, 0f, timer);
				yield return null;
			}
		}

		source.Stop();
		source.clip = null;
	}

	/// <summary>
	/// Same timing as BG_End, but it ends at end_vol and leaves the source playing.
	/// </summary>
	IEnumerator BG_Volume(AudioSource source, float end_vol)
	{
		float time_speed = Effect_Sec / 1f;
		float timer = 0;
		float start_vol = source.volume;

		if (Effect_Sec <= 0)
			source.volume = end_vol;
		else
		{
			while (timer < 1.0f)
			{
				timer += Time.deltaTime * time_speed;
				source.volume = Mathf.Lerp(start_vol, end_vol, timer);
				yield return null;
			}
		}
	}
	#endregion


	#region Effect Sound

	// PreLoad 2. 음원
	public List<AudioClip> mSEClips = new List<AudioClip>();
	/// <summary>
	/// mSEClips and bgmClips are filled by Audio_Init and searched by partial name.
	/// </summary>
	public List<AudioClip> bgmClips = new List<AudioClip>();
	public void Effect_Play(SE_Puzzle se)
	{
		Effect_Play(se.GetDescription());
	}

	public void Effect_Play(SE_ se)
	{
		Effect_Play(se.GetDescription());
	}

	/// <summary>
	/// Uses the enum name because these values carry no Description, for which GetDescription would
	/// return null.
	/// </summary>
	public void Effect_Play(SE_Novel se)
	{
		Effect_Play(se.ToString());
	}

	/// <summary>
	/// Does nothing when the effect volume is zero or less, or when the name is null.
	/// </summary>
	public void Effect_Play(string name)
	{

		if (sound_Info.volume_SE <= 0f || name == null)
			return;

		StartCoroutine(co_Effect_Play(name));
	}

	IEnumerator co_Effect_Play(string name)
	{
		// Search order follows load order, Sound_Effects clips first, and the first clip whose
		// name contains the request wins.
		var clip = mSEClips.Find(x => x.name.Contains(name));

		if (clip == null || Playing_Se_List.Contains(clip.name))
			yield break;

		// Advances before playing, so with ten sources the first effect uses index 1, and the
		// sequence goes 1…9, then 0. The eleventh effect reuses a source and cuts off whatever it
		// was playing.
		Current_Audio_se = (Current_Audio_se + 1) % AS_SE.Length;
		AS_SE[Current_Audio_se].clip = clip;
		AS_SE[Current_Audio_se].Play();

		Playing_Se_List.Add(clip.name);

		yield return new WaitForSeconds(0.1f);
		Playing_Se_List.Remove(clip.name);
	}

	public void Stop_SE()
	{
		foreach (var se in AS_SE)
		{
			se.Stop();
		}
	}

	#region UI Sound

	#endregion

	#endregion

	#region Voice
	public void Load_VoiceAssetBundle(string bundlename)
	{

	}

	/// <summary>
	/// Asks AssetBundle_Manager to unload each recorded bundle, then clears the list.
	/// </summary>
	public void UnLoad_VoiceAssetBundle()
	{
		foreach (var bundle in Voice_AssetBundle_Name)
		{
			if (string.IsNullOrEmpty(bundle))
				return;

			AssetBundle_Manager.instance.UnLoadAssetBundle_OfName(true, bundle);
		}

		Voice_AssetBundle_Name.Clear();
	}


	/// <summary>
	/// The bundle is chosen from the text before the first underscore, lowercased; for example,
	/// "abc_001" loads "voice_abc.unity3d", and a name without an underscore uses the whole name.
	/// The bundle is recorded for later unloading even if loading fails.
	/// </summary>
	public void Voice_Play(string clipName)
	{
		if (string.IsNullOrEmpty(clipName))
			return;

		var assetName = string.Format("voice_{0}.unity3d", clipName.Split('_')[0]).ToLower();

		if (!Voice_AssetBundle_Name.Contains(assetName))
			Voice_AssetBundle_Name.Add(assetName);

		AssetBundle_Manager.instance.LoadAssetBundle_OfName((success) =>
		{
			if (success)
			{
				Debug.Log("Audio_Voice : " + clipName + "/");
				// The clip is loaded by its full name from that bundle; if it is missing, nothing
				// plays.
				AS_VC.clip = AssetBundle_Manager.instance.LoadAudioClip(assetName, clipName);

				if (AS_VC.clip == null)
				{
					Debug.Log(clipName + " is not exist");
					return;
				}
				AS_VC.Play();
			}
			else
			{
				Debug.LogError("Load_VoiceAssetBundle() : Voice asset bundle is load fail !");
			}
		}, true, assetName);

	}

	public bool IsVoicePlaying()
	{
		return AS_VC.isPlaying;
	}

	public void Stop_Voice()
	{
		AS_VC.Stop();
	}
	#endregion

	/// <summary>
	/// Volume changes live only in memory, so they are written to DataBox when the app is paused.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
        {
			Save_Info();
			Debug.Log("SoundManager : Application Pause. Save sound info.");
        }
	}

	public  void Save_Info()
    {
		DataBox.SaveLocal_Prefs(Sound_Key, sound_Info);
	}
}
