/*
 * Colours and animates the exercise menu panel: Awake anchors it to the NGUI root, caches the
 * background, header bar and header label, whitens them and starts hidden.
 */
using UnityEngine;

public class ExerciseMenuGUI : Gui {
	
	private UISprite background;
	private UISprite headerBox;
	private UILabel  headerLabel;
	
	protected override void Awake () {
		base.Awake();
		GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(this.gameObject), 65, 0, 0, 0);
		
		background 	= this.transform.FindChildByName("Background").GetComponent<UISprite>();
		headerBox 	= this.transform.FindChildByName("HeaderBox").GetComponent<UISprite>();
		headerLabel	= this.transform.FindChildByName("HeaderLabel").GetComponent<UILabel>();
		
		SetColors(Color.white, Color.white, Color.white, Color.white);
		
		hide();
	}
	
	/// <summary>
	/// Children are active after base.show, so GetComponentsInChildren finds every TweenScale to
	/// play; the screen is also reported to Analytics.
	/// </summary>
	public override void show(){
		base.show();
		
		Analytics.GetInstance().SendScreen("Exercise Menu");
		
		foreach(TweenScale tween in GetComponentsInChildren<TweenScale>()) {
			tween.PlayForward();
		}
	}
	
	/// <summary>
	/// Tweens are rewound before base.hide deactivates the children, because
	/// GetComponentsInChildren skips inactive objects by default.
	/// </summary>
	public override void hide(){		
		foreach(TweenScale tween in GetComponentsInChildren<TweenScale>()) {
			tween.ResetToBeginning();
		}
		
		base.hide();
	}
	
	public void SetColors(Color32 colorBackground, Color32 colorHeaderBar, Color32 colorHeaderText, Color32 colorStuff){
		background.color 	= colorBackground;
		headerBox.color 	= colorHeaderBar;
		headerLabel.color 	= colorHeaderText;
	}
	
	public void configureButton(GameObject whichButton, GameObject parent, string method) {
		ButtonSendMessage buttonSendMessage = whichButton.GetComponent<ButtonSendMessage>();
		buttonSendMessage.target			= parent;
		buttonSendMessage.message			= method;
	}
}
