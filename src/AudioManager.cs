/*
 * Plays sounds by name: _SetData gives each name its own child object and AudioSource, loads its
 * clip from Resources "Sound/<name>" and records whether it is BGM or SE. Starting a BGM first
 * stops the current one, so one BGM plays at a time while SEs overlap. Calls with a name that was
 * never registered do nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum enumSoundType {
	BGM,
	SE,
}

/// <summary>Lives across scenes: the sounds registered by name, one BGM at a time.</summary>
public class AudioManager : MonoBehaviour {
	public static AudioManager instance;
	Dictionary<string, AudioSource> dicSound = new Dictionary<string, AudioSource>();
	Dictionary<string, enumSoundType> dicType = new Dictionary<string, enumSoundType>();
	string strNowBGM = string.Empty;

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// Registering a name again reuses its AudioSource and only resets clip, volume, loop and type.
	/// </summary>
	public void _SetData(string strName, enumSoundType eType, bool bPlayOnAwake, float fVolume, bool bLoop = false) {
		if (!dicSound.ContainsKey(strName)) {
			GameObject go = new GameObject(strName);
			go.transform.SetParent(transform);
			dicSound[strName] = go.AddComponent<AudioSource>();
		}
		AudioSource source = dicSound[strName];
		source.clip = Resources.Load<AudioClip>("Sound/" + strName);
		source.volume = fVolume;
		source.loop = bLoop;
		dicType[strName] = eType;
		if (bPlayOnAwake) {
			_Play(strName);
		}
	}

	public void _Play(string strName) {
		if (!dicSound.ContainsKey(strName)) {
			return;
		}
		if (dicType[strName] == enumSoundType.BGM) {
			_Stop(false);
			strNowBGM = strName;
		}
		dicSound[strName].Play();
	}

	/// <summary>BGMを止める（bAllならSEも）</summary>
	public void _Stop(bool bAll) {
		// With no BGM playing, strNowBGM is empty and nothing is stopped.
		if (dicSound.ContainsKey(strNowBGM)) {
			dicSound[strNowBGM].Stop();
		}
		strNowBGM = string.Empty;
		if (bAll) {
			_ALLSoundStop();
		}
	}

	public void _StopEffect(string strName, float fTime) {
		if (dicSound.ContainsKey(strName)) {
			StartCoroutine(scFadeOut(dicSound[strName], fTime));
		}
	}

	IEnumerator scFadeOut(AudioSource source, float fTime) {
		float fVolume = source.volume;
		// Volume falls linearly toward zero in 0.1 s steps over fTime; after Stop the original
		// volume is put back, so a later Play starts at full level.
		for (float f = 0f; f < fTime; f += 0.1f) {
			source.volume = fVolume * (1f - f / fTime);
			yield return new WaitForSeconds(0.1f);
		}
		source.Stop();
		source.volume = fVolume;
	}

	public void _ALLSoundStop() {
		foreach (AudioSource source in dicSound.Values) {
			source.Stop();
		}
		strNowBGM = string.Empty;
	}

	public void chageVolume(string strName, float fVolume) {
		if (dicSound.ContainsKey(strName)) {
			dicSound[strName].volume = fVolume;
		}
	}

	public bool isPlaySound(string strName) {
		return dicSound.ContainsKey(strName) && dicSound[strName].isPlaying;
	}
}
