/*
 * Controls a singleton popup over the PopupGUI found by name. Awake adds the activity to the
 * ActivityManager's exception list. init shows and unfreezes, and finish hides and freezes. The
 * three Show methods choose the layout by setting the alpha of the one-button and two-button
 * panels, set the text and wire the buttons. Any button without both a receiver and a method falls
 * back to ClosePopup. ClosePopup rewinds the popup's tweens and hides it.
 */
using UnityEngine;

public class PopupActivity : Activity
{

	/// <summary>
	/// Backing field for instance, resolved by getInstanceFromParent under the name
	/// "PopupActivity".
	/// </summary>
	protected static Activity _instance;

	private PopupGUI popupGUI;

	public delegate void OnOk ();
	public OnOk OnOkTrigger;
	
	public delegate void OnYes ();
	public OnYes OnYesTrigger;

	public delegate void OnNo ();
	public OnNo OnNoTrigger;

	public static PopupActivity instance {
		get {
			return (PopupActivity) PopupActivity.getInstanceFromParent("PopupActivity", ref PopupActivity._instance);
		}
	}


	private void Awake ()
	{
		popupGUI = GameObject.Find ("PopupGUI").GetComponent<PopupGUI> ();

		ActivityManager.getInstance().addActivityToExceptionList(this);
	}
	
	public override bool init ()
	{
		if (!base.init())
			return false;

		popupGUI.show ();

		unfreeze ();

		setState = State.OPENED;

		return true;
	}
	
	public override bool finish ()
	{
		if (!base.finish())
			return false;

		popupGUI.hide ();

		freeze ();

		setState = State.CLOSED;

		return true;
	}

	public void ClosePopup(){

		SoundManagerActivity.instance.PlaySound (SoundManagerActivity.button);

		// Each TweenScale and TweenAlpha under the popup is set back to its start value and
		// re-enabled, so it plays again from the beginning.
		foreach(TweenScale ts in popupGUI.GetComponentsInChildren<TweenScale>()){
			ts.value = ts.from;
			ts.ResetToBeginning ();
			ts.enabled = true;
		}
		
		foreach(TweenAlpha ts in popupGUI.GetComponentsInChildren<TweenAlpha>()){
			ts.value = ts.from;
			ts.ResetToBeginning ();
			ts.enabled = true;
		}

		// Both button panels go fully transparent before hiding, so no layout shows when the popup
		// next appears.
		popupGUI.oneButtonPopup.alpha = 0;
		popupGUI.twoButtonPopup.alpha = 0;

		popupGUI.hide ();
	}

    public void ShowPopupNoButton(string text, bool blockBackground = false)
	{
		popupGUI.show ();
		popupGUI.oneButtonPopup.alpha = 0.0f;
		popupGUI.twoButtonPopup.alpha = 0.0f;

		popupGUI.SetText (text);
		popupGUI.SetBackgroundCollider(blockBackground);
        // A tap on the background closes the popup only when the background is not blocked.
        if (!blockBackground)
		popupGUI.ConfigureBackgroundButton(gameObject, "ClosePopup");
	}	

    public void ShowPopupOneButton(string text, GameObject buttonMethodReceiver = null, string buttonMethod = null, bool blockBackground = false)
	{
		popupGUI.show ();
		popupGUI.oneButtonPopup.alpha = 1.0f;
		popupGUI.twoButtonPopup.alpha = 0.0f;
		// Both a receiver and a method are needed; if either is null, OK just closes the popup.
		if (buttonMethod != null && buttonMethodReceiver != null)
			popupGUI.ConfigureOkButton(buttonMethodReceiver, buttonMethod);
		else
			popupGUI.ConfigureOkButton(gameObject, "ClosePopup");
		popupGUI.SetText (text);
		popupGUI.SetBackgroundCollider(blockBackground);
        if (!blockBackground)
            popupGUI.ConfigureBackgroundButton(gameObject, "ClosePopup");
	}


	
	public void ShowPopupTwoButtons(string text, GameObject yesButtonMethodReceiver, string yesButtonMethod, bool blockBackground = false, GameObject noButtonMethodReceiver = null, string noButtonMethod = null, GameObject backgroundButtonMethodReceiver = null, string backgroundButtonMethod = null )
	{
		popupGUI.show ();
		popupGUI.oneButtonPopup.alpha = 0.0f;
		popupGUI.twoButtonPopup.alpha = 1.0f;
		// The yes button has no fallback, so its receiver and method are used as given.
		popupGUI.ConfigureYesButton(yesButtonMethodReceiver, yesButtonMethod);
		if(noButtonMethod != null && noButtonMethodReceiver != null)
			popupGUI.ConfigureNoButton(noButtonMethodReceiver, noButtonMethod);
		else
			popupGUI.ConfigureNoButton(gameObject, "ClosePopup");
		popupGUI.SetText (text);
		popupGUI.SetBackgroundCollider(blockBackground);
		// The background handler follows the same fallback rule, and it is configured even when
		// blockBackground is true.
		if(backgroundButtonMethod != null && backgroundButtonMethodReceiver != null)
			popupGUI.ConfigureBackgroundButton(backgroundButtonMethodReceiver, backgroundButtonMethod);
		else
			popupGUI.ConfigureBackgroundButton(gameObject, "ClosePopup");
	}

}
