/*
 * Shows the remaining ESCAPE count against 30, defaulting to 30. At zero or below it disables the
 * button's collider and greys out its sprite.
 */
using UnityEngine;

public class skipbutton : MonoBehaviour
{
	public UILabel skipcount;
	private void Start()
	{
		int num = PlayerPrefs.GetInt("ESCAPE", 30);
		if(num <= 0)
		{
            this.GetComponent<BoxCollider>().enabled = false;
            this.GetComponent<UISprite>().alpha = 0.5f;
            this.GetComponent<UISprite>().color = Color.gray;
			// Shows 0 even when the stored count has gone negative.
			this.skipcount.text = "(30/0)";
		}else {
			this.skipcount.text = "(30/" + num.ToString() + ")";
		}
	}
}
