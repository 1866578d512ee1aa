/*
 * Keeps the object this component is on alive across scene loads, by flagging it in Awake.
 */
using UnityEngine;

public class dntDestroyed : MonoBehaviour {

	void Awake() {
		DontDestroyOnLoad(transform.gameObject);
	}
}
