/*
 * Drives the quiz screen's UI: a bar with back, check, new and retry buttons plus time and
 * exercise counters, a four-option test panel, a four-row true/false panel, and result and
 * time-out popups. A controller passes itself and method names to the Configure methods, which
 * store them in each button's ButtonSendMessage. It then pushes question text, selections and
 * grading through the public setters. Awake caches the child labels the other methods write to, so
 * it must run before any of them. show resets the layout to the bar alone with both panels hidden,
 * leaving the caller to open the panel it needs; setResultPopUp hides the quiz and ShowResulPopUp
 * reveals the results.
 */
using System;
using Vuforia;
using UnityEngine;

public class QuizGUI : Gui 
{
	[Header("Bar Menu Elements")]
	public GameObject BarMenu;
	public GameObject BackButton;
	public GameObject Control;
	/// <summary>
	/// The private labels are not set in the inspector; Awake finds each one by child name under
	/// the matching public object.
	/// </summary>
	private UILabel labelTitleTimeCounter;
	private UILabel labelTitleExercicesCounter;
	public GameObject CheckButton;
	private UILabel labelTitleCheckButton;
	
	/// <summary>
	/// Second check button, shown or hidden separately through ShowCheckButton; it gets the same
	/// handler and the same label text as CheckButton.
	/// </summary>
	public GameObject CheckButton2;
	private UILabel labelTitleCheckButton2;
	public GameObject NewButton;
	private UILabel labelTitleNewButton;
	public GameObject RetryButton;
	private UILabel labelTitleRetryButton;

	//Test Quiz Elements
	[Header("Test Quiz Elements")]
	public GameObject TestPanel;
	/// <summary>
	/// Question and option labels of the test panel, found in Awake; their colours are changed by
	/// the highlight and grading methods below.
	/// </summary>
	private UILabel labelTitleTesQuestion;
	
	public GameObject TestOptionA;
	public GameObject TestBackgroundA;
	private UILabel labelTitleTestOptionA;
	
	public GameObject TestOptionB;
	public GameObject TestBackgroundB;
	private UILabel labelTitleTestOptionB;
	
	public GameObject TestOptionC;
	public GameObject TestBackgroundC;
	private UILabel labelTitleTestOptionC;
	
	public GameObject TestOptionD;
	public GameObject TestBackgroundD;
	private UILabel labelTitleTestOptionD;

	//True False Quiz Elements
	[Header("True/False Quiz Elements")]
	public GameObject TrueFalsePanel;
	/// <summary>
	/// Unlike the test option labels, the true/false labels and widgets are public and assigned in
	/// the inspector.
	/// </summary>
	public UILabel labelTitleTrue;
	public UILabel labelTitleFalse;											  
	public UILabel labelTrueFalseTitleSentence;	

	/// <summary>
	/// Each row pairs a GameObject holding the solutionCorrect and solutionWrong markers with a
	/// widget holding the selectBarTrue and selectBarFalse sprites; rows 1 to 4 are addressed as
	/// idQuestion 0 to 3.
	/// </summary>
	public GameObject Question1;
	public UILabel labelTitleQuestion1;
	public GameObject WidgetQuestion1;
	public ButtonSendMessage selectTrueButtonQ1;
	public ButtonSendMessage selectFalseButtonQ1;
	
	public GameObject Question2;
	public UILabel labelTitleQuestion2;
	public GameObject WidgetQuestion2;
	public ButtonSendMessage selectTrueButtonQ2;
	public ButtonSendMessage selectFalseButtonQ2;
	
	public GameObject Question3;
	public UILabel labelTitleQuestion3;
	public GameObject WidgetQuestion3;
	public ButtonSendMessage selectTrueButtonQ3;
	public ButtonSendMessage selectFalseButtonQ3;

	public GameObject Question4;
	public UILabel labelTitleQuestion4;
	public GameObject WidgetQuestion4;
	public ButtonSendMessage selectTrueButtonQ4;
	public ButtonSendMessage selectFalseButtonQ4;

