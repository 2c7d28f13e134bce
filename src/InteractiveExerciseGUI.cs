/*
 * Screen for a timed quiz exercise. Awake anchors the panel to the UI root and hides it, and every
 * show clears the answer feedback, the time-out popup and the result popup. The caller drives
 * everything else. ConfigureButtons routes four buttons to methods on one object, and the Setup
 * methods fill the description, counter and time. ShowAnswer, ShowTimeOut and the
 * Show/HideCommonElements pair swap what is visible. ShowResultPopup shows the final tally and
 * starts the clock that Update refreshes.
 */
using UnityEngine;

public class InteractiveExerciseGUI : Gui {
	[Header("COMMON ELEMENTS")]
	public ButtonSendMessage BackButton;
	public ButtonSendMessage CorrectExerciseButton;
	public GameObject ControlObject;
	public GameObject DescExercise;
	public UILabel LabelCorrectExerciseButton;
	public UILabel LabelDescExercise;
	public GameObject CorrectAnswer;
	public UILabel LabelCorrectAnswer;
	public GameObject IncorrectAnswer;
	public UILabel LabelIncorrectAnswer;
	public UILabel LabelNumberQuestions;
	public UILabel LabelTime;
    public GameObject ObjectTimeOutPopup;
    public UILabel labelTimeOutPopup;

    [Header("ELEMENTS POPUP RESULT")]
    public GameObject ObjectResultPopup;
    public UILabel titleResultPopup;
    public UILabel titleCorrectAnswer;
    public UILabel descCorrectAnswer;
    public UILabel titleWrongAnswer;
    public UILabel descWrongAnswer;
    public UILabel titleTimer;
    public UILabel descTimer;
    public ButtonSendMessage ButtonNewExercise;
    public UILabel titleButtonNewExercise;
    public ButtonSendMessage ButtonRetryExercise;
    public UILabel titleButtonRetryExercise;

    public UILabel TimePanel;
    /// <summary>
    /// Set only by ShowResultPopup and cleared by HideResultPopup, which show also calls; it gates
    /// the clock in Update.
    /// </summary>
    bool updatePanelTime;

    protected override void Awake () {
		base.Awake ();
		GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject).gameObject, 0, 0, 0, 0);
		hide();
	}

	public override void show() {
		base.show ();
        HideAnswer();
        HideTimeOut();
        HideResultPopup();
	}

	public override void hide() {
		base.hide ();
	}

	public override void refresh (){
		base.refresh();
	}

    void Update()
    {
        if (updatePanelTime)
        {
            // Rewrites the device's local time of day every frame in 24-hour form, for example
            // 14:05:09. This is separate from the exercise timer, which arrives as preformatted
            // text.
            TimePanel.text = System.DateTime.Now.ToString("HH:mm:ss");
        }
    }

    void setupButtonSendMessage(GameObject gameObj, GameObject parent, string nameMethod)
	{
		ButtonSendMessage _buttonSend = gameObj.GetComponent<ButtonSendMessage>();
		_buttonSend.target = parent;
		_buttonSend.message = nameMethod;
	}

	/// <summary>
	/// Writes the serialized ButtonSendMessage fields directly, so each of the four buttons gets
	/// parent as target and its own method name; a later call replaces all four.
	/// </summary>
	public void ConfigureButtons(GameObject parent, string CorrectExerciseMethod, string back, string newExercise, string retryExercise){
		CorrectExerciseButton.target = parent;
		CorrectExerciseButton.message = CorrectExerciseMethod;

		BackButton.target = parent;
		BackButton.message = back;

        ButtonNewExercise.target = parent;
        ButtonNewExercise.message = newExercise;

        ButtonRetryExercise.target = parent;
        ButtonRetryExercise.message = retryExercise;

    }

	public void SetupDescExercise(string text)
	{
		LabelDescExercise.text = text;
		LabelDescExercise.gameObject.SetActive(true);
	}

	public void SetupTitleButtonCorrect(string titleButton)
	{
		LabelCorrectExerciseButton.text = titleButton;
	}

	public void HideAnswer()
	{
		CorrectAnswer.SetActive(false);
		IncorrectAnswer.SetActive(false);
	}

	public void ShowAnswer(bool correct)
	{
		// Exactly one feedback object stays active, and its text is looked up again on each call.
		// The description label is hidden so the feedback takes its place; SetupDescExercise turns
		// it back on.
		if (correct) 
		{
			CorrectAnswer.SetActive(true);
			IncorrectAnswer.SetActive(false);
			LabelCorrectAnswer.text = Language.Get("correctAnswer", "SolarySystemGeneral");
		} 
		else
		{
			CorrectAnswer.SetActive(false);
			IncorrectAnswer.SetActive(true);
			LabelIncorrectAnswer.text = Language.Get("incorrectAnswer", "SolarySystemGeneral");
		}
		LabelDescExercise.gameObject.SetActive(false);
	}

	public void SetupNumberQuestions(int currentQ, int maxQuestions)
	{
		// Example: 3 and 10 give "3/10"; values are shown as given, with no range check.
		LabelNumberQuestions.text = currentQ.ToString()+"/"+maxQuestions.ToString();
	}

    public void SetupTime(string time)
	{
		LabelTime.text = time;
	}

    public void ShowTimeOut()
    {
        // The description block is hidden too, and HideTimeOut does not restore it;
        // ShowCommonElements is what turns it back on.
        ObjectTimeOutPopup.SetActive(true);
		DescExercise.SetActive(false);
        labelTimeOutPopup.text = Language.Get("timeOutTitle", "SolarySystemGeneral");
    }

    public void HideTimeOut()
    {
        ObjectTimeOutPopup.SetActive(false);
    }

	public void ShowCommonElements()
	{
		CorrectExerciseButton.gameObject.SetActive(true);
		ControlObject.SetActive(true);
		DescExercise.SetActive(true);
	}

	public void HideCommonElements()
	{
		CorrectExerciseButton.gameObject.SetActive(false);
		ControlObject.SetActive(false);
		DescExercise.SetActive(false);
	}

    /// <summary>
    /// Counts are printed as given and the timer is shown as text the caller already formatted; the
    /// wall clock in Update starts here.
    /// </summary>
    public void ShowResultPopup(int numberCorrect, int numberWrong, string timer)
    {
        ObjectResultPopup.SetActive(true);
        this.titleResultPopup.text = Language.Get("ratingTitle", "SolarySystemGeneral");
        this.titleCorrectAnswer.text = Language.Get("correctAnswersTitle", "SolarySystemGeneral");
        this.descCorrectAnswer.text = numberCorrect.ToString();
        
        this.titleWrongAnswer.text = Language.Get("wrongAnswersTitles", "SolarySystemGeneral");
        this.descWrongAnswer.text = numberWrong.ToString();
       
        this.titleTimer.text = Language.Get("timeTitle", "SolarySystemGeneral");
        this.descTimer.text = timer;

        this.titleButtonNewExercise.text = Language.Get("acceptButton", "SolarySystemGeneral");
        this.titleButtonRetryExercise.text = Language.Get("retryExerciseButton", "SolarySystemGeneral");

        updatePanelTime = true;
    }

    public void HideResultPopup()
    {
        ObjectResultPopup.SetActive(false);
        updatePanelTime = false;
    }
}
