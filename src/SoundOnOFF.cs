/*
 * At Awake, plays audioSource when the PlayerPrefs integer under KEY is zero or unset, and stops
 * it for any other value.
 */
using UnityEngine;

public class SoundOnOFF : MonoBehaviour {

	public string KEY;

	public AudioSource audioSource;


	void Awake(){
		if(PlayerPrefs.GetInt(KEY,0) == 0){
			if(!audioSource.isPlaying){
				audioSource.Play();
			}
		}else{
			audioSource.Stop();
		}

	}

	public void ON(){
		if(!audioSource.isPlaying){
			audioSource.Play();
		}
	}

	public void OFF(){
		audioSource.Pause();
	}



}
