/*
 * Combines this object's child meshes for static batching each time it is enabled.
 */
using UnityEngine;

public class batchingUtl : MonoBehaviour {

	void OnEnable () {
		StaticBatchingUtility.Combine(gameObject);
	}
	

}
