/*
 * Runs the exercises menu: a bar with back, room and exercises buttons, animated doors over the
 * room and exercises entries, a practice picker for Earth or Moon, and a quiz setup with
 * question-count and time counters. Awake anchors the panel to the UI root, looks up every caption
 * label by child name and hides the menu; refresh then fills those captions from the
 * SolarySystemGeneral language sheet. A controller passes itself and method names to the three
 * Configure methods and afterwards drives the menu through the Press, show, set and door methods.
 * Each door pair is animated by NGUI TweenPosition components that are rewound and enabled to
 * open, and rewound and disabled to close.
 */
using UnityEngine;
using System;

public class MenuExercicesGUI: Gui
{
	public GameObject BarMenu;
	public GameObject BackButton;	
	public GameObject RoomButton;
	private UILabel labelTitleRoomButton;
	public GameObject ExercicesButton;
	private UILabel labelTitleExercicesButton;
	
	public GameObject ExercicesDoorUp;
	public GameObject ExercicesDoorDown;
	public GameObject RoomDoorUp;
	public GameObject RoomDoorDown;
		
	public GameObject PracticeMenu;
	private UILabel labelTitlePractice;
	public GameObject EarthButton;
	public GameObject EarthButtonSelected;
	private UILabel labelTitleEarthButton;
	public GameObject MoonButton;
	public GameObject MoonButtonSelected;
	private UILabel labelTitleMoonButton;
	public GameObject StartPracticeButton;
	private UILabel labelTitleStartPracticeButton;
	
	public GameObject QuizMenu;
	private UILabel labelTitleQuiz;
	private UILabel labelTitleExercicesQuiz;
	private UILabel labelTitleTimeQuiz;
	public GameObject ExercicesCounter;
	public GameObject IncrementExercicesButton;
	public GameObject DecrementExercicesButton;
	private UILabel labelTitleExercicesCounter;
	public GameObject TimeCounter;
	public GameObject IncrementTimeButton;
	public GameObject DecrementTimeButton;
	private UILabel labelTitleTimeCounter;
	public GameObject StartQuizButton;
	private UILabel labelTitleStartQuizButton;
	public GameObject Decoration;

    public GameObject Timer;
    private UILabel _labelTimer;

	public GameObject backgroundRoom;
	public GameObject backgroundExercices;

	public AudioClip roomsSound;
	
	/// <summary>
	/// Language sheet from which setupTitles reads every caption.
	/// </summary>
	private string sheet="SolarySystemGeneral";
	
