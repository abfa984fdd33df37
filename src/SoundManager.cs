/*
 * Plays sound effects and background music through one shared instance. Effects are registered
 * once by name, each with a pool of AudioSources created on this GameObject. PlaySound and
 * StopSound only queue a name, and Update drains those queues once per frame, playing each queued
 * effect on the next source of its pool in turn. Music runs on the single bgm source, either from
 * a named file or from a four-track rotation. Volumes come from the game options, and effects only
 * play after SetSoundList, which Init calls, has registered them. PlayAttackSound maps a unit's
 * job, or else its unit ID, to an effect name.
 */
using UnityEngine;
using Server1;
using System.Collections.Generic;


public class SoundManager : SingletonMono_Destroyable<SoundManager>
{
	/// <summary>
	/// Source for background music; Init, PlayBGM, SetBGM and the volume setters use it directly,
	/// so it must be assigned before Init runs.
	/// </summary>
	public AudioSource bgm;

	/// <summary>
	/// Effect name to its volume factor and pool of AudioSources; an entry exists only if the clip
	/// loaded in AddEffectSound.
	/// </summary>
	Dictionary<string, AudioSourceInfo> audioSourceDict = new Dictionary<string, AudioSourceInfo>();
	/// <summary>
	/// Index of the pool source that the next play of each effect will use; ProcessPlaySound
	/// advances and wraps it.
	/// </summary>
	Dictionary<string, int> audioSourceIndexDict = new Dictionary<string,int>();
	/// <summary>
	/// Play requests waiting for Update, where true means queued. Update clears the whole
	/// dictionary after any play, so keys registered with false vanish after the first processed
	/// frame and PlaySound adds them back as needed.
	/// </summary>
	Dictionary<string, bool> playSoundDict = new Dictionary<string, bool>();
	/// <summary>
	/// Stop requests waiting for Update; only the keys matter, since Update stops every key
	/// whatever its value.
	/// </summary>
	Dictionary<string, bool> stopSoundDict = new Dictionary<string, bool>();
	/// <summary>
	/// Per effect, whether a play restarts the current pool source even while it is still sounding.
	/// </summary>
	Dictionary<string, bool> compulsionPlayDict = new Dictionary<string, bool>();

	List<AudioSource> pauseList = new List<AudioSource>();
	List<float> pauseTimeList = new List<float>();
	float pauseBGMVolume = 0; // 일시정지할때 사운드값 저장용

	// (옵션) 사운드
	float effectVolume = 0.05f;
	/// <summary>
	/// These defaults, like effectVolume above, hold only until Init, which overwrites both from
	/// the game options through SetBGMVolume and SetEffectVolume.
	/// </summary>
	float bgmVolume = 0.5f;
	/// <summary>
	/// Also the pool size per effect in SetSoundList: with 2, a third overlapping play of the same
	/// effect restarts the oldest source.
	/// </summary>
	int maxPlaySound = 2; // 같은 사운드 최대 동시 재생 가능 수

	string playingBGM = string.Empty;
	/// <summary>
	/// Path or bare track name of the last music request; IsPlayingBGM matches against it by
	/// substring.
	/// </summary>
	string bgmPath = string.Empty;
	/// <summary>
	/// Makes Init run its setup only once.
	/// </summary>
	bool isInited = false;

	// 에셋번들 사용여부
	bool USE_ASSET_BUNDLE = false;

	/// <summary>
	/// Position in PlayBGM's four-track rotation; the wrap in PlayBGM keeps it within 0 to 3.
	/// </summary>
	int currentPlayBGMIndex = 0;

	/// <summary>
	/// Sets up the manager once: music stops at its clip's end instead of looping, both volumes are
	/// read from the options, and every effect is registered. Later calls return at once.
	/// </summary>
	public void Init()
	{
		if( isInited ) return;
		isInited = true;

		bgm.loop = false;

		SetBGMVolume();
		SetEffectVolume();

		SetSoundList();
	}

