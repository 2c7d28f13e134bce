/*
 * Drives the sun menu's NGUI panel. It switches between three alternative action bars and routes
 * their button clicks to a parent object. It also turns a slider position into a translation speed
 * that is pushed to MenuSunActivity.instance. Awake caches widgets by child name and hides the
 * panel, and ConfigureButtons must run before any click reaches the parent. Dragging the slider
 * blocks orbit interaction on press, updates the label and speed on change, and unblocks on
 * release. RATraslation saves the slider position and NoRATraslation restores it, so the two are
 * meant to be called as a pair.
 */
using UnityEngine;

public class MenuSunGUI : Gui {

    [Header ("BAR BUTTON ELEMENTS")]
    public GameObject BackBarButton;

    [Header ("Bar RA 1: All buttons")]
	public GameObject BarRa1;
	public ButtonSendMessage infoBar1;
	public ButtonSendMessage tipBar1;
	public ButtonSendMessage raBar1;

    [Header ("Bar RA 2: 2 Buttons")]
	public GameObject BarRa2;
    public ButtonSendMessage infoBar2;
    public ButtonSendMessage tipBar2;


    [Header ("Bar RA 3: All buttons RA mode")]
    public GameObject BarRa3;
	public ButtonSendMessage infoBar3;
	public ButtonSendMessage tipBar3;
	public ButtonSendMessage raBar3;

	[Header ("ORBITS SECTION ELEMENTS")]
	public GameObject TraslationSliderGroup;

	public GameObject SliderGroup;

	public GameObject PlayTraslationButton;

	private UISprite _playTraslationSprite;

	private UISlider _slider;

	private UILabel titleSliderLabel, 
	currentSliderValueLabel;

	/// <summary>
	/// Last speed computed by GetTraslationSpeed; updateSlider reads this field right after
	/// refreshing it.
	/// </summary>
	private long traslationSpeedSlider;

    /// <summary>
    /// Slider position saved by RATraslation; before any save it holds the float default 0.
    /// </summary>
    private float sliderValueBeforeRA;

    /// <summary>
    /// Divisor that turns the slider value into a speed, e.g. 0.5 / 0.00000002 = 25,000,000.
    /// </summary>
    private float incrementFactorSlider = 0.00000002f; 

	[HideInInspector]
	public bool _traslationSliderPaused;

	[HideInInspector]
	public bool RAButtonPressed;

	[Header ("SECTION TITLE")]
	public GameObject TitleSection;

	public UILabel LabelTitleSection;

	public UISprite SpriteTitleSection;

	protected override void Awake () {
		base.Awake ();
		// Anchors the panel to the NGUI root with zero offsets on every side.
		GetComponent<UIPanel> ().SetAnchor (NGUITools.GetRoot (gameObject), 0, 0, 0, 0);
		// These widgets are looked up once; later methods use the cached fields directly, so they
		// depend on Awake having run.
		currentSliderValueLabel = TraslationSliderGroup.transform.FindChildByName("valueTranslation").GetComponent<UILabel>(); 
		titleSliderLabel = TraslationSliderGroup.transform.FindChildByName("titleTranslation").GetComponent<UILabel>();  
		_slider = SliderGroup.GetComponent<UISlider>();
		_playTraslationSprite = PlayTraslationButton.transform.FindChildByName ("SpriteControlButton").GetComponent<UISprite> ();

		// Hides only after the caching above, so the panel starts hidden but fully wired.
		hide ();
	}
	// AUXILIAR METHODS FOR NGUI	
	public override void show ()
	{
		base.show ();
		// Each show hides the title again, so SetTitleSection has to be called after show.
		HideTitleSection ();
    }

    public void HideAllRABAR()
    {
         BarRa1.SetActive(false);
         BarRa2.SetActive(false);
         BarRa3.SetActive(false);   
     }

    public void switchBarRAMode1(int mode){
        // Clearing all bars first means any mode other than 1, 2 or 3 leaves every bar hidden.
        HideAllRABAR();
        if(mode == 1)
         BarRa1.SetActive(true);
         else
         if(mode == 2)
         BarRa2.SetActive(true);
         else
         if(mode ==3)
         BarRa3.SetActive(true);

     }
	
	public override void hide ()
	{
		base.hide();
	}

	public override void refresh ()
	{
		base.refresh ();
		setupTitles();
	}

	private void setupTitles()
	{
        titleSliderLabel.text = Language.Get("titleSlider","SolarySystemGeneral");
	}

    private void setupButtonSendMessage(GameObject gameObj,GameObject parent, string nameMethod)
    {
        ButtonSendMessage sendMessage = gameObj.GetComponent<ButtonSendMessage>();
        sendMessage.target = parent;
        sendMessage.message = nameMethod;
    }

