/*
 * Learn menu panel anchored to the UI root with a 65-unit offset. show reports the screen to
 * analytics and plays every child TweenScale forward. hide rewinds the tweens before hiding, so
 * the next show animates from the start.
 */
using UnityEngine;

public class LearnMenuGUI : Gui {

	protected override void Awake()
	{
		base.Awake();
		
		GetComponent<UIPanel>().SetAnchor( NGUITools.GetRoot(gameObject), 65, 0, 0, 0 );

		hide();
	}
	
	public override void show()
	{
		base.show();

		Analytics.GetInstance().SendScreen("Learn Menu");
		
		foreach(TweenScale ts in GetComponentsInChildren<TweenScale>() ) ts.PlayForward();
	}
	
	public override void hide()
	{
		foreach(TweenScale ts in GetComponentsInChildren<TweenScale>() ) ts.ResetToBeginning();

		base.hide();
	}
	
	public void configureButton(GameObject whichButton, GameObject parent, string method)
	{
		ButtonSendMessage bSm = whichButton.GetComponent<ButtonSendMessage>();
		bSm.target = parent;
		bSm.message = method;
	}
}
