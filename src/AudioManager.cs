/*
 * Plays one-shot sounds through a pool of child audio sources and looping music through two
 * sources on its own object, exposed through a static instance. Update sets each music source's
 * volume from master, music and delta volume and a crossfade level whenever one of them changes.
 * Crossfades and volume and pitch ramps are coroutine chains stepping every 0.1 seconds; each link
 * is stored in a field so a new request can stop the running chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Managers/Audio Manager")]
public class AudioManager : MonoBehaviour {

	static AudioManager sInstance = null;
    /// <summary>
    /// Each holds the most recent link of its coroutine chain, which StopCoroutine needs in order
    /// to cancel a running fade.
    /// </summary>
    Coroutine mcorMusicPitch;
    Coroutine mcorMusicDeltaVolume;
    Coroutine mcorMusicFadeLevel;

	[Tooltip("Specifies the number of concurrent sounds that can be played (generated at runtime)")]
	[Range(1,32)]
	public int soundSourceCount = 1;
	float mfMasterVolume = 1f;
	/// <summary>
	/// Old values start at -1 so the first Update detects a change.
	/// </summary>
	float mfMasterVolumeOld = -1f;
	float mfSoundVolume = 1f;
	float mfMusicVolume = 1f;
	float mfMusicVolumeOld = -1f;
	float mfMusicDeltaVolume = 1f;
	float mfMusicDeltaVolumeOld = -1f;
	float mfMusicFadeLevel = 0f;
	float mfMusicFadeLevelOld = -1f;

	List<AudioSource> mListSoundSources = new List<AudioSource>();
	/// <summary>
	/// Index 0 is the playing track, index 1 the track being faded in.
	/// </summary>
	AudioSource[] mArrMusicSources = new AudioSource[2];


	public static AudioManager Instance { get { return sInstance; } }

	public float MasterVolume { get { return mfMasterVolume; } }
	public float SoundVolume { get { return mfSoundVolume; } }
	public float MusicVolume { get { return mfMusicVolume; } }

	public AudioSource MusicSource { get { return mArrMusicSources[0]; } }

	void Awake () {
		if (sInstance == null) sInstance = this;
		else Destroy(this);

		mListSoundSources = new List<AudioSource>();
		for (int i = 0; i < soundSourceCount; i ++) {
			GameObject goSource = new GameObject(this.gameObject.name + "_SoundSource_" + i);
			goSource.transform.SetParent(this.transform);
			mListSoundSources.Add(goSource.AddComponent<AudioSource>());
		}

		mArrMusicSources = new AudioSource[2];
		for (int i = 0; i < 2; i ++) {
			AudioSource source = this.gameObject.AddComponent<AudioSource>();
			source.loop = true;
			mArrMusicSources[i] = source;
		}
	}

	void Update () {
		if (mfMasterVolumeOld != mfMasterVolume 
			|| mfMusicVolumeOld != mfMusicVolume 
			|| mfMusicDeltaVolumeOld != mfMusicDeltaVolume 
			|| mfMusicFadeLevelOld != mfMusicFadeLevel) {

			mfMusicVolumeOld = mfMusicVolume;
			mfMusicDeltaVolumeOld = mfMusicDeltaVolume;
			mfMusicFadeLevelOld = mfMusicFadeLevel;

			// At fade level 0 source 0 is full and source 1 silent, at 1 the reverse, and at 0.5
			// both play at 1 − 0.25 = 0.75 of the base volume.
			mArrMusicSources[0].volume = mfMasterVolume * mfMusicVolume * mfMusicDeltaVolume * (1f - Mathf.Pow(mfMusicFadeLevel, 2));
			mArrMusicSources[1].volume = mfMasterVolume * mfMusicVolume * mfMusicDeltaVolume * (1f - Mathf.Pow(mfMusicFadeLevel - 1f, 2));
		}
	}

	/// <summary>
	/// Takes the first idle pooled source; volume is fixed here, so later volume changes leave
	/// playing sounds alone. With all busy, the sound is dropped.
	/// </summary>
	public void PlaySound (AudioClip _clip, float _volume = 1f, float _pitch = 1f) {
		foreach (AudioSource source in mListSoundSources) {
			if (!source.isPlaying) {
				source.clip = _clip;
				source.volume = _volume * mfSoundVolume * mfMasterVolume;
				source.pitch = _pitch;
				source.loop = false;
				source.Play();
				return;
			}
		}
		Debug.LogWarning("Unable to play sound. Could not find available audio source. Consider increasing number of sources.");
	}

	public void PlayMusic (AudioClip _clip, float _volume = 1f, float _pitch = 1f) {
		// Plays on source 0 only; the volume becomes the delta factor, applied by Update on its
		// next frame.
		mfMusicDeltaVolume = _volume;
		mArrMusicSources[0].clip = _clip;
		mArrMusicSources[0].pitch = _pitch;
		mArrMusicSources[0].loop = true;
		mArrMusicSources[0].Play();
	}

    public bool IsMusicPlaying () {
        return mArrMusicSources[0].isPlaying || mArrMusicSources[1].isPlaying;
    }

    public void CrossFadeMusic (AudioClip _clip, float _time) {
        mfMusicFadeLevel = 0f;
        mArrMusicSources[1].clip = _clip;
        mArrMusicSources[1].pitch = mArrMusicSources[0].pitch;
        // Starts the new clip at the old one's sample position wrapped to the new clip's length,
        // e.g. old at sample 300000 with a 250000-sample new clip starts at 50000.
        mArrMusicSources[1].timeSamples = mArrMusicSources[0].timeSamples % _clip.samples;
        mArrMusicSources[1].loop = true;
        mArrMusicSources[1].Play();

        if (mcorMusicFadeLevel != null) StopCoroutine(mcorMusicFadeLevel);
        mcorMusicFadeLevel = StartCoroutine(DoCrossFadeMusic(0f, _time));
    }

    public void CrossFadeMusic (AudioClip _clip, float _time, float _volume) {
        mfMusicFadeLevel = 0f;
        mArrMusicSources[1].clip = _clip;
        mArrMusicSources[1].pitch = mArrMusicSources[0].pitch;
        mArrMusicSources[1].timeSamples = mArrMusicSources[0].timeSamples % _clip.samples;
        mArrMusicSources[1].loop = true;
        mArrMusicSources[1].Play();

        ChangeMusicVolume(_volume, _time);

        if (mcorMusicFadeLevel != null) StopCoroutine(mcorMusicFadeLevel);
        mcorMusicFadeLevel = StartCoroutine(DoCrossFadeMusic(0f, _time));
    }

    IEnumerator DoCrossFadeMusic (float _time, float _duration) {

        if (_time >= _duration) {
            mcorMusicFadeLevel = null;
            mfMusicFadeLevel = 0f;

            mArrMusicSources[0].clip = mArrMusicSources[1].clip;
            // Swapping makes the faded-in source index 0 again, and resetting the level to 0 keeps
            // it at full volume.
            AudioSource swap = mArrMusicSources[0];
            mArrMusicSources[0] = mArrMusicSources[1];
            mArrMusicSources[1] = swap;
        } else {
            // Level rises linearly with elapsed time; each 0.1 s wait then starts the next link,
            // so the fade moves in coarse steps rather than per frame.
            mfMusicFadeLevel = Mathf.Lerp(0f, 1f, _time / _duration);

            float delta = 0.1f;
            yield return new WaitForSeconds(delta);
            mcorMusicFadeLevel = StartCoroutine(DoCrossFadeMusic(_time + delta, _duration));
        }
    }

	/// <summary>
	/// Resets the delta factor to 1, so the given value is the whole music volume.
	/// </summary>
	public void ChangeMusicVolume (float _volume) {
		mfMusicVolume = _volume;
		mfMusicDeltaVolume = 1f;
	}

	public void ChangeMusicVolume (float _volume, float _time) {
		if (mcorMusicDeltaVolume != null) StopCoroutine(mcorMusicDeltaVolume);
		// Ramps from the current effective music volume, folding the delta factor into it; e.g.
		// music 0.8 with delta 0.5 starts the ramp at 0.4.
		mcorMusicDeltaVolume = StartCoroutine(DoChangeMusicVolume(mfMusicVolume * mfMusicDeltaVolume, _volume, 0f, _time));
	}

	IEnumerator DoChangeMusicVolume (float _startVol, float _endVol, float _time, float _duration) {
		
		if (_time >= _duration) {
			mcorMusicDeltaVolume = null;
			ChangeMusicVolume(_endVol);
		} else {
			ChangeMusicVolume(Mathf.Lerp(_startVol, _endVol, _time/_duration));

			float delta = 0.1f;
			yield return new WaitForSeconds(delta);
			mcorMusicDeltaVolume = StartCoroutine(DoChangeMusicVolume(_startVol, _endVol, _time + delta, _duration));
		}
	}

	public void ChangeMusicPitch (float _pitch) {
		foreach (AudioSource source in mArrMusicSources) {
			source.pitch = _pitch;
		}
	}

	public void ChangeMusicPitch (float _pitch, float _time) {
		if (mcorMusicPitch != null) StopCoroutine(mcorMusicPitch);
		mcorMusicPitch = StartCoroutine(DoChangeMusicPitch(mArrMusicSources[0].pitch, _pitch, 0f, _time));
	}

	IEnumerator DoChangeMusicPitch (float _startPitch, float _endPitch, float _time, float _duration) {
		
		if (_time >= _duration) {
			ChangeMusicPitch(_endPitch);
		} else {
			ChangeMusicPitch(Mathf.Lerp(_startPitch, _endPitch, _time/_duration));

			float delta = 0.1f;
			yield return new WaitForSeconds(delta);
			mcorMusicPitch = StartCoroutine(DoChangeMusicPitch(_startPitch, _endPitch, _time + delta, _duration));
		}
	}

	public void StopMusic () {
		foreach (AudioSource source in mArrMusicSources) {
			source.Stop();
		}
	}

	public void ChangeMasterVolume (float _volume) {
		mfMasterVolume = _volume;
	}

	public void ChangeSoundVolume (float _volume) {
		mfSoundVolume = _volume;
	}

}
