/*
 * Sends the message named by function to target whenever an object tagged collTag collides with
 * this one.
 */
using UnityEngine;

public class myCollTrigger : MonoBehaviour
{
	public GameObject target;
	public string function,collTag;
	
	private void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == collTag)
		{
			target.SendMessage(function);
		}
	}
}
