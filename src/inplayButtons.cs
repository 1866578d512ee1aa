/*
 * On each click, looks up the object named in targetName and sends it the message named in
 * function.
 */
using UnityEngine;

public class inplayButtons : MonoBehaviour {
	
	public string targetName;
	public string function;
	
	GameObject target;

	void OnClick()
	{
		target=GameObject.Find(targetName);
		target.SendMessage(function);
	}
}
