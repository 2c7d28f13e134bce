/*
 * Shows a message with either a single OK button or a Yes/No pair, over a full-screen background
 * button. Awake stretches the panel over the UI root, caches every label, button and collider by
 * child name, and then hides the popup. Callers point each button's target and message at an
 * object and a method name, and refresh fills the captions from the "General" language table.
 * SetText replaces the message and re-runs the label's ArabianThingie fix.
 */
using UnityEngine;

public class PopupGUI : Gui 
{
    #region Constants
    private UILabel			textLabel; 
    private UILabel			okButtonLabel;
    private UILabel			noButtonLabel;
    private UILabel			yesButtonLabel;
    private ButtonSendMessage okButton;
    private ButtonSendMessage yesButton;
    private ButtonSendMessage noButton;
    private ButtonSendMessage backgroundButton;
    /// <summary>
    /// Taken from the same BackgroundButton child as backgroundButton; toggling it is how
    /// SetBackgroundCollider controls whether background taps register.
    /// </summary>
    private BoxCollider backgroundCollider;
    
    [HideInInspector]
    public UIWidget oneButtonPopup;
    [HideInInspector]
    public UIWidget twoButtonPopup;
    
    private bool blockBackground = false;
    #endregion
    
    #region Unity callbacks
    /// <summary>
    /// Every lookup below goes by child name, so renaming a child in the prefab leaves that field
    /// without its component.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        
        //set specific
        this.GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(this.gameObject), -1, -1, 1, 1);
        
        textLabel = this.getComponentInChildren<UILabel>("TextLabel");
        okButton = this.getComponentInChildren<ButtonSendMessage>("OkButton");
        okButtonLabel = this.getComponentInChildren<UILabel>("OkButtonLabel");

        yesButton = this.getComponentInChildren<ButtonSendMessage>("YesButton");
        yesButtonLabel = this.getComponentInChildren<UILabel>("YesButtonLabel");
        noButton = this.getComponentInChildren<ButtonSendMessage>("NoButton");
        noButtonLabel = this.getComponentInChildren<UILabel>("NoButtonLabel");
        backgroundButton = this.getComponentInChildren<ButtonSendMessage>("BackgroundButton");
        backgroundCollider = this.getComponentInChildren<BoxCollider>("BackgroundButton");
        
        oneButtonPopup = this.getComponentInChildren<UIWidget>("OneButtonPopup");
        twoButtonPopup = this.getComponentInChildren<UIWidget>("TwoButtonPopup");

        // Hiding only after all references are cached means the popup starts closed with its
        // fields ready for the Configure and Set calls.
        hide();
    }
    #endregion
  
    #region public methods
    public override void refresh()
    {
  	    // The OK caption comes from the "popup_accept" key, not a "popup_ok" key; all three
  	    // captions are upper-cased after lookup.
  	    okButtonLabel.text  = Language.Get("popup_accept", "General").ToUpper();
  	    noButtonLabel.text  = Language.Get("popup_no", "General").ToUpper();
  	    yesButtonLabel.text = Language.Get("popup_yes", "General").ToUpper();
    }
  
    /// <summary>
    /// Each Configure call overwrites the previous target and message, so a reused popup keeps the
    /// last callbacks until it is configured again.
    /// </summary>
    public void ConfigureOkButton(GameObject parent, string okButtonMethod)
    {
      okButton.target  = parent;
      okButton.message = okButtonMethod;
    }

    public void ConfigureYesButton(GameObject parent, string yesButtonMethod)
    {
      yesButton.target  = parent;
      yesButton.message = yesButtonMethod;
    }

    public void ConfigureNoButton(GameObject parent, string noButtonMethod)
    {
      noButton.target  = parent;
      noButton.message = noButtonMethod;
    }

    public void ConfigureBackgroundButton(GameObject parent, string backgroundButtonMethod)
    {
      backgroundButton.target  = parent;
      backgroundButton.message = backgroundButtonMethod;
    }
        
    /// <summary>
    /// Requires an ArabianThingie component on the label object, because GetComponent returns null
    /// when it is missing; the default empty string clears the message.
    /// </summary>
    public void SetText(string text = "")
    {
        textLabel.text = text;
        textLabel.gameObject.GetComponent<ArabianThingie>().ForceFix();
    }
    
    public void SetBackgroundCollider(bool block = false)
    {
        // Passing true disables the collider so taps on the background no longer reach
        // BackgroundButton; the default false turns it back on.
        backgroundCollider.enabled = !block;
    }
    #endregion
}
