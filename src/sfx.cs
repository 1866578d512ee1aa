/*
 * Same popup logic as setMusic, stored under the SFX key. Index 0 sends functionON and any other
 * index sends functionOFF, both only when targetName is set.
 */
using UnityEngine;

public class sfx : MonoBehaviour
{
	public string targetName,functionON,functionOFF;
	private GameObject target;
    private UIPopupList popupList;
    private void Awake()
    {
		if(targetName != string.Empty)
		{
			// Resolved once in Awake; an empty targetName leaves it null, and ChangeCombobox then
			// skips the message.
			target = GameObject.Find(targetName);
		}
        this.popupList = base.GetComponent<UIPopupList>();
		this.popupList.value = this.popupList.items[PlayerPrefs.GetInt("SFX", 0)];
	}
	
	public void ChangeCombobox()
	{
        for (int i = 0; i != this.popupList.items.Count; i++)
		{
            if (this.popupList.items[i] == this.popupList.value)
			{
				PlayerPrefs.SetInt("SFX", i);
				if(targetName != string.Empty)
				{
					if(i == 0)
					{
						target.SendMessage(functionON);
					}else {
						target.SendMessage(functionOFF);
					}
				}
				return;
			}
		}
	}
}
