/*
 * Launcher screen with four panels (loading, main code entry, payment, and a general message
 * panel); the active… methods switch which one is visible. Start fills the static captions from
 * the Launcher language sheet. An outside activity registers itself through setMyActivity and
 * wires the main buttons with setStaticBtnFunctions. Most error panels then point their single
 * button at that stored activity by method name, so setMyActivity must be called before them.
 * Codes come in through setSavedCode and setNewCode and go out through getCurrentCode.
 */
using UnityEngine;

public class LauncherGUI : Gui
{
	/// <summary>
	/// ShowPanel handles only MAIN, PAIMENT, ERRORPANEL and LOADING; the other values change
	/// nothing.
	/// </summary>
	enum panel_Types {UNKNOWN, MAIN, PAIMENT , UPDATE , ERRORPANEL ,LOADING ,REGISTER , ACCOUNT,};


	//LOADING PAGE
	public UILabel loadingText;
	
	//MAIN PAGE
	public UIInput CodeInput;
	public UILabel wellcomeText;
	public UILabel loginErrorText1;
	public UIButton loginButton;
	public UIButton getCodeButton;
	
	public UIButton demoButton;
	
	public UIButton contactButton;
	public UISprite separatorLine;
	public UILabel demoText;
	public UILabel daysLeftText;
	public UILabel webCodeContactText;
	public UILabel webContactText;
	
	//CODE PAGE
	public UILabel generalPurposeText;
	public UIButton generalBtn;
	
	//PAIMENT PAGE
	public UILabel accessText;
	public UILabel paymentSucceedText;
	
	public UILabel codeIsText;   
	
	public UILabel codeExplainText; 
	
	public UILabel givenCodeText;
	
	public UIButton startButton;
	
	// PANELS
	public GameObject LoadingPanel;
	public GameObject MainPanel;
	public GameObject PaimentPanel;
	public GameObject GeneralErrorPanel;
	
	/// <summary>
	/// Target for the error buttons; it stays null until setMyActivity is called.
	/// </summary>
	GameObject connectionActivity;

	/// <summary>
	/// Sets the captions once. Texts that depend on state, such as days left, error messages and
	/// codes, are set by the methods below.
	/// </summary>
	void Start()
	{

		loadingText.text=Language.Get("loading_text", "Launcher");
		
		
		//MAIN PAGE
		
		loginButton.transform.FindChildByName("Label").gameObject.GetComponent<UILabel>().text=(Language.Get("launch_app_btn","Launcher"));
		
		generalBtn.transform.FindChildByName("Label").gameObject.GetComponent<UILabel>().text=(Language.Get("continue_btn","Launcher"));


		
		getCodeButton.transform.FindChildByName("Label").gameObject.GetComponent<UILabel>().text=(Language.Get("get_code","Launcher"));
		
		demoButton.transform.FindChildByName("Label").gameObject.GetComponent<UILabel>().text=(Language.Get("demo_btn","Launcher"));
		
		// This is the input's placeholder caption; setSavedCode later overwrites the same label
		// with a stored code.
		CodeInput.transform.FindChildByName("Label").gameObject.GetComponent<UILabel>().text=(Language.Get("insert_code_text","Launcher"));
		
		wellcomeText.text=Language.Get("welcome_text","Launcher");
		demoText.text=Language.Get("demo_text","Launcher");
		
		
		contactButton.transform.FindChildByName("Label").gameObject.GetComponent<UILabel>().text=(Language.Get("contact_text","Launcher"));
		
		webCodeContactText.text=Language.Get("code_web_contact","Launcher");
		webContactText.text=Language.Get("web_contact","Launcher");
		
		
	}


	public void setMyActivity(GameObject act)
	{
		connectionActivity=act;
	}
	
	/// <summary>
	/// loginButton and startButton both send loginBtnFunc, so launching from the main panel and
	/// from the payment panel runs the same method; contactButton reuses getCodeBtnFunc.
	/// </summary>
	public void setStaticBtnFunctions(GameObject target, string demoBtnFunc, string loginBtnFunc, string getCodeBtnFunc)
	{
		loginButton.GetComponent<ButtonSendMessage>().target= target;
		loginButton.GetComponent<ButtonSendMessage>().message= loginBtnFunc;
	
	
		startButton.GetComponent<ButtonSendMessage>().target= target;
		startButton.GetComponent<ButtonSendMessage>().message= loginBtnFunc;

		demoButton.GetComponent<ButtonSendMessage>().target= target;
		demoButton.GetComponent<ButtonSendMessage>().message= demoBtnFunc;
		
		getCodeButton.GetComponent<ButtonSendMessage>().target= target;
		getCodeButton.GetComponent<ButtonSendMessage>().message= getCodeBtnFunc;
		
		
		contactButton.GetComponent<ButtonSendMessage>().target= target;
		contactButton.GetComponent<ButtonSendMessage>().message= getCodeBtnFunc;
	}

