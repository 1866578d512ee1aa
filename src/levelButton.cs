/*
 * Level-select button that takes its number from its object name and shows it as two digits. It
 * greys out while the stored unlock flag is 0, and on click it stores the level and loads it.
 */
using UnityEngine;

public class levelButton : MonoBehaviour 
{
	public int levelNo;
	public UILabel levelLB;
	public UISprite backColor;
	bool enb;
	
	GameObject LOADER;
	Color32 orange;
	
	void Awake()
	{
		// The object name must parse as an integer; "7" gives the label "07".
		levelNo=System.Convert.ToInt16(gameObject.name);
		levelLB.text = levelNo.ToString("00");
		
		// Uses the child named "Sprite" as the background and keeps its colour as the unlocked
		// colour; if several children match, the last one wins.
		for(int i=0;i!=transform.childCount;i++)
		{
			if(transform.GetChild(i).name=="Sprite")
			{
				backColor = transform.GetChild(i).GetComponent<UISprite>();
				orange = backColor.color;
			}
		}
	}
	
	void Start()
	{
		LOADER=GameObject.Find("LOADER");
	}
	
	void OnEnable()
	{
		// The unlock key is "<ATM>_<level>": ATM 2 and level 7 read "2_7". It is rechecked on
		// every enable.
		if(PlayerPrefs.GetInt(PlayerPrefs.GetInt("ATM",0).ToString()+"_"+levelNo.ToString(),0) == 0)
		{
			enb=false;
			backColor.color= new Color32(84,84,84,255);
		}else{
			backColor.color = orange;
			enb=true;
		}
	}
	
	void OnClick()
	{
		if(enb)
		{
			PlayerPrefs.SetInt("ALV" , levelNo);
            // ATM 2 and level 7 give "T2_L07".
            string LevelName = "T"+ PlayerPrefs.GetInt("ATM", 0).ToString() + "_L"+ levelNo.ToString("00");
			LOADER.GetComponent<loadingCode>().openLevel(LevelName);
		}
	}
}