	//----------------------------------------------------------------------------------------------
	protected override void Awake ()
	{
		base.Awake ();
		GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject) ,0,0,0,0);


		// Each caption is found by child name under its button or menu, so these children must
		// exist when Awake runs; setupTitles and the door methods use these cached references.
		labelTitleRoomButton = RoomButton.transform.FindChildByName ("Label").gameObject.GetComponent<UILabel> ();
		labelTitleExercicesButton = ExercicesButton.transform.FindChildByName ("Label").gameObject.GetComponent<UILabel> ();
		
		labelTitlePractice = PracticeMenu.transform.FindChildByName ("labelTitlePractice").gameObject.GetComponent<UILabel> ();
		labelTitleEarthButton = EarthButton.transform.FindChildByName ("labelTitleEarthButton").gameObject.GetComponent<UILabel> ();
		labelTitleMoonButton = MoonButton.transform.FindChildByName ("labelTitleMoonButton").gameObject.GetComponent<UILabel> ();
		labelTitleStartPracticeButton = StartPracticeButton.transform.FindChildByName ("labelTitleStartPracticeButton").gameObject.GetComponent<UILabel> ();
		
		labelTitleQuiz = QuizMenu.transform.FindChildByName ("labelTitleQuiz").gameObject.GetComponent<UILabel> ();
		labelTitleExercicesQuiz = QuizMenu.transform.FindChildByName ("labelTitleExercicesQuiz").gameObject.GetComponent<UILabel> ();
		labelTitleTimeQuiz = QuizMenu.transform.FindChildByName ("labelTitleTimeQuiz").gameObject.GetComponent<UILabel> ();
		labelTitleExercicesCounter = ExercicesCounter.transform.FindChildByName ("labelTitleExercicesCounter").gameObject.GetComponent<UILabel> ();
		labelTitleTimeCounter = TimeCounter.transform.FindChildByName ("labelTitleTimeCounter").gameObject.GetComponent<UILabel> ();
		labelTitleStartQuizButton = StartQuizButton.transform.FindChildByName ("labelTitleStartQuizButton").gameObject.GetComponent<UILabel> ();

        // The clock label lives under Timer and is written only by setTimerLabel.
        _labelTimer = this.Timer.transform.FindChildByName("LabelTimer").gameObject.GetComponent<UILabel>();

		hide ();
	}
	public override void show ()
	{
		base.show ();
		// Every show starts with both door pairs closed and the exercises background hidden.
		closeDoors ();	
		showBackgroundExercices (false);
	}	
	//----------------------------------------------------------------------------------------------
	public override void hide ()
	{
		base.hide ();
		SoundManagerActivity.instance.StopAllSounds();
	}	
	//----------------------------------------------------------------------------------------------
	public override void refresh ()
	{
		base.refresh ();
		// Captions are rewritten on each refresh, so a language change appears the next time
		// refresh runs.
		setupTitles ();
	}
	//----------------------------------------------------------------------------------------------
	private void setupTitles()
	{		
		labelTitleRoomButton.text=Language.Get("roomButton",sheet);
		labelTitleExercicesButton.text=Language.Get("exercicesButton",sheet);
		
		// Both menu titles are upper-cased after lookup, so a returned "Practice" shows as
		// "PRACTICE".
		labelTitlePractice.text=Language.Get("exercicePracticeTitle",sheet).ToUpper();
		labelTitleEarthButton.text=Language.Get("earthPracticeTitle",sheet);
		labelTitleMoonButton.text=Language.Get("moonPracticeTitle",sheet);
		// The chained assignment gives the practice and quiz start buttons the same
		// startExerciceButton text.
		labelTitleStartPracticeButton.text=labelTitleStartQuizButton.text=Language.Get("startExerciceButton",sheet);
		
		labelTitleQuiz.text=Language.Get("exerciceQuizTitle",sheet).ToUpper();
		labelTitleTimeQuiz.text=Language.Get("timeQuizQuestions",sheet);
		labelTitleExercicesQuiz.text=Language.Get("numberQuizQuestions",sheet);
	}	
	//----------------------------------------------------------------------------------------------	
	private void setupButtonSendMessage(GameObject gameObj, GameObject parent,string nameMethod)
	{		
		ButtonSendMessage buttonMessage = gameObj.GetComponent<ButtonSendMessage> ();		
		buttonMessage.target=parent;		
		buttonMessage.message=nameMethod;		
	}	
	//----------------------------------------------------------------------------------------------
	public void ConfigureButtons(GameObject parent, string backButtonMethod, 
	                             							string roomButtonMethod, 
	                             							string exercicesButtonMethod)
	{
		// Each button needs a ButtonSendMessage component; all three share parent as their target
		// and differ only in method name.
		setupButtonSendMessage (BackButton, parent, backButtonMethod);	
		setupButtonSendMessage (RoomButton, parent, roomButtonMethod);	
		setupButtonSendMessage (ExercicesButton, parent, exercicesButtonMethod);	
	}
	public void ShowBarMenu(bool show)
	{
		BarMenu.SetActive(show);
	}
	private void switchColorBarButton(GameObject button,Color32 colorSwitch)
	{
		UISprite sprite=button.GetComponent<UISprite> ();		
		sprite.color=colorSwitch;
	}
	private void resetAllBarButtons()
	{
		// Every bar button is painted with this default RGBA color before PressButton highlights
		// one.
		Color32 defaultColor= new Color32(7,45,64,255);
		switchColorBarButton(BackButton, defaultColor);
		switchColorBarButton(RoomButton, defaultColor);
		switchColorBarButton(ExercicesButton, defaultColor);
	}
	public void PressButton(MenuSatellitesActivity.SatellitesBarMenuButton tButton)
	{
		// After the reset, Back highlights BackButton and Tip highlights ExercicesButton; any
		// other value of the enum leaves all three at the default color, and RoomButton has no
		// case here.
		resetAllBarButtons();
		Color32 defaultColorHighlighted= new Color32(62,168,221,255);
		switch(tButton)
		{
		case MenuSatellitesActivity.SatellitesBarMenuButton.Back:
			switchColorBarButton(BackButton, defaultColorHighlighted);
			break;
		case MenuSatellitesActivity.SatellitesBarMenuButton.Tip:
			switchColorBarButton(ExercicesButton, defaultColorHighlighted);
			break;				
		}		
	}
	public void ShowRoomButton(bool show)
	{
		RoomButton.SetActive(show);
	}
	public void ShowExercicesButton(bool show)
	{
		ExercicesButton.SetActive(show);
	}
	public void BlockRoomButton(bool block)
	{
		// Blocking only disables the BoxCollider, so the button stays visible but stops receiving
		// NGUI clicks; pass false to restore it.
		RoomButton.GetComponent<BoxCollider>().enabled=!block;
	}
	public void BlockExerciseButton(bool block)
	{
		ExercicesButton.GetComponent<BoxCollider>().enabled=!block;
	}
	public void showExercicesSelectorMenu(bool show)
	{
		// The four selector objects are switched together, and the doors are closed whether
		// showing or hiding, so this also rewinds any door animation.
		PracticeMenu.SetActive(show);
		QuizMenu.SetActive(show);
		Decoration.SetActive (show);
        Timer.SetActive(show);
		closeDoors ();
	}

    public void setTimerLabel()
    {
        // Uses the device's local time in 24-hour form, so 9:05:03 PM shows as 21:05:03; the label
        // changes only when this is called again.
        _labelTimer.text = DateTime.Now.ToString("HH:mm:ss");
    }

	public void showBackgroundRoom(bool show)
	{
		backgroundRoom.SetActive (show);
	}

	public void showBackgroundExercices(bool show){

		backgroundExercices.SetActive (show);

	}

	public void ConfigurePracticeButtons(GameObject parent, string earthButtonMethod, 
	                                     							string moonButtonMethod, 
	                                     							string startPracticeButtonMethod)
	{
		// Same wiring as ConfigureButtons, for the practice picker and its start button.
		setupButtonSendMessage (EarthButton, parent, earthButtonMethod);	
		setupButtonSendMessage (MoonButton, parent, moonButtonMethod);	
		setupButtonSendMessage (StartPracticeButton, parent, startPracticeButtonMethod);	
	}	
	private void resetAllPracticeButtons()
	{	
		EarthButtonSelected.SetActive(false);
		MoonButtonSelected.SetActive(false);
	}
	public void PressPracticeButton(InteractiveExerciseActivity.InteractiveExerciseType tButton)
	{
		// Both selected markers are cleared first, so at most one is visible; a type other than
		// EARTH_INTERACTIVE or MOON_INTERACTIVE leaves neither marked.
		resetAllPracticeButtons();
		switch(tButton)
		{
		case InteractiveExerciseActivity.InteractiveExerciseType.EARTH_INTERACTIVE:
			EarthButtonSelected.SetActive(true);
			break;
		case InteractiveExerciseActivity.InteractiveExerciseType.MOON_INTERACTIVE:
			MoonButtonSelected.SetActive(true);
			break;
		}
	}
	public void showStartPracticeButton(bool show)
	{
		StartPracticeButton.SetActive(show);
	}

	public void ConfigureQuizButtons(GameObject parent, string incrementExercicesCounterButtonMethod, 
	                                                  	string decrementExercicesCounterButtonMethod,
	                                                  	string incrementTimeCounterButtonMethod, 
	                                                  	string decrementTimeCounterButtonMethod, 
	                                                  	string startQuizButtonMethod)
	{
		setupButtonSendMessage (IncrementExercicesButton, parent, incrementExercicesCounterButtonMethod);	
		setupButtonSendMessage (DecrementExercicesButton, parent, decrementExercicesCounterButtonMethod);	
		
		setupButtonSendMessage (IncrementTimeButton, parent, incrementTimeCounterButtonMethod);	
		setupButtonSendMessage (DecrementTimeButton, parent, decrementTimeCounterButtonMethod);	
		
		setupButtonSendMessage (StartQuizButton, parent, startQuizButtonMethod);	
	}

	public void setTimeCounter(string timer){
		// Shows the string as given; any formatting of the time is left to the caller.
		labelTitleTimeCounter.text=timer;
	}
	public void setExercicesCounter(int nquestions){
	
		string strCounter=string.Empty;
		// Counts below 10 get a leading zero so the label keeps two digits: 7 becomes "07", while
		// 10 and 25 show as "10" and "25".
		if(nquestions<10){
			strCounter="0"+nquestions.ToString();
		}else{
			strCounter=nquestions.ToString();
		}
		labelTitleExercicesCounter.text=strCounter;
	}

    public void openExercicesDoor()
    {
        // Rewinding before enabling makes the tween play from its start each time, even if the
        // doors were opened before.
        ExercicesDoorUp.GetComponent<TweenPosition>().ResetToBeginning();
        ExercicesDoorDown.GetComponent<TweenPosition>().ResetToBeginning();

        ExercicesDoorUp.GetComponent<TweenPosition>().enabled = true;
        ExercicesDoorDown.GetComponent<TweenPosition>().enabled = true;

        // Plays roomsSound through the shared SoundManagerActivity and hides the exercises
        // caption; closeDoors shows it again.
        SoundManagerActivity.instance.PlaySound(this.roomsSound, 0.0f, false, 1f);
        labelTitleExercicesButton.gameObject.SetActive(false);
    }

    public void openRoomDoor()
    {
        // Same steps as openExercicesDoor, for the room doors and the room caption.
        RoomDoorUp.GetComponent<TweenPosition>().ResetToBeginning();
        RoomDoorDown.GetComponent<TweenPosition>().ResetToBeginning();

        RoomDoorUp.GetComponent<TweenPosition>().enabled = true;
        RoomDoorDown.GetComponent<TweenPosition>().enabled = true;

        SoundManagerActivity.instance.PlaySound(this.roomsSound, 0.0f, false, 1f);
        labelTitleRoomButton.gameObject.SetActive(false);
    }

    public void closeDoors()
    {
        //Cerramos puertas de ejercicios
        ExercicesDoorUp.GetComponent<TweenPosition>().ResetToBeginning();
        ExercicesDoorDown.GetComponent<TweenPosition>().ResetToBeginning();

        // ResetToBeginning moves each door back to its tween's start and disabling the tween keeps
        // it there, so the doors stay closed until an open method enables them again.
        ExercicesDoorUp.GetComponent<TweenPosition>().enabled = false;
        ExercicesDoorDown.GetComponent<TweenPosition>().enabled = false;

        //Cerramos puertas de sala
        RoomDoorUp.GetComponent<TweenPosition>().ResetToBeginning();
        RoomDoorDown.GetComponent<TweenPosition>().ResetToBeginning();

        RoomDoorUp.GetComponent<TweenPosition>().enabled = false;
        RoomDoorDown.GetComponent<TweenPosition>().enabled = false;

        // Restores both captions that the open methods hid.
        labelTitleRoomButton.gameObject.SetActive(true);
        labelTitleExercicesButton.gameObject.SetActive(true);
	}
}