	public override void refresh()
	{	
		base.refresh();
	}
	

	
	private void ShowPanel(panel_Types type)
	{
		switch(type)
		{
			case panel_Types.MAIN:
				activeMainPanel();
				break;
			case panel_Types.PAIMENT:
				activePaimentPanel();
				break;
			case panel_Types.ERRORPANEL:
				activeGeneralErrorPanel();
				break;	
			case panel_Types.LOADING:
				activeLoadingPanel();
				break;
		}
	}

	/// <summary>
	/// Negative counts are clamped to zero, so daysLeft = -3 gives "0 " followed by the localized
	/// days_left text. The show flag only toggles the label's visibility; the text is updated
	/// either way.
	/// </summary>
	public void setDaysLeft(int daysLeft, bool show=true)
	{	
		if(daysLeft<0)
			daysLeft=0;
		daysLeftText.text= daysLeft +" "+ Language.Get("days_left","Launcher");
		daysLeftText.gameObject.SetActive(show);	
	}

	/// <summary>
	/// Removes every hyphen from the typed value, so "ABCD-1234" is returned as "ABCD1234".
	/// </summary>
	public string getCurrentCode()
	{
		return CodeInput.value.Replace("-",string.Empty);
	}
	
	/// <summary>
	/// Puts the code into the input's default text, its value and its visible label.
	/// </summary>
	public void setSavedCode(string code)
	{
		CodeInput.defaultText=code;
		CodeInput.value=code;
		CodeInput.transform.FindChildByName("Label").gameObject.GetComponent<UILabel>().text=code;
	}
	
	public void setNewCode(string code)
	{
		givenCodeText.text=code;
	}
	
	/// <summary>
	/// Makes the error line visible; activeMainPanel and activeUserPanel hide it again.
	/// </summary>
	public void setLogingErrorText(string text)
	{
		loginErrorText1.text=text;
		loginErrorText1.gameObject.SetActive(true);
	}

	private void setGeneralMessageText(string txt)
	{
		generalPurposeText .text=txt;
	}

	/// <summary>
	/// Rewires the general panel's single shared button. Each caller below replaces its caption,
	/// target and method, so nothing from a previous message carries over.
	/// </summary>
	private void setErrorButton(GameObject target , string text="" , string function="" )
	{
		generalBtn.transform.FindChildByName("Label").gameObject.GetComponent<UILabel>().text=(text);
		generalBtn.GetComponent<ButtonSendMessage>().target= target;
		generalBtn.GetComponent<ButtonSendMessage>().message= function;
	}

	public void activeIncorrectVersionPanel()
	{
		ShowPanel(panel_Types.ERRORPANEL);
		setGeneralMessageText(Language.Get("incorrect_version_text","Launcher"));
		// Pressing the button sends updateApplication to the registered activity.
		setErrorButton(connectionActivity, Language.Get("update_btn","Launcher"), "updateApplication");
	}

	public void activeFirstInternetTrialPanel()
	{
		ShowPanel(panel_Types.ERRORPANEL);
		setGeneralMessageText(Language.Get("trial_online_warning","Launcher"));
		// The back button sends checkInternetConnectivity to the activity rather than returning to
		// the main panel.
		setErrorButton(connectionActivity, Language.Get("back_btn","Launcher"), "checkInternetConnectivity");
	}
	
	public void activeCompulsoryInternetPanel()
	{
		ShowPanel(panel_Types.ERRORPANEL);
		setGeneralMessageText(Language.Get("compulsory_internet","Launcher"));
		setErrorButton(connectionActivity, Language.Get("retry_btn","Launcher"), "checkInternetConnectivity");
	}
	
	public void activeForbiddenOfflinePanel()
	{
		ShowPanel(panel_Types.ERRORPANEL);
		setGeneralMessageText(Language.Get("offline_forbidden_text","Launcher"));
		setErrorButton(connectionActivity, Language.Get("retry_btn","Launcher"), "checkInternetConnectivity");
	}

	public void activeOfflineExpirePanel()
	{
		ShowPanel(panel_Types.ERRORPANEL);
		
		setGeneralMessageText(Language.Get("offline_expired_text","Launcher"));
		setErrorButton(connectionActivity, Language.Get("retry_btn","Launcher"), "checkInternetConnectivity");
	}

	public void activeTrialExpirePanel()
	{
		ShowPanel(panel_Types.ERRORPANEL);
		setGeneralMessageText(Language.Get("trial_expired_text","Launcher"));
		// Unlike the other error panels, this button calls activeMainPanel on this GUI itself, so
		// no activity needs to be registered for it.
		setErrorButton(this.gameObject, Language.Get("back_btn","Launcher"), "activeMainPanel");
	}

