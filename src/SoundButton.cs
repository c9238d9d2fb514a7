/*
 * Cycles sound settings from one button and shows one of three icons for the state: music on (2),
 * music muted (1), all muted (0).
 */
using UnityEngine;

public class SoundButton : MonoBehaviour {

	public GameObject iconMusic;
	public GameObject iconSound;
	public GameObject iconMute;

	void Awake () {
	}

	/// <summary>
	/// Each click steps from music on to music muted, then to both muted, then to both unmuted, and
	/// the icon codes follow that order.
	/// </summary>
	public void BT_Click() {
		if (!SoundManager.instance.musicMute) {
			SoundManager.instance.MuteMusic ();
			SetMute (1);
		} else if (!SoundManager.instance.sfxMute) {
			SoundManager.instance.MuteSFX ();
			SetMute (0);
		} else {
			SoundManager.instance.UnMuteSFX ();
			SoundManager.instance.UnMuteMusic ();
			SetMute (2);
		}
		GameManager.instance.SoundClick ();
	}

	public void ManualUpdate() {
		// Syncs the icons to SoundManager state. Music on with effects muted matches no branch and
		// leaves the icons unchanged.
		if (SoundManager.instance.musicMute && SoundManager.instance.sfxMute) {
			SetMute (0);
		}
		if (SoundManager.instance.musicMute && !SoundManager.instance.sfxMute) {
			SetMute (1);
		}
		if (!SoundManager.instance.musicMute && !SoundManager.instance.sfxMute) {
			SetMute (2);
		}
	}

	public void SetMute(int type) {
		if (type == 2) {
			iconMusic.SetActive (true);
			iconSound.SetActive (false);
			iconMute.SetActive (false);
		} else if (type == 1) {
			iconMusic.SetActive (false);
			iconSound.SetActive (true);
			iconMute.SetActive (false);
		} else if (type == 0) {
			iconMusic.SetActive (false);
			iconSound.SetActive (false);
			iconMute.SetActive (true);
		}
	}
}
