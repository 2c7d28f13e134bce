/*
 * Controls the Moon section's menu: three RA bars, a back button, the tides, phases and eclipses
 * video objects, a panel naming a phase or eclipse, a title strip, an info-button panel and a drag
 * hint. Awake anchors the panel to the UI root, caches the name label from DescriptionPanel and
 * starts hidden, and each show clears the title and info panel. A controller object passes itself
 * and method names to ConfigureButtons, which points each button's target and message at it. The
 * other methods are toggles that controller calls, such as switchBarRAMode1 to pick a bar and the
 * enable*Video methods to show a video object and resume its animator.
 */
using UnityEngine;

public class MenuMoonGUI : Gui 
{   
    public ButtonSendMessage BackButton;
    public GameObject TidesVideoObject;    
    public GameObject PhasesVideoObject;
    public GameObject EclipsesVideoObject;

    //===========================================
    [Header("Bar RA 1: All buttons")]
    public GameObject BarRa1;    
    public ButtonSendMessage tripBar1;    
    public ButtonSendMessage infoBar1;    
    public ButtonSendMessage tipBar1;
    public ButtonSendMessage raBar1;

    //===========================================
    [Header("Bar RA 2: 2 Buttons")]
    public GameObject BarRa2;    
    public ButtonSendMessage tripBar2;    
    public ButtonSendMessage infoBar2;    
    public ButtonSendMessage tipBar2;

    //===========================================
    [Header("Bar RA 3: All buttons RA mode")]
    public GameObject BarRa3;    
    public ButtonSendMessage infoBar3;    
    public ButtonSendMessage tipBar3;
    public ButtonSendMessage raBar3;


    public GameObject DescriptionPanel;
    /// <summary>
    /// Shared by SetNamePhaseMoon and SetNameEclipse, and emptied by ShowPhasesMoonDesc.
    /// </summary>
    private UILabel labelPhasesMoonName;

    [HideInInspector]
    public bool RAButtonPressed = false;

    [Header ("SECTION TITLE")]
    public GameObject TitleSection;
    public UILabel LabelTitleSection;
    public UISprite SpriteTitleSection;

    [Header("Info Section")]
    public GameObject InfoMoonButtons;
    public ButtonSendMessage InfoMoonButtonButton;
    public UILabel labelInfoButtonsVideo;
    public UILabel labelInfoButtonsInfo;
    public UILabel labelInfoButtonsCuriosities;
    public UILabel labelInfoButtonsRA;
    public GameObject InfoMoonBarAR1;
    public GameObject InfoMoonBarAR2;

    [Header("Feedback Drag")]
    public GameObject FeedbackDrag;

    public void enableEclipsesVideo(bool enable)
    {
        EclipsesVideoObject.SetActive(enable);
        // Every direct child is switched back on whether enabling or disabling, so the next time
        // the object is shown all its children start visible even if something turned them off;
        // only enabling resumes the animator through TriggerVideoAnims.
        foreach (Transform t in EclipsesVideoObject.transform)
        {
            t.gameObject.SetActive(true);
        }
        
        if (enable)
        {
            EclipsesVideoObject.GetComponent<TriggerVideoAnims>().continueAnimatorVideo();
        }
    }

    public void enableTidesVideo(bool enable)
    {
        // Same steps as enableEclipsesVideo, for the tides object.
        TidesVideoObject.SetActive(enable);
        foreach (Transform t in TidesVideoObject.transform)
        {
            t.gameObject.SetActive(true);
        }
        if (enable)
        {
            TidesVideoObject.GetComponent<TriggerVideoAnims>().continueAnimatorVideo();
        }
    }

    public void enablePhasesVideo(bool enable)
    {
        // Same steps as enableEclipsesVideo, for the phases object.
        PhasesVideoObject.SetActive(enable);

        foreach (Transform t in PhasesVideoObject.transform)
        {
            t.gameObject.SetActive(true);
        }
        if (enable)
        {
            PhasesVideoObject.GetComponent<TriggerVideoAnims>().continueAnimatorVideo();
        }
    }