	public void activeOfflineWarningPanel()
	{
		ShowPanel(panel_Types.ERRORPANEL);
		setGeneralMessageText(Language.Get("offline_warning_text","Launcher"));
		daysLeftText.gameObject.SetActive(true);
		// Relies on setDaysLeft having filled in the label text earlier; this call only makes the
		// label visible again.
		setErrorButton(connectionActivity, Language.Get("launch_app_btn","Launcher"), "changeToGameScene");
	}

	
	/// <summary>
	/// Resets the main panel to its default look. It does not re-enable demoButton, demoText,
	/// separatorLine or daysLeftText, so once activeUserPanel has hidden them they stay hidden.
	/// </summary>
	public void activeMainPanel()
	{
		loginButton.transform.FindChildByName("Label").GetComponent<UILabel>().text=Language.Get("launch_app_btn","Launcher");
		MainPanel.SetActive(true);
		loginErrorText1.gameObject.SetActive(false);
		contactButton.gameObject.SetActive(false);
		webContactText.gameObject.SetActive(false);
		webCodeContactText.gameObject.SetActive(false);
		getCodeButton.gameObject.SetActive(true);
		GeneralErrorPanel.SetActive(false);
		LoadingPanel.SetActive(false);
		PaimentPanel.SetActive(false);
	}
	
	/// <summary>
	/// Main panel for a user who has a code: the demo, code-request, separator and days-left items
	/// are hidden. The contact button appears only when showContactBtn is true, and webContactText
	/// is hidden in both branches.
	/// </summary>
	public void activeUserPanel(bool showContactBtn = false)
	{
		MainPanel.SetActive(true);
		
		if(showContactBtn){
			contactButton.gameObject.SetActive(true);
			webContactText.gameObject.SetActive(false);
		}
		else{
			contactButton.gameObject.SetActive(false);
			webContactText.gameObject.SetActive(false);
		}
		webCodeContactText.gameObject.SetActive(false);
		
		separatorLine.gameObject.SetActive(false);
		
		getCodeButton.gameObject.SetActive(false);
		demoButton.gameObject.SetActive(false);
		demoText.gameObject.SetActive(false);
		
		daysLeftText.gameObject.SetActive(false);
		
		loginErrorText1.gameObject.SetActive(false);
		
		GeneralErrorPanel.SetActive(false);
		LoadingPanel.SetActive(false);
		PaimentPanel.SetActive(false);
	}
	
	
	
	/// <summary>
	/// Each of these switchers sets all four panels explicitly, leaving only the named one active.
	/// </summary>
	public void activeGeneralErrorPanel()
	{
		MainPanel.SetActive(false);
		GeneralErrorPanel.SetActive(true);
		LoadingPanel.SetActive(false);
		PaimentPanel.SetActive(false);
	}
	
	public void activeLoadingPanel()
	{
		loadingText.text=Language.Get("loading_text", "Launcher");
		MainPanel.SetActive(false);
		GeneralErrorPanel.SetActive(false);
		LoadingPanel.SetActive(true);
		PaimentPanel.SetActive(false);
	}
	
	public void activePaimentPanel()
	{
		MainPanel.SetActive(false);
		GeneralErrorPanel.SetActive(false);
		LoadingPanel.SetActive(false);
		PaimentPanel.SetActive(true);
	}
	
	
	/// <summary>
	/// Deactivates all four panels, so none of them is visible afterwards.
	/// </summary>
	public void activeOptionalUpdatePanel()
	{
		MainPanel.SetActive(false);
		GeneralErrorPanel.SetActive(false);
		LoadingPanel.SetActive(false);
		PaimentPanel.SetActive(false);
		
	}



	
	/// <summary>
	/// The 501 to 503 panels retry through serverAuthenticate on the registered activity, while the
	/// 601 to 603 panels below retry through checkInternetConnectivity. In these methods the text
	/// and button are set before the panel is shown.
	/// </summary>
	public void activeError501Panel()
	{
		setGeneralMessageText(Language.Get("error_501_text","Launcher"));
		setErrorButton(connectionActivity, Language.Get("retry_btn","Launcher"), "serverAuthenticate");
		ShowPanel (panel_Types.ERRORPANEL);
	}
	public void activeError502Panel()
	{
		setGeneralMessageText(Language.Get("error_502_text","Launcher"));
		setErrorButton(connectionActivity, Language.Get("retry_btn","Launcher"), "serverAuthenticate");

		ShowPanel (panel_Types.ERRORPANEL);
	}
	public void activeError503Panel()
	{
		setGeneralMessageText(Language.Get("error_503_text","Launcher"));
		setErrorButton(connectionActivity, Language.Get("retry_btn","Launcher"), "serverAuthenticate");
		ShowPanel (panel_Types.ERRORPANEL);
	}

	public void activeError601Panel()
	{
		setGeneralMessageText(Language.Get("error_601_text","Launcher"));
		setErrorButton(connectionActivity, Language.Get("retry_btn","Launcher"), "checkInternetConnectivity");
		ShowPanel (panel_Types.ERRORPANEL);
	}
	public void activeError602Panel()
	{
		setGeneralMessageText(Language.Get("error_602_text","Launcher"));
		setErrorButton(connectionActivity, Language.Get("retry_btn","Launcher"), "checkInternetConnectivity");
		ShowPanel (panel_Types.ERRORPANEL);
	}
	public void activeError603Panel()
	{
		setGeneralMessageText(Language.Get("error_603_text","Launcher"));
		setErrorButton(connectionActivity, Language.Get("retry_btn","Launcher"), "checkInternetConnectivity");
		ShowPanel (panel_Types.ERRORPANEL);
	}

}
