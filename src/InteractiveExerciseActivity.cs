/*
 * Runs a timed five-question quiz on either Moon phases and eclipses or Earth seasons and
 * day/night, then scores the answers and awards insignias. initInteractiveExercise resets the
 * counters, builds shuffled question lists for the chosen type, shows the first question and
 * starts the CountdownTimer coroutine. One shared button then cycles through the check, next and
 * finish states in checkButton. Grading compares stored expected keys with the user's selection,
 * which arrives through SetPhaseKey/SetEclipseKey or is read from the draggable Earth objects.
 * When the timer runs out, it blocks interaction and calls checkButton itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InteractiveExerciseActivity : Activity
{
	/// <summary>
	/// Passed by ref to getInstanceFromParent, which can fill it the first time instance is read.
	/// </summary>
	protected static Activity _instance;

	public static InteractiveExerciseActivity instance
	{
		get { return (InteractiveExerciseActivity) InteractiveExerciseActivity.getInstanceFromParent("InteractiveExerciseActivity", ref _instance); }
	}
		
	public enum InteractiveExerciseType
	{
		NONE_INTERACTIVE = 0,
		MOON_INTERACTIVE,
		EARTH_INTERACTIVE
	}

	private InteractiveExerciseGUI _interactiveExerciseGUI;
	/// <summary>
	/// Each question list built in initEarthExercise and initInteractiveMoon has exactly five
	/// entries, so this must not exceed five or the list indexing will throw.
	/// </summary>
	private int _maxNumberQ = 5;
	/// <summary>
	/// Seconds allowed per question; _currentTime is reset to this for every question.
	/// </summary>
	private int _totalTime = 90;

	/// <summary>
	/// Index into _listQuestionEarth or _listQuestionMoon; it advances only when an answer is
	/// checked.
	/// </summary>
	private int _indexNumberQ = 0;
	private int _numberCorrect = 0;
	private int _numberIncorrect = 0;
	public InteractiveExerciseType _exerciseType = InteractiveExerciseType.MOON_INTERACTIVE;

	private Transform _systemObject;

	public enum TypeCheckButton
	{
		CHECK_BUTTON = 0,
		NEXT_BUTTON,
		FINISH_BUTTON
	}

	/// <summary>
	/// Decides what the shared check button does on its next press.
	/// </summary>
	private TypeCheckButton _typeCheckButton;
	/// <summary>
	/// Seconds left on the current question, decremented once per second by CountdownTimer.
	/// </summary>
	private int _currentTime;
	/// <summary>
	/// Time summed over all answered questions and shown in the result popup.
	/// </summary>
	private int _spendTime;

	//interactive Moon
	private List<int> _listQuestionMoon;
	private PhasesMoonInteraction _phasesMoon;
	private string _phaseMoonKey;
	/// <summary>
	/// Index into _listPhasesMoon; it advances only when a phase question is shown, so it counts
	/// phase questions rather than all questions.
	/// </summary>
	private int _idPhaseMoonKey = 0;
	private string _phaseSelected; //key phase moon selected by user

	private List<int>_listPhasesMoon;
	private string _eclipseMoonKey;
	private string _ecliseMoonSelected; // key eclipse moon selected by user
	private PhasesMoonInteraction _eclipsesMoon;
	

	//intractive Earth
	private List<int> _listQuestionEarth;

	//Season
	private DragRoundPlanet _seasonsDrag;
	private GameObject _seasonsObject;
	/// <summary>
	/// Localization keys indexed as [period, hemisphere], where the first index follows
	/// TYPEPERIODSEASON order and the second follows HEMISPHERE order; they are filled in
	/// initSeasonsEarth.
	/// </summary>
	private string[,] _answerSeason = new string[4, 2];
	private enum HEMISPHERE
	{
		NORTH_H,
		SOUTH_H
	}

	private enum TYPEPERIODSEASON
	{
		MARCH_21,
		JUNE_21,
		SEPTEMBER_23,
		DECEMBER_21
	}

	/// <summary>
	/// Chosen at random in getQuestionSeason and read again by isAnswerCorrectEarth, so grading
	/// uses the same hemisphere that was asked.
	/// </summary>
	private HEMISPHERE _currentHemisphereSeason;

	/// <summary>
	/// Shuffled period indices into _answerSeason, consumed in order through _indexQSeason.
	/// </summary>
	private List<int> _lQuestionsS;
	private int _indexQSeason = 0;

	//Day and Night
	private GameObject _earthDayNight;
	private Transform _earthInnerDayNight;
	private CelestInteraction _earthDayNightInteraction;
	private GameObject _sunDayNight;

	public enum TYPECONTINENT
	{
		AMERICAN = 0,
		EUROPE,
		AFRICA,
		ASIA
	}

	/// <summary>
	/// Shuffled TYPECONTINENT values, consumed in order through _indexQDayNight.
	/// </summary>
	private List<int> _lQuestionsContinent;
	private int _indexQDayNight = 0;

	private void Awake()
	{
		_interactiveExerciseGUI = GameObject.Find("/UI Root/Camera/InteractiveExercise").GetComponent<InteractiveExerciseGUI>();
		// The button names passed here are the names of this class's handler methods.
		_interactiveExerciseGUI.ConfigureButtons(gameObject, "checkButton", "backButton", "newExerciseButton", "retryExerciseButton");
	
		_systemObject = GameObject.Find("/Systems").transform;
		_phasesMoon = _systemObject.FindChildByName("MoonPhase").GetComponent<PhasesMoonInteraction>();
		_eclipsesMoon = _systemObject.FindChildByName("Eclipses").GetComponent<PhasesMoonInteraction>();
	}

	public override bool init()
	{
		if (!base.init())
			return false;

		// finish removes this handler, so init and finish must be called in pairs to avoid
		// subscribing twice.
		ActivityManager.getInstance().OnBackRequestTrigger += backButton;
		_interactiveExerciseGUI.show();
		_interactiveExerciseGUI.HideAnswer();

		_phasesMoon.OrbitPoints.SetActive(true);
		_eclipsesMoon.OrbitPoints.SetActive(true);

		_interactiveExerciseGUI.ShowCommonElements();

		unfreeze();

		// CountdownTimer only counts down while the state is OPENED.
		setState = State.OPENED;

		return true;
	}

	public override bool finish()
	{
		if (!base.finish())
			return false;

		ActivityManager.getInstance().OnBackRequestTrigger -= backButton;

		_interactiveExerciseGUI.hide();

		// The Earth objects are destroyed here, so the next Earth exercise instantiates them again
		// from Resources.
		unloadDayNightEarth();
	
		if (_seasonsObject != null)
		{
			GameObject.Destroy(_seasonsObject);
			_seasonsObject = null;
			_seasonsDrag = null;
		}

		_phasesMoon.Finish();
		_eclipsesMoon.Finish();

		_exerciseType = InteractiveExerciseType.NONE_INTERACTIVE;

		// Stopping by string name only affects coroutines started by name, which matches the
		// StartCoroutine("CountdownTimer") calls.
		StopCoroutine("CountdownTimer");

		freeze();

		setState = State.CLOSED;

		return true;
	}

	public void initInteractiveExercise(InteractiveExerciseType typeExercise)
	{
		_indexNumberQ = 0;
		_numberCorrect = 0;
		_numberIncorrect = 0;

		_typeCheckButton = TypeCheckButton.CHECK_BUTTON;
		_interactiveExerciseGUI.SetupTitleButtonCorrect(Language.Get("checkButton", "SolarySystemGeneral").ToUpper());

		// The display is 1-based, so the first question reads as 1 of 5.
		_interactiveExerciseGUI.SetupNumberQuestions(_indexNumberQ + 1, _maxNumberQ);

		_currentTime = _totalTime;
		_spendTime = 0;
		_interactiveExerciseGUI.SetupTime(QuizManager.ParseTime(_currentTime));

		_exerciseType = typeExercise;

		// For NONE_INTERACTIVE nothing is built, and showQuestion then adds no type-specific
		// content.
		switch (_exerciseType)
		{
			case InteractiveExerciseType.EARTH_INTERACTIVE :
				initEarthExercise();
				break;

			case InteractiveExerciseType.MOON_INTERACTIVE :
				initInteractiveMoon();
				break;
		}

		showQuestion();
		StartCoroutine("CountdownTimer");
	}

	private void checkButton()
	{
		// The countdown is stopped first, so a manual press and a timeout cannot both advance the
		// same question.
		StopCoroutine("CountdownTimer");

		switch (_typeCheckButton)
		{
			case TypeCheckButton.CHECK_BUTTON :
				if (checkAnswer())
				{					
					SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_correct);
					_interactiveExerciseGUI.ShowAnswer(true);
					_numberCorrect++;
				}
				else
				{
					SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_wrong);
					_interactiveExerciseGUI.ShowAnswer(false);

					_numberIncorrect++;
				}
					
				_indexNumberQ++;

				// For example, answering with 62 seconds left adds 90 - 62 = 28. On a timeout,
				// _currentTime is 0, so the full 90 is added. The clamp keeps the value within
				// 0..90.
				int spendT = Mathf.Clamp(_totalTime - _currentTime, 0, _totalTime);
				_spendTime += spendT;

				// After the fifth check, _indexNumberQ is 5, and the button switches to finish
				// instead of next.
				if (_indexNumberQ == _maxNumberQ)
				{
					_typeCheckButton = TypeCheckButton.FINISH_BUTTON;
					_interactiveExerciseGUI.SetupTitleButtonCorrect(Language.Get("endExerciseButton", "SolarySystemGeneral").ToUpper());
				}
				else
				{
					_typeCheckButton = TypeCheckButton.NEXT_BUTTON;
					_interactiveExerciseGUI.SetupTitleButtonCorrect(Language.Get("nextButton", "SolarySystemGeneral").ToUpper());
				}

				break;

			case TypeCheckButton.NEXT_BUTTON :
				SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);

				_interactiveExerciseGUI.HideAnswer();

				 _typeCheckButton = TypeCheckButton.CHECK_BUTTON;
				_interactiveExerciseGUI.SetupTitleButtonCorrect(Language.Get("checkButton", "SolarySystemGeneral").ToUpper());
				_interactiveExerciseGUI.SetupNumberQuestions(_indexNumberQ + 1, _maxNumberQ);

				showQuestion();

				// The time is reset after the new question is built. _spendTime keeps accumulating
				// across questions.
				_currentTime = _totalTime; // setup time
				StartCoroutine("CountdownTimer");

				break;
			
			case TypeCheckButton.FINISH_BUTTON :
				SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);

				string spendTimeStr = QuizManager.ParseTime(_spendTime);
				_interactiveExerciseGUI.ShowResultPopup(_numberCorrect, _numberIncorrect, spendTimeStr);

				_interactiveExerciseGUI.HideCommonElements();
				
				_interactiveExerciseGUI.HideTimeOut();

				// The scene objects for the finished exercise are hidden before the result popup
				// is shown.
				if (_exerciseType == InteractiveExerciseType.EARTH_INTERACTIVE)
				{
					hideDayNightEarth();
					hideSeason();
				}
				else if (_exerciseType == InteractiveExerciseType.MOON_INTERACTIVE)
				{
					_phasesMoon.Finish();
					_eclipsesMoon.Finish();
				}

				if (_exerciseType == InteractiveExerciseType.EARTH_INTERACTIVE)
				{
					// All five correct earns gold, three or four earns silver, and fewer than
					// three earns nothing.
					if (_numberCorrect == _maxNumberQ) // insignias achievements
					{
						AchieveManager.UnblockInsignia(AchieveManager.TypeAchieveInsignia.Achieve_Earth_Gold);
						AchieveManager.showAchivementInsignia(AchieveManager.TypeAchieveInsignia.Achieve_Earth_Gold);
					}
					else if (_numberCorrect >= 3)
					{
						AchieveManager.UnblockInsignia(AchieveManager.TypeAchieveInsignia.Achieve_Earth_Silver);
						AchieveManager.showAchivementInsignia(AchieveManager.TypeAchieveInsignia.Achieve_Earth_Silver);
					}
				}
				else if (_exerciseType == InteractiveExerciseType.MOON_INTERACTIVE)
				{
					if (_numberCorrect == _maxNumberQ) // insignias achievements
					{
						AchieveManager.UnblockInsignia(AchieveManager.TypeAchieveInsignia.Achieve_Moon_Gold);
						AchieveManager.showAchivementInsignia(AchieveManager.TypeAchieveInsignia.Achieve_Moon_Gold);
					}
					else if (_numberCorrect >= 3)
					{
						AchieveManager.UnblockInsignia(AchieveManager.TypeAchieveInsignia.Achieve_Moon_Silver);
						AchieveManager.showAchivementInsignia(AchieveManager.TypeAchieveInsignia.Achieve_Moon_Silver);
					}
				}
					

				break;
		}
	}

	private bool checkAnswer()
	{
		bool isCorrect = false;
		// Any type other than Earth or Moon grades as incorrect.
		switch (_exerciseType)
		{	
			case InteractiveExerciseType.EARTH_INTERACTIVE :
				isCorrect = isAnswerCorrectEarth(_indexNumberQ);
				break;

			case InteractiveExerciseType.MOON_INTERACTIVE :
				isCorrect = isAnswerCorrectMoon(_indexNumberQ);
				break;
		}

		return isCorrect;
	}

	private void newExerciseButton()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);

		finish();
		// The menu is reopened with its selector hidden.
		MenuExercicesActivity.instance._bShowSelector = false;
		MenuExercicesActivity.instance.init();
	}

	private void retryExerciseButton()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);

		_interactiveExerciseGUI.HideResultPopup();
		_interactiveExerciseGUI.HideAnswer();

		_interactiveExerciseGUI.ShowCommonElements();

		// The same exercise type is restarted with freshly shuffled questions. The Earth objects
		// are not destroyed here, so initDayNightEarth and initSeasonsEarth reuse them.
		initInteractiveExercise(_exerciseType);
	}

	private void showQuestion()
	{
		switch (_exerciseType)
		{
			case InteractiveExerciseType.EARTH_INTERACTIVE :
				// An entry of 0 is a season question and anything else is day/night. Each kind
				// reads its own index (_indexQSeason or _indexQDayNight), not _indexNumberQ.
				if (_listQuestionEarth[_indexNumberQ] == 0)
				{
					hideDayNightEarth();

					showSeason();
					_seasonsDrag.BlockInteraction = false;
					_interactiveExerciseGUI.SetupDescExercise(getQuestionSeason(_indexQSeason));
				}
				else
				{
					showDayNightEarth();
					hideSeason();
					_earthDayNightInteraction.BlockInteraction = false;
					_interactiveExerciseGUI.SetupDescExercise(getQuestionDayNight(_indexQDayNight));
				}

				break;

			case InteractiveExerciseType.MOON_INTERACTIVE :
				// setQuestionMoon may call Finish on this again straight away when the question is
				// about an eclipse.
				_phasesMoon.Init();
				_phasesMoon.OrbitPoints.SetActive(true);

				setQuestionMoon(_indexNumberQ);
				break;
		}
			
		_interactiveExerciseGUI.DescExercise.SetActive(true);

		_interactiveExerciseGUI.HideTimeOut();
	}

	IEnumerator CountdownTimer()
	{
		// The loop shows the time and then waits one second, and it only decrements while the
		// state is OPENED, so the clock pauses in other states. Starting from 90, the last value
		// shown is 0; one second later the value reaches -1 and the loop exits.
		while (_currentTime >= 0)
		{ 
			_interactiveExerciseGUI.SetupTime(QuizManager.ParseTime(_currentTime));
			yield return new WaitForSeconds(1.0f);
			
			if (condition == State.OPENED)
				_currentTime--;
		}

		_currentTime = 0;

		if (_currentTime == 0)
		{
			switch (_exerciseType)
			{
				// Both Earth objects are blocked, even though only one of them is visible.
				case InteractiveExerciseType.EARTH_INTERACTIVE :
					_seasonsDrag.BlockInteraction = true;
					_earthDayNightInteraction.BlockInteraction = true;
					break;

				case InteractiveExerciseType.MOON_INTERACTIVE :
					_phasesMoon.BlockInteraction = true;
					_eclipsesMoon.BlockInteraction = true;
					break;
			}

			 // The time-out notice stays up for two seconds, then the current selection is graded
			 // as if the button had been pressed.
			 _interactiveExerciseGUI.ShowTimeOut();
			yield return new WaitForSeconds(2.0f);
			checkButton();
		}
	}

	private void backButton()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back);

		// This matches newExerciseButton except for the sound that plays.
		finish();
		MenuExercicesActivity.instance._bShowSelector = false;
		MenuExercicesActivity.instance.init();
	}

	#region EARTH_INTERACTIVE
	private void initEarthExercise()
	{
		// Three season questions (0) and two day/night questions (1), in shuffled order.
		int[] q = new int[] {0,0,0,1,1};
		_listQuestionEarth = ListUtils.Shuffle(q) as List<int>;

		Main.DisableAllCameras();
	
		initDayNightEarth();
		initSeasonsEarth();

		// These per-kind indices are reset so that each kind reads its list from the start.
		_indexQSeason = 0;
		_indexQDayNight = 0;
	}

	//day and night
	private void initDayNightEarth()
	{
		// Four continents plus one random repeat make five entries, though only two are read,
		// since initEarthExercise schedules two day/night questions.
		int[] q = new int[] {(int)TYPECONTINENT.AMERICAN, (int)TYPECONTINENT.EUROPE,(int) TYPECONTINENT.AFRICA, (int) TYPECONTINENT.ASIA, Random.Range(0, 4)};
		_lQuestionsContinent = ListUtils.Shuffle(q) as List<int>;

		// The object is instantiated once and reused until unloadDayNightEarth destroys it.
		if (_earthDayNight == null)
		{
			_earthDayNight = Instantiate(Resources.Load("SolarSystem/ExerciseDayNightSystem")) as GameObject;
			_earthDayNight.transform.parent = _systemObject;
		}

		Transform earthItem = _earthDayNight.transform.FindChildByName("Earth");

		_earthDayNightInteraction = earthItem.GetComponent<CelestInteraction>();

		// The Earth starts at identity rotation with automatic rotation, free rotation and zoom
		// turned off. Its CurrentRotationY is what isAnswerCorrectEarth grades.
		_earthDayNightInteraction.BlockAutomaticRotate = true;
		_earthDayNightInteraction.IsFreeRotate = false;

		_earthDayNightInteraction.OrigRotation = Quaternion.identity;
		_earthDayNightInteraction.ChangeRotationType(CelestInteraction.rotation_type.NONE);

		_earthDayNightInteraction.BlockZoom = true;

		// The object stays hidden until showQuestion picks a day/night question.
		hideDayNightEarth();
	}

	private void showDayNightEarth()
	{
		_earthDayNight.SetActive(true);		

		_earthDayNightInteraction.ChangeRotationType(CelestInteraction.rotation_type.NONE);
	}

	private void hideDayNightEarth()
	{
		_earthDayNight.SetActive(false);
	}

	private void unloadDayNightEarth()
	{
		if (_earthDayNight != null)
		{
			GameObject.Destroy(_earthDayNight);
			_earthDayNight = null;
			_earthDayNightInteraction = null;
		}
	}

	private string getQuestionDayNight(int indexQ)
	{
		string descQuestion = string.Empty;
		string continent = string.Empty;

		// A value outside TYPECONTINENT leaves the question text empty.
		switch ((TYPECONTINENT) _lQuestionsContinent[indexQ])
		{
			case TYPECONTINENT.AMERICAN :
				continent = Language.Get("interExerciseDayNightAmerican", "SolarySystemGeneral");
				break;

			case TYPECONTINENT.EUROPE :
				continent = Language.Get("interExerciseDayNightEurope", "SolarySystemGeneral");
				break;

			case TYPECONTINENT.AFRICA :
				continent = Language.Get("interExerciseDayNightAfrican", "SolarySystemGeneral");
				break;

			case TYPECONTINENT.ASIA :
				continent = Language.Get("interExerciseDayNightAsiatic", "SolarySystemGeneral");
				break;
		}

		descQuestion = continent;

		return descQuestion;
	}

	private bool isContinentInRange(TYPECONTINENT continent, float rotation)
	{
		bool isCorrect = false;

		// Each range is inclusive, and the ranges overlap. For example, a rotation of 280 passes
		// for American (150–365), Africa (50–290) and Asia (130–320), but fails for Europe
		// (50–270).
		switch (continent)
		{
			case TYPECONTINENT.AMERICAN :
				if (rotation >= 150 && rotation <= 365)
					isCorrect = true;
				break;

			case TYPECONTINENT.AFRICA :
				if (rotation >= 50 && rotation <= 290)
					isCorrect = true;
				break;

			case TYPECONTINENT.EUROPE :
				if (rotation >= 50 && rotation <= 270)
					isCorrect = true;
				break;

			case TYPECONTINENT.ASIA :
				if (rotation >= 130 && rotation <= 320)
					isCorrect = true;
				break;
		}

		return isCorrect;
	}

	//Seasons
	private void initSeasonsEarth()
	{
		// The object is created only once. The component is fetched again on every call.
		if (_seasonsDrag == null)
		{
			_seasonsObject = Instantiate(Resources.Load("SolarSystem/ExerciseSeasonSystem")) as GameObject;
			_seasonsObject.transform.parent = _systemObject;
		}

		_seasonsDrag = _seasonsObject.transform.GetComponent<DragRoundPlanet>();
		hideSeason();

		_answerSeason[0, 0] = "interExercise21MarchHN";
		_answerSeason[0, 1] = "interExercise21MarchHS";
		_answerSeason[1, 0] = "interExercise21JuneHN";
		_answerSeason[1, 1] = "interExercise21JuneHS";
		_answerSeason[2, 0] = "interExercise23SeptemberHN";
		_answerSeason[2, 1] = "interExercise23SeptemberHS";
		_answerSeason[3, 0] = "interExercise21DecemberHN";
		_answerSeason[3, 1] = "interExercise21DecemberHS";

		// Four periods plus one random repeat make five entries, of which at most three are read,
		// one per season question.
		int[] q = new int[] {0,1,2,3, Random.Range(0,4)};
		_lQuestionsS = ListUtils.Shuffle(q) as List<int>;
	}

	private void showSeason()
	{
		_seasonsDrag.Init();
		// The drag starts at "21March", the same kind of substring that isAnswerCorrectEarth
		// matches against the answer key.
		_seasonsDrag.CurrentPeriodTime = "21March";
		Main.DisableAllCameras();
	}

	private void hideSeason()
	{
		_seasonsDrag.Finish();
	}

	private string getQuestionSeason(int indexQ)
	{
		string descQuestion = string.Empty;
		// The int overload of Random.Range excludes its upper bound, so this is 0 (north) or 1
		// (south).
		int currentHemisphere = Random.Range(0, 2);
		_currentHemisphereSeason = (HEMISPHERE) currentHemisphere;

		string keySeason = _answerSeason[_lQuestionsS[indexQ], currentHemisphere];

		descQuestion = Language.Get(keySeason, "SolarySystemGeneral");

		return descQuestion;
	}

	private int getIDSeason(string nameSeason)
	{
		int id = 1;

		// For example, "interExercise21JuneHN" gives 1. A key that matches none of the substrings
		// falls back to 1.
		if (nameSeason.Contains("21June"))
			id = 1;
		else if (nameSeason.Contains("21December"))
			id = 2;
		else if (nameSeason.Contains("21March"))
			id = 3;
		else if (nameSeason.Contains("23September"))
			id = 4;

		return id;
	}

	//check
	private bool isAnswerCorrectEarth(int numberQ)
	{
		bool isCorrect = false;
		int q = _listQuestionEarth[numberQ];

		if (q == 0) // questions about season
		{
			// The drag is locked so the answer cannot change after it has been graded.
			_seasonsDrag.BlockInteraction = true;
			string keySeason = _answerSeason[_lQuestionsS[_indexQSeason], (int) _currentHemisphereSeason];
			string currentPeriodTime = _seasonsDrag.CurrentPeriodTime;

			// An empty period counts as wrong. Otherwise, a period of "21June" would match
			// "interExercise21JuneHS".
			if (currentPeriodTime != string.Empty)
				isCorrect = keySeason.Contains(currentPeriodTime);
	
			// The correct point is highlighted whether or not the answer was right.
			_seasonsDrag.SelectPoint(getIDSeason(keySeason));
			// The index advances only after grading, because showQuestion read the same index when
			// it built the question; showing and checking must therefore alternate.
			_indexQSeason++;
		}
		else if (q == 1) // question about day and night
		{
			_earthDayNightInteraction.BlockInteraction = true;
			// Grades the Earth's current Y rotation against the continent's range.
			isCorrect = isContinentInRange((TYPECONTINENT) _lQuestionsContinent[_indexQDayNight], _earthDayNightInteraction.CurrentRotationY);
			_indexQDayNight++;
		}

		return isCorrect;
	}

	#endregion

	#region MOON_INTERACTIVE
	private void initInteractiveMoon()
	{
		Main.EnableOrthograpicCamera(new Vector3(0, 0, 0), Quaternion.identity, 25f);

		// The even ids map to full, third quarter, new and first quarter in getPhaseMoonKey. The
		// last slot is replaced by one random odd id; for example, rangeRandMoon 2 gives
		// {0,2,4,6,5}. At most three of these are read, one per phase question.
		int[] q1 = new int[] {0, 2, 4, 6, 0};

		int rangeRandMoon = Random.Range(0, 4);

		switch (rangeRandMoon)
		{
			case(0) :
				q1[4] = 1;
				break;
			
			case(1) :
				q1[4] = 3;
				break;

			case(2) :
				q1[4] = 5;
				break;

			case(3) :
				q1[4] = 7;
				break;
			
		}

		_listPhasesMoon = ListUtils.Shuffle(q1) as List<int>;

		//Eclipses moon

		int[] q = new int[] {0,0,0,1,2};
		// Three phase questions (0), one lunar eclipse (1) and one solar eclipse (2), shuffled
		// below.
		_idPhaseMoonKey = 0;

		//0 -> interacive phases moon
		//1 -> moon eclipse
		//2 -> sun eclipse

		_listQuestionMoon = ListUtils.Shuffle(q) as List<int>;
	}

	private void setQuestionMoon(int numberQ)
	{
		int q = _listQuestionMoon[numberQ];

		if (q == 0) //question about interactive moon
		{
			// Only one of the two Moon scenes is active per question, so the eclipse scene is
			// closed here.
			_eclipsesMoon.Finish();

			_phasesMoon.InitRotationGroup = new Vector3(0,0,0);
			_phasesMoon.Init();

			_phasesMoon.OrbitPoints.SetActive(true);
			_phasesMoon.BlockInteraction = false;

			// The expected key is kept for isAnswerCorrectMoon, and the phase index advances as
			// soon as it is used.
			_phaseMoonKey = getPhaseMoonKey(_listPhasesMoon[_idPhaseMoonKey]);

			// The phase name comes from the "Names" table and the prompt from
			// "SolarySystemGeneral".
			string questionPhaseMoon = Language.Get("DescMoonPhasesExercise", "SolarySystemGeneral") + " " + Language.Get(_phaseMoonKey, "Names");
			_idPhaseMoonKey++;
			_interactiveExerciseGUI.SetupDescExercise(questionPhaseMoon);			
		}
		else if (q == 1 || q == 2) // questions about eclipse
		{
			_phasesMoon.Finish();

			_eclipsesMoon.InitRotationGroup = new Vector3(0,0,0);
			_eclipsesMoon.Init();

			_eclipsesMoon.OrbitPoints.SetActive(true);
			_eclipsesMoon.BlockInteraction = false;

			// The expected eclipse key is stored here and compared later with what SetEclipseKey
			// received.
			_eclipseMoonKey = getEclipseKey(q);

			string key = string.Empty;

			if (q == 1)
				key = "interactiveExerciseMoonEclipse";
			else if (q == 2)
				key = "interactiveExerciseSunEclipse";

			string questioneEclipseMoon = Language.Get(key, "SolarySystemGeneral");
			_interactiveExerciseGUI.SetupDescExercise(questioneEclipseMoon);
		}
			
	}

	private string getEclipseKey(int key)
	{
		string eclipseKey = string.Empty;

		// Any value other than 1 or 2 gives an empty key.
		if (key == 1 ) // moon eclipse
			eclipseKey = "moonEclipse";
		else if (key == 2) // sun eclipse
			eclipseKey = "sunEclipse";
		
		return eclipseKey;
	}

	private int getIDEclipse(string nameEclipse)
	{
		int id = 1;

		// An unknown name falls back to 1.
		if (nameEclipse == "moonEclipse")
			id = 1;
		else if (nameEclipse == "sunEclipse")
			id = 2;

		return id;
	}

	private string getPhaseMoonKey(int key)
	{
		string phaseMoonKey = string.Empty;

		// Ids 0–7 follow the lunar cycle in order. Any other id gives an empty key.
		switch (key)
		{
			case 0 :
				phaseMoonKey = "fullMoonKey";
				break;
			case 1 :
				phaseMoonKey = "waningGibbousKey";
				break;
			case 2 :
				phaseMoonKey = "thirdQuarterKey";
				break;
			case 3 :
				phaseMoonKey = "waningCrescentKey";
				break;
			case 4 :
				phaseMoonKey = "newMoonKey";
				break;
			case 5 :
				phaseMoonKey = "waxingCrescentKey";
				break;
			case 6 :
				phaseMoonKey = "firstQuarterKey";
				break;
			case 7 :
				phaseMoonKey = "waxingGibbousKey";
				break;
		}

		return phaseMoonKey;
	}

	private int getIDPhase(string namePhase)
	{
		int id = 1;

		// The result is the getPhaseMoonKey id plus one; for example, "newMoonKey" (4) gives 5. An
		// unknown name gives 1.
		switch (namePhase)
		{
			case "fullMoonKey" :
				id = 1;
				break;
			case "waningGibbousKey" :
				id = 2;
				break;
			case "thirdQuarterKey" :
				id = 3;
				break;
			case "waningCrescentKey" :
				id = 4;
				break;
			case "newMoonKey" :
				id = 5;
				break;
			case "waxingCrescentKey" :
				id = 6;
				break;
			case "firstQuarterKey" :
				id = 7;
				break;
			case "waxingGibbousKey" :
				id = 8;
				break;
		}

		return id;
	}

	private bool isAnswerCorrectMoon(int numberQ)
	{
		bool isCorrect = false;
		int q = _listQuestionMoon[numberQ];

		if (q == 0) // interactive moon question
		{
			_phasesMoon.BlockInteraction = true;

			// Plain string equality between the expected key and the last key passed to
			// SetPhaseKey.
			isCorrect = (_phaseMoonKey == _phaseSelected);
			// The correct phase point is highlighted whatever the outcome.
			_phasesMoon.SelectPoint(getIDPhase(_phaseMoonKey));
		}
		else if (q == 1 || q == 2) // eclipse question
		{
			_eclipsesMoon.BlockInteraction = true;

			// Plain string equality between the expected key and the last key passed to
			// SetEclipseKey.
			isCorrect = (_eclipseMoonKey == _ecliseMoonSelected);
			_eclipsesMoon.SelectPoint(getIDEclipse(_eclipseMoonKey));
		}

		return isCorrect;
	}

	public void SetPhaseKey(string phaseKey)
	{
		// Only stored here; the value is read when the answer is checked.
		_phaseSelected = phaseKey;
	}

	public void SetEclipseKey(string eclipseKey)
	{
		_ecliseMoonSelected = eclipseKey;
	}

	#endregion
}
