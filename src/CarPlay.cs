/*
 * Forwards the car's collisions with probe-tagged objects and entry into finish-tagged triggers to
 * the levelControl on LevelManager, and exposes its sfxEn flag.
 */
using UnityEngine;

public class CarPlay : MonoBehaviour {

	public levelControl LVC;

	public GameObject mainCam;

	void invokeStart(){
		LVC = GameObject.Find("LevelManager").GetComponent<levelControl>();
	}

	void Start () {

		mainCam = GameObject.Find("Main Camera");

		// LVC is assigned only when this delayed lookup runs, 0.3 seconds after Start.
		Invoke("invokeStart",0.3f);

	}

	void Update () {

	}

	void OnCollisionEnter(Collision collision) {

		if(collision.gameObject.tag == "probe")
		{
			LVC._OnCrash(collision.gameObject);
		}

	}

	void OnTriggerEnter(Collider other) {

		if(other.gameObject.tag == "finish")
		{
			LVC._OnFinish();
			GetComponent<car>().onfinish();

		}

	}

	public bool getSFX(){
		return LVC.sfxEn;
	}


}
