using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the music and the sound effects, taking clips by name from the clips list. There is one
/// looping music track; each effect plays on its own child object with a SoundCell that holds its
/// id, and is removed once it has ended or was stopped.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;
	public List<AudioClip> clips = new List<AudioClip>();
	public bool musicMute;
	public bool sfxMute;

	AudioSource music;
	List<SoundCell> cells = new List<SoundCell>();

	void Awake () {
		instance = this;
		music = gameObject.AddComponent<AudioSource>();
		music.loop = true;
	}

	AudioClip GetClip (string name) {
		AudioClip clip = clips.Find(c => c.name == name);
		if (clip == null) {
			Debug.Log("SoundManager: no clip " + name);
		}
		return clip;
	}

	/// <summary>
	/// id names the effect for StopSfx. A limit above 0 lets at most that many effects with this id
	/// play at once: the oldest ones stop first.
	/// </summary>
	public static void PlaySfx (string clip, float volume = 1f, string id = "sound", bool loop = false, int limit = 0) {
		AudioClip audioClip = instance.GetClip(clip);
		if (audioClip == null) {
			return;
		}
		if (limit > 0) {
			List<SoundCell> same = instance.cells.FindAll(c => c.ID == id && !c.toRemove);
			for (int i = 0; i <= same.Count - limit; i++) {
				instance.Stop(same[i]);
			}
		}
		GameObject obj = new GameObject(clip);
		obj.transform.SetParent(instance.transform);
		AudioSource source = obj.AddComponent<AudioSource>();
		source.clip = audioClip;
		source.volume = volume;
		source.loop = loop;
		source.mute = instance.sfxMute;
		SoundCell cell = obj.AddComponent<SoundCell>();
		cell.ID = id;
		instance.cells.Add(cell);
		source.Play();
	}

	/// <summary>
	/// Stops every effect whose id or clip name is name.
	/// </summary>
	public static void StopSfx (string name) {
		foreach (SoundCell cell in instance.cells) {
			if (cell.ID == name || cell.GetComponent<AudioSource>().clip.name == name) {
				instance.Stop(cell);
			}
		}
	}

	void Stop (SoundCell cell) {
		cell.GetComponent<AudioSource>().Stop();
		cell.stoped = true;
		cell.toRemove = true;
	}

	/// <summary>
	/// Stops every effect, so that nothing, such as the snoring loop, carries into the next level.
	/// </summary>
	public void ClearSounds () {
		foreach (SoundCell cell in cells) {
			Stop(cell);
		}
	}

	/// <summary>
	/// Pauses or resumes the effects; the music plays on.
	/// </summary>
	public void Pause (bool pause) {
		foreach (SoundCell cell in cells) {
			cell.pause = pause;
			if (pause) {
				cell.GetComponent<AudioSource>().Pause();
			} else {
				cell.GetComponent<AudioSource>().UnPause();
			}
		}
	}

	void Update () {
		foreach (SoundCell cell in cells.ToArray()) {
			if (!cell.pause && !cell.GetComponent<AudioSource>().isPlaying) {
				cell.toRemove = true;
			}
			if (cell.toRemove) {
				cells.Remove(cell);
				Destroy(cell.gameObject);
			}
		}
	}

	/// <summary>
	/// Keeps the track playing when it is the one already playing.
	/// </summary>
	public void PlayMusic (string name, bool loop = true) {
		AudioClip clip = GetClip(name);
		if (clip == null || (music.clip == clip && music.isPlaying)) {
			return;
		}
		music.clip = clip;
		music.loop = loop;
		music.mute = musicMute;
		music.Play();
	}

	public void StopMusic () {
		music.Stop();
	}

	public void MuteMusic () {
		musicMute = true;
		music.mute = true;
	}

	public void UnMuteMusic () {
		musicMute = false;
		music.mute = false;
	}

	public void MuteSFX () {
		sfxMute = true;
		foreach (SoundCell cell in cells) {
			cell.GetComponent<AudioSource>().mute = true;
		}
	}

	public void UnMuteSFX () {
		sfxMute = false;
		foreach (SoundCell cell in cells) {
			cell.GetComponent<AudioSource>().mute = false;
		}
	}
}
