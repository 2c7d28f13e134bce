/*
 * Base activity for the learn menu. On Awake it finds the scene object named LearnMenuGUI, lets
 * FillColors choose the palette, and then SetColors paints the menu's background, header and
 * header label. Subclasses override FillColors to supply their own colors; by default every color
 * is white.
 */
using UnityEngine;

public class BaseLearnMenuActivity : Activity {
	[HideInInspector]public LearnMenuGUI LearnMenuGUI_Control;
	
	protected Color colorBackground, colorHeaderBar, colorHeaderText, colorStuff; 
	
	void Awake () {
		LearnMenuGUI_Control = GameObject.Find ("LearnMenuGUI").GetComponent<LearnMenuGUI>();
		FillColors();
		SetColors();
	}

	public override bool init()
	{
		return base.init ();
	}
	
	public override bool finish()
	{
		return base.finish();
	}
	
	protected virtual void FillColors()
	{
		colorBackground= Color.white;
		colorHeaderBar= Color.white;
		colorHeaderText= Color.white;
		colorStuff= Color.white;
	}
	
	protected virtual void SetColors()
	{
		// HeaderBox and HeaderLeft both take the header-bar color.
		LearnMenuGUI_Control.transform.FindChildByName("Background").GetComponent<UISprite>().color= colorBackground;
		LearnMenuGUI_Control.transform.FindChildByName("HeaderBox").GetComponent<UISprite>().color= colorHeaderBar;
		LearnMenuGUI_Control.transform.FindChildByName("HeaderLeft").GetComponent<UISprite>().color= colorHeaderBar;
		LearnMenuGUI_Control.transform.FindChildByName("HeaderLabel").GetComponent<UILabel>().color= colorHeaderText;
	}
}
