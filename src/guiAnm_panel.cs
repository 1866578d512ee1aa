/*
 * Fades the panel from transparent to opaque over half a second, replaying its TweenAlpha from the
 * start on each call.
 */
using UnityEngine;

public class guiAnm_panel : MonoBehaviour {

	public void _openPanel(){
		GetComponent<TweenAlpha>().duration=0.5f;
		GetComponent<TweenAlpha>().from=0.0f;
		GetComponent<TweenAlpha>().to=1.0f;
		GetComponent<TweenAlpha>().enabled=true;
		GetComponent<TweenAlpha>().ResetToBeginning();
		GetComponent<TweenAlpha>().Play(true);
	}
}
