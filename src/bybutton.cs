/*
 * On click, sends the message named by function to target.
 */
using UnityEngine;

public class bybutton : MonoBehaviour {
	
	public GameObject target;
	public string function;
	
	void OnClick () {
		target.SendMessage(function);
	}
}
