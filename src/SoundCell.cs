/*
 * Holds a sound ID, "sound" by default, plus removal, pause and stop flags.
 */
using UnityEngine;

public class SoundCell : MonoBehaviour {

	public string ID = "sound";
	public bool toRemove;
	public bool pause;
	public bool stoped;

}
