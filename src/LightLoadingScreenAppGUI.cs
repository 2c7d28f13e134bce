using UnityEngine;

//************************
//
//This script creates a loading screen that can be used at startup
//It consists in a full screen black panel, 
//One text in the middle of the screen
//And one texture of a loading spiner somewhere in the panel 
//
//************************


public class LightLoadingScreenAppGUI : Gui
{

	public UILabel loading_text;
	public UITexture loading_texture;

	private static LightLoadingScreenAppGUI _instance;

	public static LightLoadingScreenAppGUI instance
	{
		get{return _instance;}
	}

	protected override void Awake()
	{
		_instance = this;
		GetComponent<UIPanel>().SetAnchor( NGUITools.GetRoot(gameObject), 0, 0, 0, 0 );
		hide();
	}


	
	public override void show()
	{
		loading_text.text = Language.Get("loading_simple_text","Launcher");
		base.show();
	}
}