	//Result Rating & Time Out mechanics
	[Header("Result PopUp & TimeOut PopUp Elements")]
	public GameObject ResultPopUp;
	public UILabel resultTitleLabel;
	public UILabel labelTitleCorrectAnswers;
	public UILabel labelTotalCorrect;
	public UILabel labelTitleWrongAnswers;
	public UILabel labelTotalWrong;
	public UILabel labelTitlePoints;
	public UILabel labelTotalPoints;
	public UILabel labelTitlePercentage;
	public UILabel labelTotalPercentage;
	public UILabel labelTitleTime;
	public UILabel labelTotalTime;
	/// <summary>
	/// True only while the result popup is shown; Update then rewrites PanelTime every frame.
	/// </summary>
	private bool updatePanelTime;
	public UILabel PanelTime;
	
	public GameObject TimeOutPopUp;
	public UILabel TimeOutTitleLabel;
	
	/// <summary>
	/// Localization sheet passed to Language.Get for the titles in setupTitles.
	/// </summary>
	private string sheet="SolarySystemGeneral";
	
	protected override void Awake()
	{
		base.Awake ();
		// Anchors the panel to the NGUI root with all four offsets 0.
		GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject),0,0,0,0);
		
		// These lookups depend on the child names inside each parent object, so renaming a child
		// in the scene breaks the matching line.
		labelTitleTimeCounter = Control.transform.FindChildByName("labelTitleTimeCounter").GetComponent<UILabel>();
		labelTitleExercicesCounter = Control.transform.FindChildByName("labelTitleCurrentExercice").GetComponent<UILabel>();
		
		labelTitleCheckButton = CheckButton.transform.FindChildByName("labelTitleCheckButton").GetComponent<UILabel>();
		// CheckButton2's label child has the same name as CheckButton's.
		labelTitleCheckButton2 = CheckButton2.transform.FindChildByName("labelTitleCheckButton").GetComponent<UILabel>();

		labelTitleNewButton = NewButton.transform.FindChildByName("label").GetComponent<UILabel>();
		labelTitleRetryButton = RetryButton.transform.FindChildByName("label").GetComponent<UILabel>();
		
		labelTitleTesQuestion = TestPanel.transform.FindChildByName("LabelQuestion").GetComponent<UILabel>();
		labelTitleTestOptionA = TestOptionA.transform.FindChildByName("LabelTextBox_a").GetComponent<UILabel>();
		labelTitleTestOptionB = TestOptionB.transform.FindChildByName("LabelTextBox_b").GetComponent<UILabel>();
		labelTitleTestOptionC = TestOptionC.transform.FindChildByName("LabelTextBox_c").GetComponent<UILabel>();
		labelTitleTestOptionD = TestOptionD.transform.FindChildByName("LabelTextBox_d").GetComponent<UILabel>();
		
		// Starts hidden; the controller calls show when the quiz begins.
		hide ();
	}
	
	//public functions
	public override void show ()
	{
		// refresh re-applies the localized titles, which also replaces any text set earlier by
		// setCheckButtonLabel.
		base.show();
		refresh ();

		Control.SetActive(true);
		CheckButton.SetActive(true);
		CheckButton2.SetActive(false);
		

		// Both question panels stay hidden; the caller activates one with showTestPanel or
		// showTrueFalsePanel.
		showTestPanel(false);
		showTrueFalsePanel(false);

		// This also clears updatePanelTime, so the clock in Update stops.
		ShowResulPopUp(false);

	}
	
	public override void hide ()
	{
		base.hide();
	}
	
	public override void refresh ()
	{
		base.refresh ();
		setupTitles ();

	}

	void Update()
	{
		// Runs every frame; while the flag is set, PanelTime shows local time in 24-hour form,
		// e.g. 14:05:09.
		if(updatePanelTime)
			PanelTime.text= DateTime.Now.ToString("HH:mm:ss");
	}
	
	void setupTitles()
	{
		
		labelTrueFalseTitleSentence.text = Language.Get ("trueFalseQuizTitle", sheet);
		// These two keys name the sheet literally, so they match the sheet field only while its
		// value stays the same.
		labelTitleFalse.text = Language.Get ("titleFalse", "SolarySystemGeneral");
		labelTitleTrue.text = Language.Get ("titleTrue", "SolarySystemGeneral");
		
		// Both check buttons get the same localized text.
		labelTitleCheckButton.text = Language.Get ("checkButton", sheet);
		labelTitleCheckButton2.text = Language.Get ("checkButton", sheet);

		resultTitleLabel.text= Language.Get ("ratingTitle", sheet);
		labelTitleCorrectAnswers.text=Language.Get ("correctAnswersTitle", sheet);
		labelTitleWrongAnswers.text=Language.Get ("wrongAnswersTitles", sheet);
		labelTitlePoints.text=Language.Get ("pointsTitle", sheet);
		labelTitlePercentage.text=Language.Get ("percentageTitle", sheet);
		labelTitleTime.text=Language.Get ("timeTitle", sheet);
		labelTitleNewButton.text=Language.Get ("acceptButton", sheet);
		labelTitleRetryButton.text=Language.Get ("retryExerciseButton", sheet);
		TimeOutTitleLabel.text=Language.Get ("timeOutTitle", sheet);

	}
	
	/// <summary>
	/// Writes parent and the method name into the object's ButtonSendMessage target and message
	/// fields; gameObj must carry that component.
	/// </summary>
	void setupButtonSendMessage(GameObject gameObj, GameObject parent, string nameMethod)
	{
		gameObj.GetComponent<ButtonSendMessage>().target=parent;
		gameObj.GetComponent<ButtonSendMessage>().message=nameMethod;
	}
	
	/// <summary>
	/// Tints the object's UISprite; used here for the test option backgrounds.
	/// </summary>
	void switchColorBarButton(GameObject button, Color32 colorSwitch)
	{
		button.GetComponent<UISprite>().color = colorSwitch;
	}


	//****************** Generic Elements Functions ******************
	public void Clear()
	{
		// Only the test options are restored; true/false rows are reset through
		// configureTrueFalseQuestion or resetQuestionTest.
		resetTestOptions();
	}


	//Setup buttons functions
	public void ConfigureButtons(GameObject parent, string backButtonMethod, string newButtonMethod, string retryButtonMethod, string checkButtonMethod)
	{

		// Call before the buttons are used; both check buttons share checkButtonMethod, so the
		// handler receives the same message name from either.
		setupButtonSendMessage(BackButton, parent, backButtonMethod);
		setupButtonSendMessage(NewButton, parent, newButtonMethod);
		setupButtonSendMessage(RetryButton, parent, retryButtonMethod);
		setupButtonSendMessage(CheckButton, parent, checkButtonMethod);
		setupButtonSendMessage(CheckButton2, parent, checkButtonMethod);
	}

	public void ShowBarMenu(bool show)
	{
		BarMenu.SetActive(show);
	}

	/// <summary>
	/// id is compared with the two CheckQuizButton constants; any other id changes nothing.
	/// </summary>
	public void ShowCheckButton(int id, bool show)
	{
		if(id == CheckQuizButton.BUTTON_CHECK)
		{
			CheckButton.SetActive(show);
		}else if (id == CheckQuizButton.BUTTON_CHECK_ASOCIATION)
		{
			CheckButton2.SetActive(show);
		}
	}
	
	/// <summary>
	/// The text lasts until the next show or refresh, which restores the localized checkButton
	/// title on both buttons.
	/// </summary>
	public void setCheckButtonLabel(string text)
	{
		labelTitleCheckButton.text = text;
		labelTitleCheckButton2.text = text;
	}
	
	//Setup labels functions
	public void setTimeLabel(string time)
	{
		// The caller formats the time; the label just shows the string.
		labelTitleTimeCounter.text = time;
	}
	
	public void setExercicesLabel(string countQuestion)
	{
		labelTitleExercicesCounter.text = countQuestion;
	}


	//****************** TestPanel Elements methods ******************	
	//Setup Options button functions
	public void ConfigureTestOptions(GameObject parent, string optionAMethod, string optionBMethod, string optionCMethod, string optionDMethod)
	{
		// Each option A to D gets its own handler name on the same parent.
		setupButtonSendMessage(TestOptionA, parent, optionAMethod);
		setupButtonSendMessage(TestOptionB, parent, optionBMethod);
		setupButtonSendMessage(TestOptionC, parent, optionCMethod);
		setupButtonSendMessage(TestOptionD, parent, optionDMethod);

	}
	
	/// <summary>
	/// Default look of all four options: a background tint with alpha 25 of 255, about 10 percent
	/// opacity, and the same label colour PressTestOption uses.
	/// </summary>
	private void resetTestOptions()
	{
		Color32 blueButtonBackGroundColor =	new Color32(104,153,204,25);
		//Background reset color
		switchColorBarButton (TestBackgroundA, blueButtonBackGroundColor);
		switchColorBarButton (TestBackgroundB, blueButtonBackGroundColor);
		switchColorBarButton (TestBackgroundC, blueButtonBackGroundColor);
		switchColorBarButton (TestBackgroundD, blueButtonBackGroundColor);
		
		Color32 blueColorLabel= new Color32(0,202,147,255);

		labelTitleTestOptionA.color = blueColorLabel;
		labelTitleTestOptionB.color = blueColorLabel;
		labelTitleTestOptionC.color = blueColorLabel;
		labelTitleTestOptionD.color = blueColorLabel;
	}

	/// <summary>
	/// Resets all four options first, so at most one stays highlighted. Only the background visibly
	/// changes, to alpha 51 (20 percent), since the label colour equals the reset colour.
	/// </summary>
	public void PressTestOption(QuizActivity.TestButtons tButton)
	{
		resetTestOptions();
		Color32 blueButtonBackGroundColor =	new Color32(46,161,255,51);
		Color32 blueColorLabel= new Color32(0,202,147,255);
		switch(tButton)
		{
		case QuizActivity.TestButtons.OptionA:
			switchColorBarButton (TestBackgroundA, blueButtonBackGroundColor);
			labelTitleTestOptionA.color = blueColorLabel;
			break;
			
		case QuizActivity.TestButtons.OptionB:
			switchColorBarButton (TestBackgroundB, blueButtonBackGroundColor);
			labelTitleTestOptionB.color = blueColorLabel;
			break;

		case QuizActivity.TestButtons.OptionC:
			switchColorBarButton (TestBackgroundC, blueButtonBackGroundColor);
			labelTitleTestOptionC.color = blueColorLabel;
			break;
			
		case QuizActivity.TestButtons.OptionD:
			switchColorBarButton (TestBackgroundD, blueButtonBackGroundColor);
			labelTitleTestOptionD.color = blueColorLabel;
			break;
			
		}
	}
	
	/// <summary>
	/// Marks one option green without resetting the others, so tints already on the other options
	/// remain.
	/// </summary>
	public void correctcTestAnswer(QuizActivity.TestButtons tButton)
	{
		Color32 correctGreenColor = new Color32(93,216,22,51);
		Color32 correctGreenColorLabel = new Color32(93,216,22,255);
		switch(tButton)
		{
		case QuizActivity.TestButtons.OptionA:
			switchColorBarButton (TestBackgroundA, correctGreenColor);
			labelTitleTestOptionA.color = correctGreenColorLabel;
			break;
			
		case QuizActivity.TestButtons.OptionB:
			switchColorBarButton (TestBackgroundB, correctGreenColor);
			labelTitleTestOptionB.color = correctGreenColorLabel;
			break;
			
		case QuizActivity.TestButtons.OptionC:
			switchColorBarButton (TestBackgroundC, correctGreenColor);
			labelTitleTestOptionC.color = correctGreenColorLabel;
			break;
			
		case QuizActivity.TestButtons.OptionD:
			switchColorBarButton (TestBackgroundD, correctGreenColor);
			labelTitleTestOptionD.color = correctGreenColorLabel;
			break;
			
		}
	}
	
	/// <summary>
	/// Paints the correct option green first, then the chosen wrong one red; if both arguments name
	/// the same option, red is applied last and wins.
	/// </summary>
	public void wrongTestAnswer(QuizActivity.TestButtons tButtonCorrect,QuizActivity.TestButtons tButtonWrong)
	{
		correctcTestAnswer(tButtonCorrect);
		Color32 wrongRedColor = new Color32(244,0,0,51);
		Color32 wrongRedColorLabel = new Color32(255,39,39,255);
		switch(tButtonWrong)
		{
		case QuizActivity.TestButtons.OptionA:
			switchColorBarButton (TestBackgroundA, wrongRedColor);
			labelTitleTestOptionA.color = wrongRedColorLabel;
			break;
			
		case QuizActivity.TestButtons.OptionB:
			switchColorBarButton (TestBackgroundB, wrongRedColor);
			labelTitleTestOptionB.color = wrongRedColorLabel;
			break;

		case QuizActivity.TestButtons.OptionC:
			switchColorBarButton (TestBackgroundC, wrongRedColor);
			labelTitleTestOptionC.color = wrongRedColorLabel;
			break;

		case QuizActivity.TestButtons.OptionD:
			switchColorBarButton (TestBackgroundD, wrongRedColor);
			labelTitleTestOptionD.color = wrongRedColorLabel;
			break;
			
		}
	}

	//Logic Test Methods
	public void configureTestQuestion(string question, string optionA, string optionB, string optionC, string optionD)
	{
		// Sets text only; option colours keep their last state, so Clear restores the default look
		// between questions.
		labelTitleTesQuestion.text=question;
		labelTitleTestOptionA.text=optionA;
		labelTitleTestOptionB.text=optionB;
		labelTitleTestOptionC.text=optionC;
		labelTitleTestOptionD.text=optionD;
	}
	
	public void showTestPanel(bool show)
	{
		TestPanel.SetActive(show);
	}

	//****************** True False Panel Elements methods ******************	
	//Setup Options button functions
	public void ConfigureTrueFalseOptions(GameObject parent, 	string true1MethodButton, string false1MethodButton,
	                                      string true2MethodButton, string false2MethodButton,
	                                      string true3MethodButton, string false3MethodButton,
	                                      string true4MethodButton, string false4MethodButton)
	{
		
		// Each of the four rows gets separate true and false handler names, all sent to the same
		// parent.
		selectTrueButtonQ1.target= parent;
		selectTrueButtonQ1.message=true1MethodButton;
		selectFalseButtonQ1.target= parent;
		selectFalseButtonQ1.message=false1MethodButton;

		selectTrueButtonQ2.target= parent;
		selectTrueButtonQ2.message=true2MethodButton;
		selectFalseButtonQ2.target= parent;
		selectFalseButtonQ2.message=false2MethodButton;

		selectTrueButtonQ3.target= parent;
		selectTrueButtonQ3.message=true3MethodButton;
		selectFalseButtonQ3.target= parent;
		selectFalseButtonQ3.message=false3MethodButton;
		
		selectTrueButtonQ4.target= parent;
		selectTrueButtonQ4.message=true4MethodButton;
		selectFalseButtonQ4.target= parent;
		selectFalseButtonQ4.message=false4MethodButton;
		
	}
	
	//Logic True False Methods
	public void configureTrueFalseQuestion(string question1, string question2, string question3,string question4)
	{
		// All four rows get new text, then each row is reset so no selection or solution marker
		// carries over from the previous set.
		labelTitleQuestion1.text=question1;
		labelTitleQuestion2.text=question2;
		labelTitleQuestion3.text=question3;
		labelTitleQuestion4.text=question4;

		resetQuestionTest(0);
		resetQuestionTest(1);
		resetQuestionTest(2);
		resetQuestionTest(3);
	}
	
	public void showTrueFalsePanel(bool show)
	{
		TrueFalsePanel.SetActive(show);
	}
	
	/// <summary>
	/// The sprites are looked up by child name on every call. idQuestion must be 0 to 3; any other
	/// value leaves both sprites null and the spriteName assignment throws a
	/// NullReferenceException.
	/// </summary>
	public void selectQuestionTest(QuizActivity.TrueFalseState state, int idQuestion )
	{

		UISprite selectBarTrue=null;
		UISprite selectBarFalse=null;
		
		if(idQuestion==0)
		{
			selectBarTrue = WidgetQuestion1.transform.FindChildByName("selectBarTrue").GetComponent<UISprite>();
			selectBarFalse = WidgetQuestion1.transform.FindChildByName("selectBarFalse").GetComponent<UISprite>();
		}
		else if(idQuestion==1)
		{
			selectBarTrue = WidgetQuestion2.transform.FindChildByName("selectBarTrue").GetComponent<UISprite>();
			selectBarFalse = WidgetQuestion2.transform.FindChildByName("selectBarFalse").GetComponent<UISprite>();
		}
		else if(idQuestion==2)
		{
			selectBarTrue = WidgetQuestion3.transform.FindChildByName("selectBarTrue").GetComponent<UISprite>();
			selectBarFalse = WidgetQuestion3.transform.FindChildByName("selectBarFalse").GetComponent<UISprite>();
		}
		else if(idQuestion==3)
		{
			selectBarTrue = WidgetQuestion4.transform.FindChildByName("selectBarTrue").GetComponent<UISprite>();
			selectBarFalse = WidgetQuestion4.transform.FindChildByName("selectBarFalse").GetComponent<UISprite>();
		}

		// One bar gets T-F-selected and the other T-F; e.g. state False with idQuestion 1 marks
		// row 2's false bar. A state other than True or False leaves both sprites as they were.
		if(state==QuizActivity.TrueFalseState.True)
		{
			selectBarTrue.spriteName = "T-F-selected";
			selectBarFalse.spriteName = "T-F";
		}
		else if(state==QuizActivity.TrueFalseState.False)
		{
			selectBarTrue.spriteName = "T-F";
			selectBarFalse.spriteName = "T-F-selected";	
		}
		

	}
	
	/// <summary>
	/// Grades one row: the caller supplies the sprite names for both bars, and isCorrect picks
	/// which solution marker is shown while the other is hidden. Same 0 to 3 range as
	/// selectQuestionTest.
	/// </summary>
	public void correctQuestionTest(int idQuestion, bool isCorrect, string nameSpriteTrueOption, string nameSpriteFalseOption)
	{
		
		UISprite selectBarTrue=null;
		UISprite selectBarFalse=null;
		GameObject solutionCorrect= null;
		GameObject solutionWrong = null;

		if(idQuestion==0)
		{
			selectBarTrue = WidgetQuestion1.transform.FindChildByName("selectBarTrue").GetComponent<UISprite>();
			selectBarFalse = WidgetQuestion1.transform.FindChildByName("selectBarFalse").GetComponent<UISprite>();
			solutionCorrect= Question1.transform.FindChildByName("solutionCorrect").gameObject;
			solutionWrong= Question1.transform.FindChildByName("solutionWrong").gameObject;
		}
		else if(idQuestion==1)
		{
			selectBarTrue = WidgetQuestion2.transform.FindChildByName("selectBarTrue").GetComponent<UISprite>();
			selectBarFalse = WidgetQuestion2.transform.FindChildByName("selectBarFalse").GetComponent<UISprite>();
			solutionCorrect= Question2.transform.FindChildByName("solutionCorrect").gameObject;
			solutionWrong= Question2.transform.FindChildByName("solutionWrong").gameObject;
		}
		else if(idQuestion==2)
		{
			selectBarTrue = WidgetQuestion3.transform.FindChildByName("selectBarTrue").GetComponent<UISprite>();
			selectBarFalse = WidgetQuestion3.transform.FindChildByName("selectBarFalse").GetComponent<UISprite>();
			solutionCorrect= Question3.transform.FindChildByName("solutionCorrect").gameObject;
			solutionWrong= Question3.transform.FindChildByName("solutionWrong").gameObject;
		}
		else if(idQuestion==3)
		{
			selectBarTrue = WidgetQuestion4.transform.FindChildByName("selectBarTrue").GetComponent<UISprite>();
			selectBarFalse = WidgetQuestion4.transform.FindChildByName("selectBarFalse").GetComponent<UISprite>();
			solutionCorrect= Question4.transform.FindChildByName("solutionCorrect").gameObject;
			solutionWrong= Question4.transform.FindChildByName("solutionWrong").gameObject;
		}
		
		selectBarTrue.spriteName =nameSpriteTrueOption;
		selectBarFalse.spriteName=nameSpriteFalseOption;

		//Corrects
		if (isCorrect) 
		{
			solutionCorrect.SetActive (true);
			solutionWrong.SetActive (false);
		} 
		else 
		{
			solutionCorrect.SetActive(false);
			solutionWrong.SetActive(true);
		}
		
	}
	
	/// <summary>
	/// Returns one row to its unanswered look: both bars T-F and neither solution marker active.
	/// Same 0 to 3 range as above.
	/// </summary>
	public void resetQuestionTest(int idQuestion)
	{
		UISprite selectBarTrue=null;
		UISprite selectBarFalse=null;
		GameObject solutionCorrect= null;
		GameObject solutionWrong = null;
		
		if(idQuestion==0)
		{
			selectBarTrue = WidgetQuestion1.transform.FindChildByName("selectBarTrue").GetComponent<UISprite>();
			selectBarFalse = WidgetQuestion1.transform.FindChildByName("selectBarFalse").GetComponent<UISprite>();
			solutionCorrect= Question1.transform.FindChildByName("solutionCorrect").gameObject;
			solutionWrong= Question1.transform.FindChildByName("solutionWrong").gameObject;
		}
		else if(idQuestion==1)
		{
			selectBarTrue = WidgetQuestion2.transform.FindChildByName("selectBarTrue").GetComponent<UISprite>();
			selectBarFalse = WidgetQuestion2.transform.FindChildByName("selectBarFalse").GetComponent<UISprite>();
			solutionCorrect= Question2.transform.FindChildByName("solutionCorrect").gameObject;
			solutionWrong= Question2.transform.FindChildByName("solutionWrong").gameObject;
		}
		else if(idQuestion==2)
		{
			selectBarTrue = WidgetQuestion3.transform.FindChildByName("selectBarTrue").GetComponent<UISprite>();
			selectBarFalse = WidgetQuestion3.transform.FindChildByName("selectBarFalse").GetComponent<UISprite>();
			solutionCorrect= Question3.transform.FindChildByName("solutionCorrect").gameObject;
			solutionWrong= Question3.transform.FindChildByName("solutionWrong").gameObject;
		}
		else if(idQuestion==3)
		{
			selectBarTrue = WidgetQuestion4.transform.FindChildByName("selectBarTrue").GetComponent<UISprite>();
			selectBarFalse = WidgetQuestion4.transform.FindChildByName("selectBarFalse").GetComponent<UISprite>();
			solutionCorrect= Question4.transform.FindChildByName("solutionCorrect").gameObject;
			solutionWrong= Question4.transform.FindChildByName("solutionWrong").gameObject;
		}
		
		selectBarTrue.spriteName ="T-F";
		selectBarFalse.spriteName="T-F";

		solutionCorrect.SetActive(false);
		solutionWrong.SetActive(false);		
	}

	//UI Pop up mechanics
	public void ShowTimeOutPopUp(bool show)
	{//manda a mostrar el mensaje de tiempo agotado
		// TimeOutPopUp is already a GameObject, so .gameObject returns the object itself.
		TimeOutPopUp.gameObject.SetActive(show);
	}


	public void ShowResulPopUp(bool show)
	{//manda a mostrar los resultados
		ResultPopUp.SetActive(show);
		// The clock in Update runs only while the result popup is visible.
		updatePanelTime=show;
	}
	
	public void setResultPopUp(int correct,	int wrong,int points,string time,string percent)
	{//terminado el ejercicio y se calculo el resultado, se cargan los datos en las etiquetas del panel de resultados

		// Counts are shown as plain integers; time and percent arrive already formatted.
		labelTotalCorrect.text = correct.ToString();
		labelTotalWrong.text= wrong.ToString();
		labelTotalPoints.text= points.ToString();
		labelTotalTime.text= time;
		labelTotalPercentage.text = percent;


		//Hide all panels
		TestPanel.SetActive(false);
		// Hides the quiz content but neither opens ResultPopUp nor touches BarMenu, so the caller
		// follows with ShowResulPopUp(true).
		TrueFalsePanel.SetActive(false);
		Control.SetActive (false);
		CheckButton.SetActive(false);
		CheckButton2.SetActive(false);

	}
	
}