	/// <summary>
	/// Bar 2 has no RA button, so raButtonMethod is assigned only to bars 1 and 3; every button
	/// targets the same parent.
	/// </summary>
	public void ConfigureButtons(GameObject parent, string infoButtonMethod, string tipButtonMethod, string backButtonMethod ,
                                 string playTraslationButtonMethod, string raButtonMethod) 
	{	
        // Configure buttom method
        setupButtonSendMessage(BackBarButton, parent , backButtonMethod);
        setupButtonSendMessage(PlayTraslationButton, parent, playTraslationButtonMethod);

        //Configure all button RA Bar
        infoBar1.target = parent;
        infoBar1.message = infoButtonMethod;
        tipBar1.target = parent;
        tipBar1.message = tipButtonMethod;
        raBar1.target = parent;
        raBar1.message = raButtonMethod;
        //Configure all button RA Bar
        infoBar2.target = parent;
        infoBar2.message = infoButtonMethod;
        tipBar2.target = parent;
        tipBar2.message = tipButtonMethod;
        //Configure all button RA Bar
        infoBar3.target = parent;
        infoBar3.message = infoButtonMethod;
        tipBar3.target = parent;
        tipBar3.message = tipButtonMethod;
        raBar3.target = parent;
        raBar3.message = raButtonMethod;
    }

	public void PressRAButton(bool pressed)
	{
		// Only stores the flag; nothing in this class reads it.
		RAButtonPressed = pressed;
	}

    public void setPlayTraslationButton(bool play)
    {
        // A zero slider forces the pause sprite whatever play is, so the button cannot show play
        // at zero speed.
        if (_slider.value == 0)
        {
            _playTraslationSprite.spriteName = "pausa";
            _traslationSliderPaused = true;
        }
        else if (play == true)
        {
            _playTraslationSprite.spriteName = "play";
            _traslationSliderPaused = false;
        }
        else
        {
            _playTraslationSprite.spriteName = "pausa";
            _traslationSliderPaused = true;
        }
    }
    
    public void RATraslation()
    {
        // Calling this twice without NoRATraslation overwrites the saved position with the fixed
        // value set below.
        sliderValueBeforeRA = _slider.value;
        _slider.value = 0.01631392f;
        updateSlider();
        
    }
    
    public void NoRATraslation()
    {
        _slider.value = sliderValueBeforeRA;
        updateSlider();

    }

    public long GetTraslationSpeed()
    {
        // The cast truncates; e.g. a value of 0.5 gives 25,000,000.
        traslationSpeedSlider = (long) (_slider.value / incrementFactorSlider);
        return traslationSpeedSlider;
    }

    public void resetSlider()
    {
        traslationSpeedSlider = 0;
        _slider.value = 0f;
        // Writes the label directly instead of calling updateSlider, so UpdateMultiplier is not
        // called here.
        currentSliderValueLabel.text = "x 0 "+ Language.Get("valueSlider", "SolarySystemGeneral");
        setPlayTraslationButton(false);
    }

	public void ShowRotationSlider(bool show)
	{
		TraslationSliderGroup.SetActive (show);
	}

	private void updateSlider ()
	{
        GetTraslationSpeed();
		// Shows the speed in millions, rounded up: 25,000,000 gives 25, and 50,000 gives
		// ceil(0.05) = 1, so any nonzero slider shows at least 1.
		float logSlide = Mathf.Ceil(traslationSpeedSlider / 1000000f);
		if(_slider.value == 0)
		    currentSliderValueLabel.text  = "x 0 "+ Language.Get("valueSlider", "SolarySystemGeneral");
		else
		    currentSliderValueLabel.text  = "x "+ ((int) logSlide).ToString() + " "+ Language.Get("valueSlider", "SolarySystemGeneral");
		
		// Recomputes the same speed that was already stored above and sends it as the multiplier.
		MenuSunActivity.instance.UpdateMultiplier (GetTraslationSpeed ());
	}
	
	public void onChangeSliderValue ()
	{
		MenuSunActivity.instance.BlockOrbitsInteraction ();
		
		// Both branches set the paused state; setPlayTraslationButton then chooses the sprite.
		if (_slider.value == 0)
		{
			setPlayTraslationButton(false);
		} else 
		{
			setPlayTraslationButton(false);
		}
		
		updateSlider ();
	}

	public void onPressSystemSlider()
	{
		MenuSunActivity.instance.BlockOrbitsInteraction();
	}	
	
	public void onReleaseSystemSlider()
	{
		// Pushes the final value before unblocking, so orbit interaction resumes with the settled
		// speed.
		updateSlider ();
		MenuSunActivity.instance.UnblockOrbitsInteraction();
	}

    // Title Section:
	public void SetTitleSection (string title, string spriteName)
	{
		// Activates the section before filling it; HideTitleSection and show both deactivate it
		// again.
		TitleSection.SetActive (true);
		LabelTitleSection.text = title;
		SpriteTitleSection.spriteName = spriteName;
	}

	public void HideTitleSection ()
	{
		TitleSection.SetActive (false);
	}


}