    //----------------------------------------------------------------------------------------------
    protected override void Awake ()
	{
        
        base.Awake ();
		// Anchors the panel to the NGUI root with zero offsets on every side, so it fills the
		// root's area.
		GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject) ,0,0,0,0);
		
		// DescriptionPanel must contain a child named labelPhasesMoonName when Awake runs, since
		// the name methods write through this reference.
		labelPhasesMoonName = DescriptionPanel.transform.FindChildByName ("labelPhasesMoonName").gameObject.GetComponent<UILabel> ();
	
		hide ();
	}
	public override void show ()
	{
		base.show ();
        HideTitleSection();
        hideInfoMoonButtons();
	}

    public void HideAllRABAR()
    {
        BarRa1.SetActive(false);
        BarRa2.SetActive(false);
        BarRa3.SetActive(false);
    }

    public void switchBarRAMode1(int mode, bool showButtonTrip=true)
    {
        // showButtonTrip only matters for modes 1 and 2, which carry a trip button, and mode 3 has
        // none; any mode outside 1 to 3 leaves every bar hidden, and switchBarRAMode1(2, false)
        // shows BarRa2 without its trip button.
        HideAllRABAR();
        if (mode == 1)
        {
            BarRa1.SetActive(true);
            if (showButtonTrip)
            {
                tripBar1.gameObject.SetActive(true);
            }
            else
            {
                tripBar1.gameObject.SetActive(false);
            }
        }
        else if (mode == 2)
        {
            BarRa2.SetActive(true);
            if (showButtonTrip)
            {
                tripBar2.gameObject.SetActive(true);
            }
            else
            {
                tripBar2.gameObject.SetActive(false);
            }
        }
        else if (mode == 3)
        {
            BarRa3.SetActive(true);
        }
    }

    //----------------------------------------------------------------------------------------------
    public override void hide ()
	{
		base.hide ();
		
	}	
	//----------------------------------------------------------------------------------------------
	public override void refresh ()
	{
		base.refresh ();
	}
	//----------------------------------------------------------------------------------------------	
	private void setupButtonSendMessage(GameObject gameObj, GameObject parent,string nameMethod)
	{		
		ButtonSendMessage buttonMessage = gameObj.GetComponent<ButtonSendMessage> ();		
		buttonMessage.target=parent;		
		buttonMessage.message=nameMethod;		
	}	
	//----------------------------------------------------------------------------------------------
	public void ConfigureButtons(GameObject parent, string backBarButtonMethod,                                                                                                                              
                                                    string infoButtonMethod,                                                                                                                               
                                                    string tipButtonMethod,                                  	
                                                    string raButtonMethod, 
                                                    string tripButtonMethod,
													string infoMoonButtonMethod)	 												 
	{
        BackButton.target = parent;
        BackButton.message = backBarButtonMethod;

        // Trip buttons are set on bars 1 and 2, RA buttons on bars 1 and 3, and info and tip on
        // all three, each with parent as its target.
        tripBar1.target = parent;
        tripBar1.message = tripButtonMethod;

	   	infoBar1.target = parent;		
		infoBar1.message = infoButtonMethod;

        tipBar1.target = parent;		
		tipBar1.message = tipButtonMethod;
     
        raBar1.target = parent;		
		raBar1.message = raButtonMethod;


        tripBar2.target = parent;		
		tripBar2.message = tripButtonMethod;
        
        infoBar2.target = parent;		
		infoBar2.message = infoButtonMethod;
        
        tipBar2.target = parent;		
		tipBar2.message = tipButtonMethod;

        infoBar3.target = parent;		
		infoBar3.message = infoButtonMethod;
        
        tipBar3.target = parent;		
		tipBar3.message = tipButtonMethod;
        
        raBar3.target = parent;		
		raBar3.message = raButtonMethod;


		InfoMoonButtonButton.target=parent;		
		InfoMoonButtonButton.message=infoMoonButtonMethod;		

	}

    private void switchSpriteBarButton(GameObject button,string spriteName)
	{
		UISprite sprite=button.GetComponent<UISprite> ();		
		sprite.spriteName=spriteName;
	}

    public void PressRAButton(bool pressed)
    {
        this.RAButtonPressed = pressed;
    }

	public void ShowPhasesMoonDesc(bool show){
		
		DescriptionPanel.SetActive (show);
		// The name is cleared both when showing and when hiding, so a newly shown panel stays
		// blank until SetNamePhaseMoon or SetNameEclipse fills it.
		labelPhasesMoonName.text = string.Empty;
		
	}

	public void SetNamePhaseMoon(string name){		
		labelPhasesMoonName.text = name;		
	}
    public void SetNameEclipse(string name)
    {
        labelPhasesMoonName.text = name;
    }
    public void SetTitleSection(string title, string nameSprite)
    {        
        // The strip is activated before it is filled; HideTitleSection leaves the old text for the
        // next call to overwrite.
        TitleSection.SetActive(true);
        LabelTitleSection.text = title;
        SpriteTitleSection.spriteName = nameSprite;
    }

    public void HideTitleSection()
    {
        TitleSection.SetActive(false);
    }

    public void showInfoMoonButtons()
    {
        // Captions are read from the language sheets each time the panel opens, so they follow the
        // current language.
        labelInfoButtonsVideo.text = Language.Get("videoTitle", "SolarySystemGeneral");
        labelInfoButtonsInfo.text = Language.Get("definitionsTitle", "SolarySystemGeneral");
        labelInfoButtonsCuriosities.text = Language.Get("tips", "Options");

        // AR platforms show the RA option and InfoMoonBarAR1; others hide the RA option and use
        // InfoMoonBarAR2, so one bar is active either way.
        if (Platform.AR())
        {
           
            labelInfoButtonsRA.text = Language.Get("ar", "Options");
            labelInfoButtonsRA.transform.parent.gameObject.SetActive(true);
            InfoMoonBarAR1.SetActive(true);
            InfoMoonBarAR2.SetActive(false);
        }
        else
        {
            labelInfoButtonsRA.transform.parent.gameObject.SetActive(false);
            InfoMoonBarAR1.SetActive(false);
            InfoMoonBarAR2.SetActive(true);            
        }
        
        InfoMoonButtons.SetActive(true);
    }

    public void hideInfoMoonButtons()
    {
        InfoMoonButtons.SetActive(false);
    }

    public void ShowFeedbackDrag()
    {
        // This method and HideFeedbackDrag are the only places in this class that change the drag
        // hint.
        FeedbackDrag.SetActive(true);
    }
    public void HideFeedbackDrag()
    {
        FeedbackDrag.SetActive(false);
    }
}
