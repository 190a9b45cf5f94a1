/*
 * Keeps its game object alive across scene loads, marked in Awake.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

	void Awake () {
		DontDestroyOnLoad(this.gameObject);
	}

}
