/*
 * Keeps one persistent audio player for effects and music, and stores the mute state in
 * PlayerPrefs under MutePreference, where 1 means muted. Awake makes the first instance the shared
 * Instance. Start fetches the AudioSource and applies the saved state. ToggleMute flips the pref,
 * writes the opposite value into StatController's SoundToggle, raises MuteStatusChanged and mutes
 * the source.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	private const string MUTE_PREF_KEY = "MutePreference";
	private const int MUTED = 1;
	private const int UN_MUTED = 0;
	private AudioSource audioSource;

	public delegate void OnMuteStatusChanged(bool isMuted);

	public static event OnMuteStatusChanged MuteStatusChanged;

	public static SoundManager Instance;

	public AudioClip instantiateClip;      
	public AudioClip evolutionClip;
	public AudioClip newHeroClip;           // 히어로 추가
	public AudioClip hitButton;
	public AudioClip getRubyClip;				// 루비 습득
	public AudioClip levelUpClip;
	public AudioClip guardianCallClip;
	public AudioClip guardianCallResultClip;	
	public AudioClip slimeDungeonBgm;
	public AudioClip bossDefenseBgm;
	public AudioClip godBattleBgm;
	public AudioClip pvpLoungeBgm;
	public AudioClip attackCuteClip;
	public AudioClip damageClip;
	public AudioClip destroyClip;
	public AudioClip dragonClip;
	public AudioClip dragonFireClip;
	public AudioClip coinSoundClip;
	public AudioClip rubySoundClip;
	public AudioClip summonRareHero;
	public AudioClip[] mainBgmClip;		// 인게임 bgm List화.

	void Awake ()
	{
		// A second copy, such as one from reloading the scene that holds this object, destroys
		// itself so Instance keeps pointing at the first.
		if(Instance) // 이 오브젝트가 존재하면 자신을 파괴
		{
			DestroyImmediate(gameObject);
		}
		else // 어디서든 렉 없이 접근할 수 있도록 한다.
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);

		}
	}

	void Start ()
	{
		// Every playback method uses this AudioSource, so none of them may run before Start has
		// assigned it.
		audioSource = GetComponent<AudioSource>();

		if (!PlayerPrefs.HasKey(MUTE_PREF_KEY))
		{
			PlayerPrefs.SetInt(MUTE_PREF_KEY, UN_MUTED);
		}
		SetMute(IsMuted());
	}

	private void SetMute(bool isMuted)
	{
		audioSource.mute = isMuted;
	}

	public void PlaySound(AudioClip sound)
	{
		// PlayOneShot layers the clip over whatever is playing and leaves clip and loop unchanged,
		// so effects don't cut the music started by PlayMusic.
		audioSource.PlayOneShot(sound);
	}

	public void PlayMusic(AudioClip music, bool loop = true)
	{
		audioSource.clip = music;
		audioSource.loop = loop;
		audioSource.Play();
	}

	public void PauseMusic()
	{
		audioSource.Pause();
	}

	public void ResumeMusic()
	{
		audioSource.UnPause();
	}

	public void Stop()
	{
		audioSource.Stop();
	}

	public bool IsMuted()
	{
		// A missing key reads as 0 here, which counts as unmuted.
		return PlayerPrefs.GetInt(MUTE_PREF_KEY) == MUTED;
	}

	public void ToggleMute()
	{
		bool muted = !IsMuted();

		// 일단 켜져있을 때 누르는 상황... 이상하지만 이대로간다. 
		if(muted)	// 끄는 상황.
		{
			PlayerPrefs.SetInt(MUTE_PREF_KEY, MUTED);
			// SoundToggle holds the inverse of the mute flag, 1 for sound on, and SoundMuteButton
			// reads it.
			StatController.instance.SetPrefs ("SoundToggle", 0); 
			if (MuteStatusChanged != null)
			{
				MuteStatusChanged(true);
			}
		}
		else		// 켜는 상황
		{
			PlayerPrefs.SetInt(MUTE_PREF_KEY, UN_MUTED);
			StatController.instance.SetPrefs ("SoundToggle", 1); 
			if (MuteStatusChanged != null)
			{
				MuteStatusChanged(false);
			}
		}

		SetMute (muted);
	}
}
