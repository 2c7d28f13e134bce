/*
 * Runs one matching quiz at a time. initAsociatonQuiz stores the question type, opens the activity
 * and shows that type's panel on QuizAsociationGUI. CheckAnswer sends the answer to the GUI
 * checker for the same type and then locks the next and previous buttons. The type stays set until
 * finish resets it to None, and Awake puts this activity on ActivityManager's exception list.
 */
using UnityEngine;

public class AsociationQuizActivity : Activity
{
	/// <summary>
	/// None is the value finish leaves behind; with None, every switch below matches no case, no
	/// panel opens and CheckAnswer returns false.
	/// </summary>
	public enum AsociationTypeQuestion
	{
		None = 0,
		PLANETS_NAME,
		EARTH_LAYERS,
		MOON_PHASES,
		PLANETS_ORDER,
		PLANETS_COMPOSITION,
		CELEST_BODY
	}
	
	protected static Activity _instance = null;
	private QuizAsociationGUI _quizAsociationGUI = null;
	
	public AsociationTypeQuestion _asociationQuestionType;

	/// <summary>
	/// Set by CheckAnswer and cleared by each new quiz; while it is true, next and previous do
	/// nothing.
	/// </summary>
	public bool _isChecked = false;

	public static AsociationQuizActivity instance
	{
		get {
			return (AsociationQuizActivity) getInstanceFromParent("AsociationQuizActivity", ref _instance);
		}
	}
	
	
	void Awake()
	{
		_quizAsociationGUI = GameObject.Find("/UI Root/Camera/AsociationQuizGUI").GetComponent<QuizAsociationGUI>();
		// The handlers are passed as strings, so these names must stay equal to nextButtonMethod
		// and previousButtonMethod.
		_quizAsociationGUI.ConfigureButtons(gameObject, "nextButtonMethod", "previousButtonMethod");
		ActivityManager.getInstance().addActivityToExceptionList(this);
	}


	public override bool init()
	{
		if(!base.init())
		{
			return false;
		}

		_quizAsociationGUI.show();

		unfreeze();
		
		setState = Activity.State.OPENED;
		
		return true;
	}
	
	public override bool finish()
	{
		if(!base.finish())
		{
			return false;
		}

		_quizAsociationGUI.hide ();
		finishCurrentExercice();
		_asociationQuestionType = AsociationTypeQuestion.None;

		freeze();
		
		setState = Activity.State.CLOSED;
		
		return true;
	}
	
	
	/// <summary>
	/// Type and flag are stored before init. If init fails, they remain set but no panel is shown.
	/// </summary>
	public void initAsociatonQuiz(AsociationTypeQuestion typeQuestion)
	{
		_asociationQuestionType = typeQuestion;
		_isChecked = false;

		if(init())
		{
			switch (_asociationQuestionType)
			{
			case AsociationTypeQuestion.PLANETS_NAME:
				_quizAsociationGUI.showPlanetsNamePanel(true);
				break;
			case AsociationTypeQuestion.EARTH_LAYERS:
				// Only the Earth layers quiz also starts the LabelActivity before showing its
				// panel.
				LabelActivity.getInstance().init();
				_quizAsociationGUI.showEarthLayersPanel(true);
				break; 
			case AsociationTypeQuestion.MOON_PHASES:
				_quizAsociationGUI.showMoonPhasesPanel(true);
				break;
			case AsociationTypeQuestion.PLANETS_ORDER:
				_quizAsociationGUI.showPlanetsOrderPanel(true);
				break;
			case AsociationTypeQuestion.PLANETS_COMPOSITION:
				_quizAsociationGUI.showPlanetsCompositionPanel(true);
				break;
			case AsociationTypeQuestion.CELEST_BODY:
				_quizAsociationGUI.showCelestBodyPanel(true);
				break;
			}
		}
	}
	
	/// <summary>
	/// Always marks the quiz as checked, even for None, which returns false; after that, navigation
	/// stays locked until the next initAsociatonQuiz.
	/// </summary>
	public bool CheckAnswer()
	{
		bool bCorrect = false;
		_isChecked = true;

		switch (_asociationQuestionType)
		{
		case AsociationTypeQuestion.PLANETS_NAME:
			bCorrect = checkPlanetsName();
			break;
		case AsociationTypeQuestion.EARTH_LAYERS:
			bCorrect = checkEarthLayers();
			break;
		case AsociationTypeQuestion.MOON_PHASES:
			bCorrect = checkAnswerMoonPhases();
			break;
		case AsociationTypeQuestion.PLANETS_ORDER:
			bCorrect = checkPlanetsOrder();
			break;
		case AsociationTypeQuestion.PLANETS_COMPOSITION:
			bCorrect = checkPlanetsComposition();
			break;
		case AsociationTypeQuestion.CELEST_BODY:
			bCorrect = checkCelestBody();
			break;
		}

		return bCorrect;
	}
	
	private bool checkAnswerMoonPhases()
	{
		return _quizAsociationGUI.checkPhashes();
	}

	private bool checkPlanetsName()
	{
		return _quizAsociationGUI.checkPlanetsNames();
	}

	private bool checkPlanetsOrder()
	{
		return _quizAsociationGUI.checkPlanetsOrder();
	}

	private bool checkPlanetsComposition()
	{
		return _quizAsociationGUI.checkPlanetsComposition();
	}

	private bool checkCelestBody()
	{
		return _quizAsociationGUI.checkCelestBody();
	}

	private bool checkEarthLayers()
	{
		return _quizAsociationGUI.checkEarthLayers();
	}
	
	/// <summary>
	/// Ignored once the answer is checked, so the checked arrangement cannot be changed by moving
	/// between items.
	/// </summary>
	public void nextButtonMethod()
	{
		if (!_isChecked) 
		{
			_quizAsociationGUI.nextPlanet ();
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0.0f, false, 1.0f);
		}
	}
	
	public void previousButtonMethod()
	{
		if (!_isChecked) 
		{
			_quizAsociationGUI.previousPlanet ();
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0.0f, false, 1.0f);
		}
	}

	/// <summary>
	/// Only order, composition and celestial body quizzes have a finish step; every other type,
	/// None included, does nothing here.
	/// </summary>
	public void finishCurrentExercice()
	{
		switch (_asociationQuestionType)
		{
		case AsociationTypeQuestion.PLANETS_ORDER:
			_quizAsociationGUI.finishPlanetsOrderQuestion();
			break;
		case AsociationTypeQuestion.PLANETS_COMPOSITION:
			_quizAsociationGUI.finishPlanetsCompositionQuestion();
			break;
		case AsociationTypeQuestion.CELEST_BODY:
			_quizAsociationGUI.finishCelesBodyQuestion();
			break;
		}
	}
}
