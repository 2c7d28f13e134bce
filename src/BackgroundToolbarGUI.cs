using UnityEngine;

public class BackgroundToolbarGUI : MonoBehaviour 
{

	GameObject NGUIRoot;

	// Use this for initialization
	void Awake () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		NGUIRoot = GameObject.Find("UI Root (2D)");
		if(NGUIRoot)
		{
			this.GetComponent<UISprite>().width= (int) (NGUIRoot.GetComponent<UIRoot>().activeHeight * ((float)Screen.width / (float)Screen.height));
		}	
		this.GetComponent<UISprite>().width++;
	}
}