	/// <summary>
	/// Drains the queues filled by PlaySound and StopSound once per frame. Plays run before stops,
	/// so a stop queued in the same frame as a play silences the effect just started. Several
	/// PlaySound calls for one name within a frame set the same flag and give a single playback.
	/// </summary>
	void Update()
	{
		if( playSoundDict == null )
			return;

		bool isProcessedPlay = false;
		bool isProcessedStop = false;
		
		foreach( KeyValuePair<string, bool> pair in playSoundDict )
		{
			if( pair.Value == true )
			{
				ProcessPlaySound(pair.Key);
				isProcessedPlay = true;
			}
		}
		
		foreach( KeyValuePair<string, bool> pair in stopSoundDict )
		{
			ProcessStopSound(pair.Key);
			isProcessedStop = true;
		}
		
		// Clearing only after the loops avoids changing a dictionary while it is being enumerated.
		if( isProcessedPlay == true ) {
			playSoundDict.Clear();
		}
		
		if( isProcessedStop == true ) {
			stopSoundDict.Clear();
		}
	}

	// 외부에서 사운드파일 추가하고 싶을 때 여기 추가
	public void SetSoundList()
	{
		// Each registration loads the prefix plus the name from Resources and adds maxPlaySound
		// sources. A clip that fails to load is skipped without error, and its name later plays
		// nothing. The click and music effects use a factor of 1.0, the unit effects 0.5.
		AddEffectSound("Button Click", "Sound/UI/", maxPlaySound, 1.0f, true, false);

		////////////// ORCHESTRAL 3 Battle ////////////////
		AddEffectSound("MUSIC_EFFECT_Orchestral_Battle_Negative_stereo", "Sound/MusicEffect/", maxPlaySound, 1.0f);
		AddEffectSound("MUSIC_EFFECT_Orchestral_Battle_Neutral_stereo", "Sound/MusicEffect/", maxPlaySound, 1.0f);

		// The unit effects keep the defaults of compulsion true and no looping, so a play restarts
		// a busy pool source instead of being dropped.
		AddEffectSound("sword-ring","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("frozen","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("ShieldHit","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("Lazer3","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("laser1","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("laser","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("lightning_impact","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("electric-zap","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("electric shock","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("axe","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("bite-small","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("bite","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("bow-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("bow-puny-fire-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("bow-puny-fire","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("bow-puny-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("bow-puny","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("bow","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("cave-in","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("claws","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("club","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("crossbow-fire-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("crossbow-fire","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("crossbow-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("crossbow","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("dagger-swish","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("dart","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("dragonstick-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("dragonstick","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("entangle","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("explosion","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("fanfare-short","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("fire","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("fist","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("flail-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("flail","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("flame-big-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("flame-big","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("fuse","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("groan","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("gunshot","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("hatchet-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("hatchet","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("heal","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("hiss-big","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("hiss-die","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("hiss-hit","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("hiss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("knife","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("lightning-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("lightning","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("mace","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-dark-big-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-dark-big","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-dark-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-dark","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-faeriefire-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-faeriefire","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-holy-1","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-holy-2","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-holy-3","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-holy-4","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-holy-miss-1","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-holy-miss-2","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-holy-miss-3","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-holy-miss-4","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-missile-1-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-missile-1","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-missile-2-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-missile-2","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-missile-3-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-missile-3","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-thorns-1","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-thorns-2","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-thorns-miss-1","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magic-thorns-miss-2","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("magicmissile","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("melee-fire","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("miss-1","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("miss-2","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("miss-3","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("net","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("petrified","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("pincers","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("poison","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("potion","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("rumble","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("sling-big-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("sling-big","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("sling-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("sling","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("slowed","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("spear-skill","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("spear","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("staff","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("sword-1","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("tail","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("throw-1","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("throw-2","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("throw-3","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("throw-4","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("throwing-knife-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("throwing-knife","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("thunderstick-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("thunderstick","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("torch-miss","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("torch","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("ugg","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("wail-long","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("wail-sml","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("wail","Sound/Unit/", maxPlaySound, 0.5f);
		AddEffectSound("water-blast","Sound/Unit/", maxPlaySound, 0.5f);
	}

	/// <summary>
	/// Static entry for UI buttons: queues the click effect on the shared instance and hides the
	/// tooltip, but only once GameManager reports it is initialised.
	/// </summary>
	public static void PlayButtonClick()
	{
		SoundManager.Instance.PlaySound("Button Click");

		if (GameManager.IsInited())
		{
			ToolTip.Instance.Hide();
		}
	}

	/// <summary>
	/// Only queues the request; the sound starts in the next Update. Names that AddEffectSound
	/// never registered, including ones whose clip failed to load, are ignored.
	/// </summary>
	public void PlaySound(string name)
	{
		if( audioSourceDict == null ) return;

		AudioSourceInfo sourceInfo;
		if (audioSourceDict.TryGetValue(name, out sourceInfo) == false)
		{
			return;
		}
		playSoundDict[name] = true;
	}

	/// <summary>
	/// An argument of -1 means read the slider option. An off switch forces 0 whatever the
	/// argument. The result is applied to bgm at once.
	/// </summary>
	public void SetBGMVolume(float volume = -1)
	{
		if ( GameOption.GetOptionValue( eOptionType.BackgroundSoundOnOff ) == 0 ) // off
		{
			bgmVolume = 0;
		}
		else if ( volume == -1 )
		{
			bgmVolume = GameOption.GetOptionSliderValue( eOptionType.BackgroundSoundVolume );
		}
		else
		{
			bgmVolume = volume;
		}

		bgm.volume = bgmVolume;
	}

	/// <summary>
	/// Same rules as SetBGMVolume, but the value is only stored. Sources already playing keep their
	/// volume, and the new value takes effect when ProcessPlaySound next starts a source, scaled by
	/// that effect's factor.
	/// </summary>
	public void SetEffectVolume(float volume = -1)
	{
		if ( GameOption.GetOptionValue( eOptionType.EffectSoundOnOff ) == 0 ) // off
		{
			effectVolume = 0;
		}
		else if ( volume == -1 )
		{
			effectVolume = GameOption.GetOptionSliderValue( eOptionType.EffectSoundVolume );
		}
		else
		{
			effectVolume = volume;
		}
	}

	/// <summary>
	/// Starts music without looping and cancels every Invoke pending on this component. With no
	/// file name, the next of four tracks in the rotation plays from the start; otherwise the named
	/// file under Sound/Music/ plays from startTime.
	/// </summary>
	public void PlayBGM( string bgmFile = "", float startTime = 0, bool loop = true, float volumnFactor = 0.3f )
	{
		if( bgmFile == string.Empty )
		{
			// Example: from index 3 the fourth track is chosen, and the index becomes 4 and wraps
			// to 0, so the next empty call plays the first track again.
			switch( currentPlayBGMIndex )
			{
			case 0:
				bgmPath = "gwendolyn";
				break;
			case 1:
				bgmPath = "ruins";
				break;	
			case 2:
				bgmPath = "the_longest_night";
				break;	
			case 3:
				bgmPath = "new_thingy_edit";
				break;	
			}
			
			currentPlayBGMIndex++;
			if( currentPlayBGMIndex >= 4 )
				currentPlayBGMIndex = 0;
			
			// bgmPath keeps the bare track name here, not the full path; IsPlayingBGM still
			// matches it by substring.
			SetBGM( "Sound/Music/" + bgmPath );
			SetBGMVolume();
			bgm.loop = false;
			CancelInvoke();
			bgm.Play();
		}
		else
		{
			bgmPath = "Sound/Music/" + bgmFile;
	
			SetBGM( bgmPath );
			SetBGMVolume();
			bgm.loop = false;
			// Set after SetBGM so the offset applies to the newly loaded clip. If loading failed,
			// bgm keeps its previous clip, and that clip is what plays.
			bgm.time = startTime;
			CancelInvoke();
			bgm.Play();
		}
	}

	/// <summary>
	/// Returns the total length in seconds of the loaded clip, not the current playback position;
	/// bgm must have a clip.
	/// </summary>
	public float GetCurrentBGMPlayTime()
	{
		return bgm.clip.length;
	}

	/// <summary>
	/// True only while bgm is playing and the last requested path contains bgmName, so a part of a
	/// track name also matches.
	/// </summary>
	public bool IsPlayingBGM( string bgmName )
	{
		if( bgm.isPlaying )
		{
			if( bgmPath.Contains( bgmName ) )
			{
			return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Returns false only while bgm plays a path containing "defeat"; in every other case,
	/// including when nothing is playing, it returns true.
	/// </summary>
	public bool IsPlayingBGM()
	{
		if( bgm.isPlaying )
		{
			if(bgmPath.Contains( "defeat" ))
			{
				return false;
			}
			return true;
		}
		return true;
	}

	/// <summary>
	/// Stops the music source if it is set, then rewinds the first AudioSource component on this
	/// GameObject. That component need not be bgm, because AddEffectSound adds its pools here too.
	/// </summary>
	public void StopBGM()
	{
		if(bgm != null)
		{
			bgm.Stop();
		}
		if(GetComponent<AudioSource>() != null)
			GetComponent<AudioSource>().time = 0;
	}

	/// <summary>
	/// Remembers the path and loads the clip from Resources; when nothing loads, bgm keeps its
	/// current clip.
	/// </summary>
	public void SetBGM(string respath)
	{
		playingBGM = respath;

		AudioClip audiosource =  Resources.Load(respath, typeof(AudioClip)) as AudioClip;

		if (audiosource == null)
		{
			return;
		}
		bgm.clip = audiosource;
	}

	/// <summary>
	/// Registers an effect under name with a pool of maxsound sources playing respath plus name, so
	/// Sound/Unit/ and bow give Sound/Unit/bow. A name that is already registered returns early, so
	/// the first registration wins. maxsound must be at least 1, because ProcessPlaySound reads
	/// sourceList at index 0 first.
	/// </summary>
	public void AddEffectSound(string name, string respath, int maxsound, float volumeFactor = 0.5f, bool _compulsion = true, bool _loop = false)
	{
		AudioSourceInfo sourceInfo;
		if (audioSourceDict.TryGetValue (name, out sourceInfo) == true) 
		{
			return;
		}
		sourceInfo = new AudioSourceInfo();

		respath = respath + name;

		AudioClip clip = Resources.Load(respath, typeof(AudioClip)) as AudioClip;
		if ( clip == null )
		{
			return;
		}

		sourceInfo.volumeFactor = volumeFactor;

		List<AudioSource> source = new List<AudioSource>();
		for (int i = 0; i < maxsound; i++) 
		{
			// Each pool source sits on this GameObject and is started at volume 0, so nothing is
			// heard until ProcessPlaySound raises its volume.
			AudioSource audio = gameObject.AddComponent<AudioSource>();
			audio.clip = clip;
			audio.volume = 0;
			audio.loop = _loop;
			audio.Play();
			audio.time = 0;
			source.Add(audio);
		}
		sourceInfo.sourceList = source;
		// All four dictionaries receive the name together; ProcessPlaySound needs three of them to
		// hold it before it plays anything.
		audioSourceDict.Add(name, sourceInfo);
		audioSourceIndexDict.Add(name, 0);
		playSoundDict.Add(name, false);
		compulsionPlayDict.Add(name, _compulsion);
	}

	/// <summary>
	/// Queues a stop for the next Update; a second request for the same name within that frame is
	/// ignored.
	/// </summary>
	public void StopSound(string name)
	{
		bool value;
		if (stopSoundDict .TryGetValue(name, out value) == true) 
		{
			return;
		}
		stopSoundDict.Add(name, false);
	}

	/// <summary>
	/// Plays the effect on the pool source at the stored index and advances the index round-robin.
	/// Example with two sources: index 0 plays and becomes 1; index 1 plays and becomes 2, which
	/// equals the count and wraps to 0. Without compulsion, a source that is still sounding blocks
	/// the play, and the index stays where it is.
	/// </summary>
	void ProcessPlaySound(string name)
	{
		AudioSourceInfo sourceInfo;
		int sourceIndex = 0;
		bool compulsion = false;
		if (audioSourceDict.TryGetValue(name, out sourceInfo) == true && audioSourceIndexDict.TryGetValue(name, out sourceIndex) == true && compulsionPlayDict.TryGetValue(name, out compulsion) == true) 
		{
			bool canPlay = false;
			if( compulsion )
			{
				canPlay = true;
			}
			else if( compulsion == false && sourceInfo.sourceList[sourceIndex].isPlaying == false )
			{
				canPlay = true;
			}
			
			if( canPlay )
			{
				// The volume is set fresh on every play; an effect volume of 0.8 and a factor of
				// 0.5 give 0.4.
				sourceInfo.sourceList[sourceIndex].volume = effectVolume * sourceInfo.volumeFactor;
				sourceInfo.sourceList[sourceIndex].Play();
				sourceInfo.sourceList[sourceIndex].time = 0;
				sourceIndex++;
				
				if (sourceInfo.sourceList.Count <= sourceIndex) {
					sourceIndex = 0;
				}
			}
		}
		audioSourceIndexDict[name] = sourceIndex; 
	}
	
	/// <summary>
	/// Stops every source in the effect's pool. The rotation index is left unchanged, so the next
	/// play continues where the rotation stood.
	/// </summary>
	void ProcessStopSound(string name)
	{
		AudioSourceInfo sourceInfo;
		int sourceIndex = 0;
		bool compulsion = false;
		if (audioSourceDict.TryGetValue(name, out sourceInfo) == true && audioSourceIndexDict.TryGetValue(name, out sourceIndex) == true && compulsionPlayDict.TryGetValue(name, out compulsion) == true) 
		{
			for (int i = 0; i < sourceInfo.sourceList.Count; i++) 
			{
				sourceInfo.sourceList [i].Stop ();
			}
		}
		audioSourceIndexDict[name] = sourceIndex; 
	}

	/// <summary>
	/// Chooses an attack effect in two stages. The unit's job decides first and returns, and only
	/// jobs that are not listed there fall through to a choice by unit ID. Unit IDs absent from the
	/// second switch play nothing. Calls go through SoundManager.Instance, and PlaySound ignores
	/// any name that is not registered.
	/// </summary>
	public void PlayAttackSound(Unit unit, int skillNum = 0)
	{
		switch (Util.GetUnitJob (unit.unitID)) 
		{
		case eUnitJob.Assassin:
			SoundManager.Instance.PlaySound ("throw-1");
			return;
		case eUnitJob.Range:
			SoundManager.Instance.PlaySound ("bow");
			return;
		case eUnitJob.Mage:
			// Unity's integer Random.Range excludes its maximum, so this picks 0 to 5: one of six
			// missile variants, each equally likely.
			switch (Random.Range (0, 6)) {
			case 0:
				{
					SoundManager.Instance.PlaySound ("magic-missile-1");
					break;
				}
			case 1:
				{
					SoundManager.Instance.PlaySound ("magic-missile-1-miss");
					break;
				}
			case 2:
				{
					SoundManager.Instance.PlaySound ("magic-missile-2");
					break;
				}
			case 3:
				{
					SoundManager.Instance.PlaySound ("magic-missile-2-miss");
					break;
				}
			case 4:
				{
					SoundManager.Instance.PlaySound ("magic-missile-3");
					break;
				}
			case 5:
				{
					SoundManager.Instance.PlaySound ("magic-missile-3-miss");
					break;
				}
			}
			return;
		case eUnitJob.DarkMage:
			SoundManager.Instance.PlaySound ("magic-missile-2-miss");
			return;
		case eUnitJob.Healer:
			SoundManager.Instance.PlaySound ("magic-holy-miss-4");
			return;
		case eUnitJob.Buffer:
			SoundManager.Instance.PlaySound ("poison");
			return;
		default:
			break;
		}

		switch (unit.unitID)
		{
		case eUnitID.Celestial:
			SoundManager.Instance.PlaySound ("staff");
			break;
		case eUnitID.Cotinga:
			SoundManager.Instance.PlaySound ("spear");
			break;
		case eUnitID.Efraim:
			SoundManager.Instance.PlaySound ("sword");
			break;
		case eUnitID.Elvishbladedancer:
			SoundManager.Instance.PlaySound ("sword");
			break;
		case eUnitID.Rogueknightdefend:
			SoundManager.Instance.PlaySound ("club");
			break;
		case eUnitID.Blackknight:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Hknight:
			SoundManager.Instance.PlaySound ("spear");
			break;
		case eUnitID.Goldenwarrior:
			SoundManager.Instance.PlaySound ("sword");
			break;
		case eUnitID.Heavycamelrider:
			SoundManager.Instance.PlaySound ("sword");
			break;
		case eUnitID.Horseman:
			SoundManager.Instance.PlaySound ("spear");
			break;
		case eUnitID.GrandKnight:
			SoundManager.Instance.PlaySound ("spear");
			break;
		case eUnitID.SeaserpentBoss:
			SoundManager.Instance.PlaySound ("hiss");
			break;
		case eUnitID.Glider:
			SoundManager.Instance.PlaySound ("flame-big");
			break;
		case eUnitID.Clasher:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Knight:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Armageddon:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Blademaster:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Burner:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Enforcer:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Fighter:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Fire:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Flameheart:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Flare:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Hurricane:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Inferno:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Sky:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Warrior:
			SoundManager.Instance.PlaySound ("spear");
			break;
		case eUnitID.Peasant:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Sergeant:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Berserker:
			SoundManager.Instance.PlaySound ("axe");
			break;
		case eUnitID.Dragonguard:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Dwarvesfighter:
			SoundManager.Instance.PlaySound ("axe");
			break;
		case eUnitID.Guard:
			SoundManager.Instance.PlaySound ("spear");
			break;
		case eUnitID.Pathfinder:
			SoundManager.Instance.PlaySound ("axe");
			break;
		case eUnitID.Runesmith:
			SoundManager.Instance.PlaySound ("axe");
			break;
		case eUnitID.Scout:
			SoundManager.Instance.PlaySound ("axe");
			break;
		case eUnitID.Sentinel:
			SoundManager.Instance.PlaySound ("axe");
			break;
		case eUnitID.Stalwart:
			SoundManager.Instance.PlaySound ("axe");
			break;
		case eUnitID.Ulfserker:
			SoundManager.Instance.PlaySound ("axe");
			break;
		case eUnitID.Steelclad:
			SoundManager.Instance.PlaySound ("axe");
			break;
		case eUnitID.Thunderer:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Thunderguard:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Avenger:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Captain:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Champion:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Elflord:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Hero:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Fencer:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Duelist:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.General:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Shocktrooper:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Swordsman:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Assassin:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Bandit:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Footpad:
			SoundManager.Instance.PlaySound ("club");
			break;
		case eUnitID.Fugitive:
			SoundManager.Instance.PlaySound ("mace");
			break;
		case eUnitID.Highwayman:
			SoundManager.Instance.PlaySound ("axe");
			break;
		case eUnitID.Siegetrooper:
			SoundManager.Instance.PlaySound ("mace");
			break;
		case eUnitID.Royalwarrior:
			SoundManager.Instance.PlaySound ("mace");
			break;
		case eUnitID.Outlaw:
			SoundManager.Instance.PlaySound ("mace");
			break;
		case eUnitID.Rogue:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Thief:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Thug:
			SoundManager.Instance.PlaySound ("club");
			break;
		case eUnitID.Mfighter:
			SoundManager.Instance.PlaySound ("claws");
			break;
		case eUnitID.Mwarrior:
			SoundManager.Instance.PlaySound ("claws");
			break;
		case eUnitID.Ghast:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Ghost:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Ghoul:
			SoundManager.Instance.PlaySound ("zombie-attack");
			break;
		case eUnitID.Nightgaunt:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Soulless:
			SoundManager.Instance.PlaySound ("zombie-attack");
			break;
		case eUnitID.Soullessdrake:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Soullessdwarf:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Soullessgoblin:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Soullessmounted:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Soullesssaurian:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Soullessswimmer:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Soullesstroll:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Soullesswose:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Spectre:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Wraith:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Zombie:
			SoundManager.Instance.PlaySound ("zombie-attack");
			break;
		case eUnitID.Zombiewose:
			SoundManager.Instance.PlaySound ("zombie-attack");
			break;
		case eUnitID.Woseancient:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Wose:
			SoundManager.Instance.PlaySound ("fist");
			break;
		case eUnitID.Nfighter:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Myrmidon:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Nwarrior:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		case eUnitID.Master:
			SoundManager.Instance.PlaySound ("sword-1");
			break;
		}
	}
}
