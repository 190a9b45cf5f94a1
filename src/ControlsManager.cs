/*
 * Maps player numbers to key lists set in the inspector and reports, through a static instance set
 * in Awake, whether any key of a player is held or was just pressed.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Managers/Controls Manager")]
public class ControlsManager : MonoBehaviour {

	static ControlsManager sInstance = null;

	public static ControlsManager Instance { get { return sInstance; } }

	public List<Control> controls;
	public enum EControl {
		None,
		Player,
	}

	[System.Serializable]
	public struct Control {
		public int player;
		public KeyCode[] keys;
	}

	void Awake () {
		if (sInstance == null) sInstance = this;
		else Destroy(this);
	}

	/// <summary>
	/// Checks every entry with the matching player, so several entries for one player combine; no
	/// match returns false.
	/// </summary>
	public static bool GetControl (int _player) {

		foreach (Control control in Instance.controls) {
			if (control.player != _player) continue;
			foreach (KeyCode key in control.keys) {
				if (Input.GetKey(key)) return true;
			}
		}
		return false;
	}

	public static bool GetControlDown (int _player) {

		foreach (Control control in Instance.controls) {
			if (control.player != _player) continue;
			foreach (KeyCode key in control.keys) {
				if (Input.GetKeyDown(key)) return true;
			}
		}
		return false;
	}
}
