/*
 * Plays voice, music and sound-effect clips loaded from Resources, each on its own AudioSource
 * added to one persistent controller object, and tracks every clip in listPlaySound. Play loads
 * the clip, records it and either starts it after its delay or, for a stacked clip with others
 * still ahead of it, leaves it queued. When a one-shot ends, or a fade-out tween completes,
 * OnPlayComplete destroys its source, drops the entry and calls PlayNext, which starts the next
 * queued stacked clip of the same type. timePlayBegin stays -1 until a clip actually starts, and
 * the queue, fade and "is playing" queries all rely on that marker. Voice and effects can also be
 * switched off globally through static flags, immediately or on a timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SmoothMoves;

/// <summary>
/// One tracked clip: where it came from, the AudioSource playing it, its category and subtype, and
/// its queue and fade state.
/// </summary>
public class PlaySoundClass
{
	/// <summary>
	/// The Resources path it was loaded from; it also names its iTween volume tweens and is what
	/// IsVoicePlayNow(string) compares against.
	/// </summary>
	public string audioPath;

	public AudioSource audioSource;

	/// <summary>
	/// Stacked clips wait until every other unfaded clip of the same type has finished; non-stacked
	/// clips start at once.
	/// </summary>
	public bool isAddToStack;

	/// <summary>
	/// Time.fixedTime when Play created the entry; GetSoundPlayEnd adds delay to it to estimate the
	/// start of a clip that is still queued.
	/// </summary>
	public float timeAdded = -1;

	/// <summary>
	/// Stays -1 while the clip is queued or waiting out its delay, and is set to Time.fixedTime
	/// when playback starts.
	/// </summary>
	public float timePlayBegin = -1;

	public AUDIO_TYPE selfAudioType;
	public enum AUDIO_TYPE
	{
		none,
		voice,
		music,
		sound,
	}

	/// <summary>
	/// Seconds of unscaled real time to wait before the clip starts.
	/// </summary>
	public float delay;

	/// <summary>
	/// The volume chosen at Play time; fade-ins tween back to this value, while SetVolume changes
	/// only the source's live volume.
	/// </summary>
	public float volume;

	public bool isLoop;

	/// <summary>
	/// Of the three subtypes, only the one matching selfAudioType is used for filtering; Play fills
	/// the other two with NONE.
	/// </summary>
	public VOICE_TYPE selfVoiceType;

	public SOUND_TYPE selfSoundType;

	public MUSIC_TYPE selfMusicType;

	/// <summary>
	/// Set by FadeAudioByType, whether fading in or out; such entries no longer count toward
	/// GetTimeToPlay's waiting time.
	/// </summary>
	public bool startFadeOut = false;
}

public class AudioController : MonoBehaviour {

	public delegate void AudioCallback(AudioSource source);

	List<PlaySoundClass> listPlaySound = new List<PlaySoundClass>();

	static AudioController instance;

	/// <summary>
	/// Creates a GameObject holding the controller on first use if none exists yet; Awake runs
	/// during AddComponent and marks it to survive scene loads.
	/// </summary>
	public static AudioController Instance

	{

		get

		{
			if (instance == null)

			{

				GameObject gameObject = new GameObject();

				gameObject.name = "AudioController";


				instance = gameObject.AddComponent<AudioController>();
			}

			return instance;
		}
	}

	/// <summary>
	/// Every clip records its start time. Looping clips start with Play and get no end callback, so
	/// they stay in the list until a fade removes them. One-shots call back after the clip's length.
	/// </summary>
	public void PlaySoundWithCallback(PlaySoundClass sounToPlay, AudioCallback callback)
	{

		if (sounToPlay.audioSource == null)
		{
			return;
		}
		// Uses the same Time.fixedTime clock against which GetTimeToPlay and GetSoundPlayEnd
		// measure remaining time.
		sounToPlay.timePlayBegin = Time.fixedTime;
		if (sounToPlay.isLoop)
		{
			sounToPlay.audioSource.Play();
			return;
		}
		sounToPlay.audioSource.PlayOneShot(sounToPlay.audioSource.clip);

		// The callback is timed by the clip's length in real time rather than by polling
		// isPlaying.
		StartCoroutine(DelayedCallback(sounToPlay.audioSource, sounToPlay.audioSource.clip.length, callback));
	}

	/// <summary>
	/// Waits using realtimeSinceStartup, so a zero time scale does not hold it back; the do-while
	/// always yields at least one frame, even when delay is 0.
	/// </summary>
	IEnumerator PlaySoundWithDelay(float delay, PlaySoundClass soundToPlay, AudioCallback callback)
	{
		float endtime = Time.realtimeSinceStartup + delay;

		do
			yield return 0; 
		while (Time.realtimeSinceStartup < endtime);

		// Fades out voices that have already started, using the default fade time; queued voices,
		// including this one, are skipped because CURRENT ignores entries whose timePlayBegin is
		// -1.
		if (soundToPlay.selfAudioType == PlaySoundClass.AUDIO_TYPE.voice && soundToPlay.audioSource != null) {
			FadeAudioByType (PlaySoundClass.AUDIO_TYPE.voice, VOICE_TYPE.ALL, SOUND_TYPE.NONE, MUSIC_TYPE.NONE, FADE_TYPE.fadeOut, -1, 0, FADE_STATUS.CURRENT);
		}

		PlaySoundWithCallback(soundToPlay, callback);
	}

	/// <summary>
	/// Same real-time wait as PlaySoundWithDelay, then hands the source back so the caller can find
	/// its entry.
	/// </summary>
	IEnumerator DelayedCallback(AudioSource source, float time, AudioCallback callback)
	{
		float endtime = Time.realtimeSinceStartup + time;

		do
			yield return 0; 
		while (Time.realtimeSinceStartup < endtime);

		if (callback != null)
		{
			callback(source);
		}
	}

	/// <summary>
	/// Reached both when a one-shot ends and when a fade-out tween completes. It finds the entry by
	/// its AudioSource, destroys that component, then advances that type's queue. If no entry
	/// matches, the type stays none, and because Play never creates an entry of type none, PlayNext
	/// then starts nothing.
	/// </summary>
	void OnPlayComplete(AudioSource audioSource)
	{
		PlaySoundClass.AUDIO_TYPE curAudioType = PlaySoundClass.AUDIO_TYPE.none;
		foreach (PlaySoundClass soundToPlay in listPlaySound)
		{
			if (soundToPlay.audioSource == null)
			{
				listPlaySound.Remove(soundToPlay);
				continue;
			}
			
			if (soundToPlay.audioSource == audioSource)
			{
				curAudioType = soundToPlay.selfAudioType;
				
				Destroy(soundToPlay.audioSource);
				listPlaySound.Remove(soundToPlay);
				break;
			}
		}

		PlayNext(curAudioType);
	}

	public void SetVolume(VOICE_TYPE voiceType, float volume)
	{
		SetVolume(PlaySoundClass.AUDIO_TYPE.voice, voiceType, SOUND_TYPE.NONE, MUSIC_TYPE.NONE, volume);
	}
	public void SetVolume(SOUND_TYPE soundType, float volume)
	{
		SetVolume(PlaySoundClass.AUDIO_TYPE.sound, VOICE_TYPE.NONE, soundType, MUSIC_TYPE.NONE, volume);
	}
	public void SetVolume(MUSIC_TYPE musicType, float volume)
	{
		SetVolume(PlaySoundClass.AUDIO_TYPE.music, VOICE_TYPE.NONE, SOUND_TYPE.NONE, musicType, volume);
	}
	/// <summary>
	/// An entry is changed only if its category equals audioType and its subtype matches or the
	/// requested subtype is ALL. For example, SetVolume(SOUND_TYPE.ALL, 0.3f) sets every sound
	/// entry's source to 0.3. The stored volume field is untouched.
	/// </summary>
	public void SetVolume(PlaySoundClass.AUDIO_TYPE audioType, VOICE_TYPE voiceType, SOUND_TYPE soundType, MUSIC_TYPE musicType, float volume)
	{
		foreach (PlaySoundClass soundToPlay in listPlaySound)
		{
			if (soundToPlay.selfAudioType != audioType)
				continue;

			// check conditions
			if (soundToPlay.selfAudioType == PlaySoundClass.AUDIO_TYPE.voice && soundToPlay.selfVoiceType != voiceType && voiceType != VOICE_TYPE.ALL)
				continue;
			if (soundToPlay.selfAudioType == PlaySoundClass.AUDIO_TYPE.sound && soundToPlay.selfSoundType != soundType && soundType != SOUND_TYPE.ALL)
				continue;
			if (soundToPlay.selfAudioType == PlaySoundClass.AUDIO_TYPE.music && soundToPlay.selfMusicType != musicType && musicType != MUSIC_TYPE.ALL)
				continue;

			if (soundToPlay.audioSource == null)
				continue;

			soundToPlay.audioSource.volume = volume;
		}
	}

	public enum FADE_TYPE
	{
		fadeIn,
		fadeOut
	}
	/// <summary>
	/// Affects only looping entries of the given category. A fade-out leaves the entry and its
	/// source in place at volume 0, and a fade-in restores the stored volume.
	/// </summary>
	public void FadeLoopAudio(PlaySoundClass.AUDIO_TYPE audioType, FADE_TYPE fadeType, float time)
	{
		foreach (PlaySoundClass soundToPlay in listPlaySound)
		{
			if (!soundToPlay.isLoop)
				continue;
			
			if (soundToPlay.selfAudioType != audioType)
				continue;

			try
			{
				// Tweens are named by audio path, so this cancels any fade already running on that
				// path before a new one starts.
				iTween.StopByName(gameObject, soundToPlay.audioPath);
			}
			catch (Exception err)
			{
				Debug.Log ("iTween StopByName Error!!! -- "+err.Message);
			}

			if (fadeType == FADE_TYPE.fadeOut)
				iTween.AudioTo(gameObject, iTween.Hash( 
					"name", soundToPlay.audioPath,
					"ignoretimescale", true,
					"audiosource", soundToPlay.audioSource,
					"time", time,
					"volume", 0,
					"easetype", iTween.EaseType.linear));
			else
				iTween.AudioTo(gameObject, iTween.Hash( 
					"name", soundToPlay.audioPath,
					"ignoretimescale", true,
					"audiosource", soundToPlay.audioSource,
					"time", time,
					"volume", soundToPlay.volume,
					"easetype", iTween.EaseType.linear));
		}
	}
	public void FadeAudioByType(VOICE_TYPE voiceType, FADE_TYPE fadeType = AudioController.FADE_TYPE.fadeOut, float time = -1, float delay = 0)
	{
		FadeAudioByType(PlaySoundClass.AUDIO_TYPE.voice, voiceType, SOUND_TYPE.NONE, MUSIC_TYPE.NONE, fadeType, time, delay, FADE_STATUS.ALL);
	}
	public void FadeAudioByType(SOUND_TYPE soundType, FADE_TYPE fadeType = AudioController.FADE_TYPE.fadeOut, float time = -1, float delay = 0)
	{
		FadeAudioByType(PlaySoundClass.AUDIO_TYPE.sound, VOICE_TYPE.NONE, soundType, MUSIC_TYPE.NONE, fadeType, time, delay, FADE_STATUS.ALL);
	}
	public void FadeAudioByType(MUSIC_TYPE musicType, FADE_TYPE fadeType = AudioController.FADE_TYPE.fadeOut, float time = -1, float delay = 0)
	{
		FadeAudioByType(PlaySoundClass.AUDIO_TYPE.music, VOICE_TYPE.NONE, SOUND_TYPE.NONE, musicType, fadeType, time, delay, FADE_STATUS.ALL);
	}
	public enum FADE_STATUS
	{
		ALL,
		CURRENT
	}
	/// <summary>
	/// Two passes over the matching entries. The first removes stacked clips that have not started
	/// and destroys their sources. It walks backwards so that RemoveAt does not shift entries that
	/// have not yet been visited. The second tweens the survivors. A fade-out ends in
	/// OnPlayComplete, which destroys the source and starts the next queued clip. With CURRENT,
	/// only clips that have started are touched.
	/// </summary>
	public void FadeAudioByType(PlaySoundClass.AUDIO_TYPE audioType, VOICE_TYPE voiceType, SOUND_TYPE soundType, MUSIC_TYPE musicType, FADE_TYPE fadeType = AudioController.FADE_TYPE.fadeOut, float time = -1, float delay = 0, FADE_STATUS fadeStatus = FADE_STATUS.ALL)
	{
		// A time of -1 means the camera fade duration.
		if (time == -1) 
			time = CameraFadeController.timeCameraFade;

		for (int indx = listPlaySound.Count - 1; indx >= 0; indx--) {
			PlaySoundClass soundToPlay = listPlaySound [indx];

			if (soundToPlay.selfAudioType != audioType)
				continue;

			// check conditions
			if (soundToPlay.selfAudioType == PlaySoundClass.AUDIO_TYPE.voice && soundToPlay.selfVoiceType != voiceType && voiceType != VOICE_TYPE.ALL)
				continue;
			if (soundToPlay.selfAudioType == PlaySoundClass.AUDIO_TYPE.sound && soundToPlay.selfSoundType != soundType && soundType != SOUND_TYPE.ALL)
				continue;
			if (soundToPlay.selfAudioType == PlaySoundClass.AUDIO_TYPE.music && soundToPlay.selfMusicType != musicType && musicType != MUSIC_TYPE.ALL)
				continue;

			if (soundToPlay.audioSource == null)
				continue;

			if (fadeStatus == FADE_STATUS.CURRENT && soundToPlay.timePlayBegin == -1)
				continue;

			if (soundToPlay.isAddToStack && soundToPlay.timePlayBegin == -1)
			{
				soundToPlay.audioSource.Stop ();
				Destroy(soundToPlay.audioSource);

				listPlaySound.RemoveAt (indx);
			}
		}

		foreach (PlaySoundClass soundToPlay in listPlaySound)
		{
			if (soundToPlay.selfAudioType != audioType)
				continue;

			// check conditions
			if (soundToPlay.selfAudioType == PlaySoundClass.AUDIO_TYPE.voice && soundToPlay.selfVoiceType != voiceType && voiceType != VOICE_TYPE.ALL)
				continue;
			if (soundToPlay.selfAudioType == PlaySoundClass.AUDIO_TYPE.sound && soundToPlay.selfSoundType != soundType && soundType != SOUND_TYPE.ALL)
				continue;
			if (soundToPlay.selfAudioType == PlaySoundClass.AUDIO_TYPE.music && soundToPlay.selfMusicType != musicType && musicType != MUSIC_TYPE.ALL)
				continue;

			if (soundToPlay.audioSource == null)
				continue;

			if (fadeStatus == FADE_STATUS.CURRENT && soundToPlay.timePlayBegin == -1)
				continue;

			// Marking the entry before tweening removes it at once from the queue timing in
			// GetTimeToPlay.
			soundToPlay.startFadeOut = true;

			try
			{
				iTween.StopByName(gameObject, soundToPlay.audioPath);
			}
			catch (Exception err)
			{
				Debug.Log ("iTween StopByName Error!!! -- "+err.Message);
			}

			if (fadeType == FADE_TYPE.fadeOut)
				iTween.AudioTo(gameObject, iTween.Hash( 
					"delay", delay,
					"name", soundToPlay.audioPath,
					"ignoretimescale", (delay != 0 ? false : true),
					"audiosource", soundToPlay.audioSource,
					"time", time,
					"volume", 0.0f,
					"easetype", iTween.EaseType.linear,
					"oncomplete", "OnPlayComplete",
					"oncompleteparams", soundToPlay.audioSource));
			else
				iTween.AudioTo(gameObject, iTween.Hash( 
					"delay", delay,
					"name", soundToPlay.audioPath,
					"ignoretimescale", (delay != 0 ? false : true),
					"audiosource", soundToPlay.audioSource,
					"time", time,
					"volume", soundToPlay.volume,
					"easetype", iTween.EaseType.linear));
		}
	}

	/// <summary>
	/// Cancels a pending delayed call so that an immediate call is not followed by a second one. It
	/// then drops unstarted stacked clips of every type and fades each remaining source to 0 over
	/// the camera fade time, ending in OnPlayComplete. Unlike FadeAudioByType, it neither sets
	/// startFadeOut nor names its tweens.
	/// </summary>
	public void FadeOutAll()
	{
		CancelInvoke ("FadeOutAll");

		for (int indx = listPlaySound.Count - 1; indx >= 0; indx--) {
			PlaySoundClass soundToPlay = listPlaySound [indx];
			if (soundToPlay.audioSource == null)
				continue;

			if (soundToPlay.isAddToStack && soundToPlay.timePlayBegin == -1)
			{
				Destroy(soundToPlay.audioSource);

				listPlaySound.RemoveAt (indx);
			}
		}

		foreach (PlaySoundClass soundToPlay in listPlaySound)
		{
			if (soundToPlay.audioSource == null)
				continue;

			iTween.AudioTo(gameObject, iTween.Hash( 
				"ignoretimescale", true,
				"audiosource", soundToPlay.audioSource,
				"time", CameraFadeController.timeCameraFade,
				"volume", 0.0f,
				"easetype", iTween.EaseType.linear,
				"oncomplete", "OnPlayComplete",
				"oncompleteparams", soundToPlay.audioSource));
		}
	}
	public void FadeOutAll(float delay)
	{
		// Schedules FadeOutAll by name; calling FadeOutAll directly before then cancels it.
		Invoke ("FadeOutAll", delay);
	}

	/// <summary>
	/// Music always loops; volume 1 means the music type's default volume.
	/// </summary>
	public void PlayMusic(MUSIC_TYPE type)
	{
		string path = "Sounds/Music/" + MusicDefine.GetMusicStrByType (type);

		Play (path, 1, 0, false, PlaySoundClass.AUDIO_TYPE.music, SOUND_TYPE.NONE, VOICE_TYPE.NONE, type, true);
	}
	public void PlayMusic(MUSIC_TYPE type, float volume)
	{
		string path = "Sounds/Music/" + MusicDefine.GetMusicStrByType (type);

		Play (path, volume, 0, false, PlaySoundClass.AUDIO_TYPE.music, SOUND_TYPE.NONE, VOICE_TYPE.NONE, type, true);
	}

	/// <summary>
	/// The short overloads below fill in volume 1 (the type's default), delay 0, not stacked and
	/// not looping unless given. They return Play's estimate of seconds until the clip ends, or 0
	/// if nothing was played.
	/// </summary>
	public float PlaySoundEffect(SOUND_TYPE type)
	{
		return PlaySoundEffect (type, 1, 0, false, false);
	}
	public float PlaySoundEffect(bool isLoop, SOUND_TYPE type)
	{
		return PlaySoundEffect (type, 1, 0, false, isLoop);
	}

	public float PlayVoice(VOICE_TYPE type)
	{
		return PlayVoice (type, 1, 0, false);
	}
	public float PlayVoice(string voiceStr)
	{
		return PlayVoice (voiceStr, 1, 0, false);
	}

	public float PlaySoundEffect(SOUND_TYPE type, bool isAddToStack)
	{
		return PlaySoundEffect (type, 1, 0, isAddToStack, false);
	}
	public float PlayVoice(VOICE_TYPE type, bool isAddToStack)
	{
		return PlayVoice (type, 1, 0, isAddToStack);
	}
	public float PlayVoice(string voiceStr, bool isAddToStack)
	{
		return PlayVoice (voiceStr, 1, 0, isAddToStack);
	}

	// with delay
	public float PlaySoundEffect(SOUND_TYPE type, bool isAddToStack, float delay)
	{
		return PlaySoundEffect (type, 1, delay, isAddToStack, false);
	}
	public float PlayVoice(VOICE_TYPE type, bool isAddToStack, float delay)
	{
		return PlayVoice (type, 1, delay, isAddToStack);
	}
	public float PlayVoice(string voiceStr, bool isAddToStack, float delay)
	{
		return PlayVoice (voiceStr, 1, delay, isAddToStack);
	}

	public float PlaySoundEffect(SOUND_TYPE type, float delay)
	{
		return PlaySoundEffect (type, 1, delay, false, false);
	}
	public float PlaySoundEffect(SOUND_TYPE type, float delay, float volume)
	{
		return PlaySoundEffect (type, volume, delay, false, false);
	}

	public float PlaySoundEffect(SOUND_TYPE type, float delay, bool isLoop)
	{
		return PlaySoundEffect (type, 1, delay, false, isLoop);
	}
	public float PlayVoice(VOICE_TYPE type, float delay)
	{
		return PlayVoice (type, 1, delay, false);
	}
	public float PlayVoice(string voiceStr, float delay)
	{
		return PlayVoice (voiceStr, 1, delay, false);
	}

	public float PlaySoundEffect(float volume, SOUND_TYPE type)
	{
		// play sound with volume
		return PlaySoundEffect (type, volume, 0, false, false);
	}
	public float PlayVoice(float volume, VOICE_TYPE type)
	{
		// play sound with volume
		return PlayVoice (type, volume, 0, false);
	}

	public float PlaySoundEffect(SOUND_TYPE type, float volume, float delay, bool isAddToStack, bool isLoop)
	{
		string path = string.Format ("Sounds/Effects/{0}", SoundDefines.GetSoundStrByType (type));

		return Play(path, volume, delay, isAddToStack, PlaySoundClass.AUDIO_TYPE.sound, type, VOICE_TYPE.NONE, MUSIC_TYPE.NONE, isLoop);
	}

	/// <summary>
	/// Typed voices load from Sounds/Voice/&lt;language&gt;/&lt;name&gt;; string voices go through
	/// GetVoicePath instead.
	/// </summary>
	public float PlayVoice(VOICE_TYPE type, float volume, float delay, bool isAddToStack)
	{
		string path = string.Format ("Sounds/Voice/{0}/{1}", ConfigMain.CurrentLanguage, VoiceDefines.GetVoiceStrByType (type));

		return PlayVoice (path, type, volume, delay, isAddToStack);
	}

	public string GetVoicePath(string voiceStr)
	{
		// The name carries the language as a suffix: language L and voiceStr V give
		// Sounds/Voice/L/V-L.
		string path = string.Format ("Sounds/Voice/{0}/{1}-{2}", ConfigMain.CurrentLanguage, voiceStr, ConfigMain.CurrentLanguage);

		return path;
	}
	public float PlayVoice(string voiceStr, float volume, float delay, bool isAddToStack)
	{
		string path = GetVoicePath (voiceStr);

		// String voices are stored with subtype ALL. A specific-type voice query or fade therefore
		// skips them, and only ALL reaches them.
		return PlayVoice (path, VOICE_TYPE.ALL, volume, delay, isAddToStack);
	}

	public float PlayVoice(string resourceStr, VOICE_TYPE type, float volume, float delay, bool isAddToStack)
	{
		return Play (resourceStr, volume, delay, isAddToStack, PlaySoundClass.AUDIO_TYPE.voice, SOUND_TYPE.NONE, type, MUSIC_TYPE.NONE, false);
	}

	public bool IsVoicePlayNow()
	{
		return IsVoicePlayNow (VOICE_TYPE.ALL);
	}
	/// <summary>
	/// path must be the full resource path, such as GetVoicePath's result. Only voices that have
	/// started count.
	/// </summary>
	public bool IsVoicePlayNow(string path)
	{
		foreach (PlaySoundClass playSound in listPlaySound) {
			if (playSound.selfAudioType != PlaySoundClass.AUDIO_TYPE.voice)
				continue;

			if (playSound.timePlayBegin == -1)
				continue;

			if (playSound.audioPath == path)
				return true;
		}
		return false;
	}
	public bool IsVoicePlayNow(VOICE_TYPE type)
	{
		foreach (PlaySoundClass playSound in listPlaySound) {
			if (playSound.selfAudioType != PlaySoundClass.AUDIO_TYPE.voice)
				continue;

			if (playSound.timePlayBegin == -1)
				continue;

			// A voice stored as ALL matches only a query for ALL, whereas the sound and music
			// checks accept a stored ALL for any query.
			if (playSound.selfVoiceType == type || type == VOICE_TYPE.ALL)
				return true;
		}
		return false;
	}

	public bool IsSoundPlayNow()
	{
		return IsSoundPlayNow (SOUND_TYPE.ALL);
	}
	public bool IsSoundPlayNow(SOUND_TYPE type)
	{
		foreach (PlaySoundClass playSound in listPlaySound) {
			if (playSound.selfAudioType != PlaySoundClass.AUDIO_TYPE.sound)
				continue;

			// ALL, asked or stored, matches any sound. Unlike the voice check, clips that have not
			// started count as playing.
			if (playSound.selfSoundType == type || playSound.selfSoundType == SOUND_TYPE.ALL || type == SOUND_TYPE.ALL)
				return true;
		}
		return false;
	}

	public bool IsMusicPlayNow()
	{
		return IsMusicPlayNow (MUSIC_TYPE.ALL);
	}
	public bool IsMusicPlayNow(MUSIC_TYPE type)
	{
		// Any listed music counts, whether or not it has started.
		foreach (PlaySoundClass playSound in listPlaySound) {
			if (playSound.selfAudioType != PlaySoundClass.AUDIO_TYPE.music)
				continue;

			if (playSound.selfMusicType == type || playSound.selfMusicType == MUSIC_TYPE.ALL || type == MUSIC_TYPE.ALL)
				return true;
		}
		return false;
	}

	public float GetVoiceLength(VOICE_TYPE type)
	{
		return GetVoiceLength (VoiceDefines.GetVoiceStrByType (type));
	}

	/// <summary>
	/// Loads the clip only to read its length; it returns 0 when voice playback is off or the clip
	/// is not found.
	/// </summary>
	public float GetVoiceLength(string voiceStr)
	{
		if (!ConfigMain.IsPlayVoice)
			return 0;

		string path = string.Format ("Sounds/Voice/{0}/{1}", ConfigMain.CurrentLanguage, voiceStr);

		AudioClip clip = Resources.Load(path) as AudioClip;

		if (clip == null)
			return 0;

		return clip.length;
	}

	public float GetSoundLength(SOUND_TYPE type)
	{
		// Returns 0 when voice playback is off or the clip is missing.
		if (!ConfigMain.IsPlayVoice)
			return 0;

		string path = string.Format ("Sounds/Effects/{0}/{1}", ConfigMain.CurrentLanguage, SoundDefines.GetSoundStrByType (type));

		AudioClip clip = Resources.Load(path) as AudioClip;

		if (clip == null)
			return 0;

		return clip.length;
	}

	/// <summary>
	/// For each matching entry, remaining time = (start, or timeAdded + delay if not started) +
	/// clip length - now, clamped at 0. The last matching entry in the list decides the result.
	/// Example: started at 10, length 3, now 11.5 gives 1.5.
	/// </summary>
	public float GetSoundPlayEnd(SOUND_TYPE type)
	{
		float ret = 0;
		foreach (PlaySoundClass playSound in listPlaySound) {
			if (playSound.selfAudioType != PlaySoundClass.AUDIO_TYPE.sound)
				continue;
			
			if (playSound.selfSoundType != type)
				continue;

			ret = (playSound.timePlayBegin == -1 ? playSound.timeAdded+playSound.delay : playSound.timePlayBegin) + playSound.audioSource.clip.length - Time.fixedTime;
			ret = (ret < 0 ? 0 : ret);
		}
		return ret;
	}
	public float GetVoicesPlayEnd()
	{
		// A stacked voice that is not in the list: the time until every voice, queued or playing,
		// has ended.
		return GetTimeToPlay (new PlaySoundClass { selfAudioType = PlaySoundClass.AUDIO_TYPE.voice, isAddToStack = true });
	}

	/// <summary>
	/// Static gates checked by Play in addition to ConfigMain's settings; they are shared by every
	/// controller instance.
	/// </summary>
	static bool isCanPlaySfx = true;
	static bool isCanPlayVoice = true;
	void DenyVoice()
	{
		isCanPlayVoice = false;
	}
	void AllowVoice()
	{
		isCanPlayVoice = true;
	}
	void DenySfx()
	{
		isCanPlaySfx = false;
	}
	void AllowSfx()
	{
		isCanPlaySfx = true;
	}

	/// <summary>
	/// A delay of 0 applies the change now and cancels a pending call of the same kind only. For
	/// example, SetVoiceAllow(false, 2) followed by SetVoiceAllow(true) still leaves voice denied
	/// after 2 seconds.
	/// </summary>
	public void SetVoiceAllow(bool allow, float delay = 0)
	{
		if (allow) {
			if (delay == 0) {
				CancelInvoke ("AllowVoice");
				AllowVoice ();
			} else {
				Invoke ("AllowVoice", delay);
			}
		} else {
			if (delay == 0) {
				CancelInvoke ("DenyVoice");
				DenyVoice ();
			} else {
				Invoke ("DenyVoice", delay);
			}
		}
	}
	/// <summary>
	/// Same immediate-or-scheduled scheme as SetVoiceAllow, for sound effects.
	/// </summary>
	public void SetSxfAllow(bool allow, float delay = 0)
	{
		if (allow) {
			if (delay == 0) {
				CancelInvoke ("AllowSfx");
				AllowSfx ();
			} else {
				Invoke ("AllowSfx", delay);
			}
		} else {
			if (delay == 0) {
				CancelInvoke ("DenySfx");
				DenySfx ();
			} else {
				Invoke ("DenySfx", delay);
			}
		}
	}
	/// <summary>
	/// Starts only the first stacked clip of the type that has not started yet, and only once
	/// nothing ahead of it is left to play. Otherwise it returns and waits for the next completion.
	/// </summary>
	void PlayNext(PlaySoundClass.AUDIO_TYPE audioType)
	{
		// update
		foreach (PlaySoundClass soundClass in listPlaySound) {
			if (soundClass.selfAudioType == audioType) {
				if (!soundClass.isAddToStack || soundClass.timePlayBegin != -1)
					continue;
				
				if (GetTimeToPlay (soundClass) != 0)
					return;

				// The coroutine still waits the clip's own delay before starting it.
				StartCoroutine (PlaySoundWithDelay(soundClass.delay, soundClass, OnPlayComplete));
				break;
			}
		}
	}
	/// <summary>
	/// Seconds before the clip can start: the longest remaining non-stacked clip of its type, plus
	/// the remaining time of every stacked clip of its type listed before it. Example: a
	/// non-stacked clip with 2s left and stacked clips of 3s and 1s ahead gives 2+3+1 = 6. Fading
	/// clips are skipped.
	/// </summary>
	float GetTimeToPlay(PlaySoundClass sound)
	{
		float ret = 0;

		// A non-stacked clip never waits. A null sound counts clips of every type.
		if (sound != null && !sound.isAddToStack)
			return ret;
		
		float curEndTimePlay = 0;

		// play all
		foreach (PlaySoundClass playSound in listPlaySound) {
			if (playSound.startFadeOut)
				continue;
			
			if (sound != null && playSound.selfAudioType != sound.selfAudioType)
				continue;
			
			if (playSound.isAddToStack)
				continue;

			float timePlayBegin = playSound.timePlayBegin;
			float cur_timePlay = 0;
			// A clip that has not started is counted as if it started now, so its full length plus
			// delay is added.
			if (timePlayBegin == -1)
				timePlayBegin = Time.fixedTime;

			// The delay is added even for a clip that has started: one started 1s ago with a 3s
			// clip and a 0.5s delay counts 2.5.
			cur_timePlay = timePlayBegin + playSound.audioSource.clip.length + playSound.delay - Time.fixedTime;

			if (curEndTimePlay < cur_timePlay)
				curEndTimePlay = cur_timePlay;
		}

		ret += curEndTimePlay;

		foreach (PlaySoundClass playSound in listPlaySound) {
			if (playSound.startFadeOut)
				continue;

			if (!playSound.isAddToStack)
				continue;

			// Entries are appended in call order, so stopping here counts only the stacked clips
			// queued before this one.
			if (playSound == sound)
				break;

			if (sound != null && playSound.selfAudioType != sound.selfAudioType)
				continue;

			float timePlayBegin = playSound.timePlayBegin;
			float cur_timePlay = 0;
			if (timePlayBegin == -1)
				timePlayBegin = Time.fixedTime;

			cur_timePlay = timePlayBegin + playSound.audioSource.clip.length + playSound.delay - Time.fixedTime;

			ret += cur_timePlay;
			
		}
		return ret;
	}
	float Play(string resourceStr, float volume, float delay, bool isAddToStack, PlaySoundClass.AUDIO_TYPE audioType, SOUND_TYPE soundType, VOICE_TYPE voiceType, MUSIC_TYPE musicType, bool isLoop)
	{
		// Nested ifs: voice returns 0 when voice is off in ConfigMain or denied by SetVoiceAllow;
		// other types fall through to their own checks.
		if (!ConfigMain.IsPlayVoice || !isCanPlayVoice)
		if (audioType == PlaySoundClass.AUDIO_TYPE.voice)
			return 0;

		if (!ConfigMain.IsPlayMusic)
		if (audioType == PlaySoundClass.AUDIO_TYPE.music)
			return 0;

		if (!ConfigMain.IsPlaySfx || !isCanPlaySfx)
		if (audioType == PlaySoundClass.AUDIO_TYPE.sound)
			return 0;

		AudioClip sound = null;
		if (sound == null) {
			sound = Resources.Load(resourceStr) as AudioClip;
		}
		// An unloadable path logs the path as an error and returns 0, and no entry or source is
		// created.
		if (sound == null) {
			Debug.LogError (resourceStr);
			return 0;
		}

		if (audioType == PlaySoundClass.AUDIO_TYPE.sound) {
			// A volume of exactly 1 is replaced by the subtype's default volume, so
			// PlaySoundEffect(type) plays at SoundDefines.GetVolume(type), while 0.5 stays 0.5.
			volume = (volume != 1 ? volume : SoundDefines.GetVolume(soundType));
		} else if (audioType == PlaySoundClass.AUDIO_TYPE.music) {
			volume = (volume != 1 ? volume : MusicDefine.GetVolume(musicType));
		} else if (audioType == PlaySoundClass.AUDIO_TYPE.voice) {
			volume = (volume != 1 ? volume : VoiceDefines.GetVolume());
		}

		PlaySoundClass soundToPlay = new PlaySoundClass ();
		soundToPlay.audioPath = resourceStr;
		// Each clip gets its own AudioSource on this object, and OnPlayComplete or a fade destroys
		// it.
		soundToPlay.audioSource = gameObject.AddComponent<AudioSource>();
		soundToPlay.audioSource.volume = volume;
		soundToPlay.audioSource.clip = sound;
		soundToPlay.delay = delay;
		soundToPlay.volume = volume;
		soundToPlay.isLoop = isLoop;
		soundToPlay.isAddToStack = isAddToStack;
		soundToPlay.selfAudioType = audioType;
		soundToPlay.timeAdded = Time.fixedTime;
		soundToPlay.selfSoundType = soundType;
		soundToPlay.selfVoiceType = voiceType;
		soundToPlay.selfMusicType = musicType;
		soundToPlay.audioSource.playOnAwake = false;
		soundToPlay.audioSource.loop = soundToPlay.isLoop;

		if (audioType == PlaySoundClass.AUDIO_TYPE.music)
							soundToPlay.audioSource.playOnAwake = true;

		// Appending last places this clip behind every entry already queued.
		listPlaySound.Add (soundToPlay);

		// A nonzero wait leaves the clip queued for PlayNext. The return value is then wait +
		// length + delay: for example, a 6s wait, a 2s clip and a 0.5s delay give 8.5.
		float timeToPlay = GetTimeToPlay (soundToPlay);
		if (timeToPlay != 0) {
			return timeToPlay + soundToPlay.audioSource.clip.length + soundToPlay.delay;
		}

		StartCoroutine(PlaySoundWithDelay(delay, soundToPlay, OnPlayComplete));
		// When the clip starts now, the return value is its length, without the delay.
		return sound.length;
	}

	void Awake()
	{
		Microphone.End(null); // fix for bug Mic with AudioSource

		// A placed controller in a reloaded scene gives way to the one already kept.
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}

		// Keeps the first controller alive across scene loads, so its sources and queued clips
		// persist.
		DontDestroyOnLoad(gameObject);

		instance = GetComponent<AudioController>();
	}
}
