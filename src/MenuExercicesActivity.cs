/*
 * Runs a two-door menu screen: one door leads to AchivementsActivity, the other opens a selector
 * for an Earth or Moon practice exercise or a timed quiz. Awake finds the GUI component and
 * attaches its buttons to the private handlers below. init and finish show or hide that GUI and
 * add or remove the back-request handler. Pressing a door locks both door buttons, and Update
 * counts two seconds before running that door's follow-up. _bSelector records whether the selector
 * is on screen, which decides whether back returns to the doors or leaves for the main menu.
 */
using UnityEngine;

public class MenuExercicesActivity : Activity
{
	/// <summary>
	/// Resolves the shared instance through Activity.getInstanceFromParent, passing this type's
	/// name and the _instance cache by reference.
	/// </summary>
	public new static MenuExercicesActivity instance { get { return (MenuExercicesActivity)Activity.getInstanceFromParent(typeof(MenuExercicesActivity).ToString(), ref _instance); } }
	protected static Activity _instance;
		
	private InteractiveExerciseActivity.InteractiveExerciseType _optionSelected;
	private MenuExercicesGUI _menuExercicesGUI;
	private bool _bSelector;
	private int _exercicesCounter;
	private int _timeCounter;
	/// <summary>
	/// Chooses the view init opens on: true shows the two doors, false goes straight to the
	/// selector. Awake and the leaving back path both set it to true.
	/// </summary>
	public bool _bShowSelector = false;

	/// <summary>
	/// isOpenDoor marks a door wait in progress, updateTimeDoors sums its elapsed seconds, and
	/// isRoomDoor picks which follow-up runs when it ends.
	/// </summary>
	private bool isOpenDoor = false;
	private float updateTimeDoors = 0.0f;
	private bool isRoomDoor = false;

	private void Awake()
	{
		// If nothing exists at this exact hierarchy path, Find returns null and the GetComponent
		// call throws.
		_menuExercicesGUI = GameObject.Find("/UI Root/Camera/MenuExercices").GetComponent<MenuExercicesGUI>();
		// The handler names are given as strings, so they must match the private method names
		// below exactly.
		_menuExercicesGUI.ConfigureButtons(gameObject, "backButtonMethod", "roomButtonMethod", "exercicesButtonMethod");
		_menuExercicesGUI.ConfigurePracticeButtons(gameObject, "earthButtonMethod", "moonButtonMethod", "startPracticeButtonMethod");
		_menuExercicesGUI.ConfigureQuizButtons(gameObject, "incrementExercicesCounterButtonMethod", "decrementExercicesCounterButtonMethod",
																						 "incrementTimeCounterButtonMethod", "decrementTimeCounterButtonMethod", "startQuizButtonMethod");
		this._bShowSelector = true;
	}

	private void Update()
	{
		this._menuExercicesGUI.setTimerLabel();
		if (isOpenDoor)
		{
			updateTimeDoors += Time.deltaTime;
			// The timer and flag are cleared before the follow-up runs, so each door press
			// triggers its follow-up only once.
			if (updateTimeDoors >= 2.0f)
			{
				updateTimeDoors = 0.0f;
				isOpenDoor = false;
				if (isRoomDoor)
				{
					waitAfterOpenRoomDoors();
				}
				else
				{
					waitAfterOpenExercicesDoor();
				}
			}
		}
	}

	public override bool init()
	{
		if (base.init() == false)
		{
			return false;

		}

		// This subscription is removed again in finish, so each init needs a matching finish to
		// keep the handler attached only once.
		ActivityManager.getInstance().OnBackRequestTrigger += new ActivityManager.onBackRequest(this.backButtonMethod);

		isOpenDoor = false;

		this._menuExercicesGUI.show();
		// The else branch builds the same selector state as waitAfterOpenExercicesDoor: Earth
		// preselected and both counters at their minimums.
		if (this._bShowSelector)
		{
			this._menuExercicesGUI.ShowRoomButton(true);
			this._menuExercicesGUI.ShowExercicesButton(true);
			this._menuExercicesGUI.showExercicesSelectorMenu(false);
			this._menuExercicesGUI.BlockRoomButton(false);
			this._menuExercicesGUI.BlockExerciseButton(false);
			this._bSelector = false;
		}
		else
		{
			this._menuExercicesGUI.ShowRoomButton(false);
			this._menuExercicesGUI.ShowExercicesButton(false);
			this._menuExercicesGUI.showExercicesSelectorMenu(true);
			this._menuExercicesGUI.showBackgroundRoom(false);
			_optionSelected = InteractiveExerciseActivity.InteractiveExerciseType.EARTH_INTERACTIVE;
			this._menuExercicesGUI.PressPracticeButton(_optionSelected);
			this._menuExercicesGUI.showStartPracticeButton(true);
			this._menuExercicesGUI.showBackgroundExercices(true);
			_exercicesCounter = QuizManager.GetInstance().MIN_EXERCICES;
			_timeCounter = QuizManager.GetInstance().MIN_TIME;
			this._menuExercicesGUI.setExercicesCounter(_exercicesCounter);
			this._menuExercicesGUI.setTimeCounter(QuizManager.ParseTime(_timeCounter));
			this._bSelector = true;
		}

		unfreeze();
		setState = State.OPENED;

		return true;
	}
	
	public override bool finish()
	{
		if (base.finish() == false)
		{
			return false;
		}

		isOpenDoor = false;

		ActivityManager.getInstance().OnBackRequestTrigger -= new ActivityManager.onBackRequest(this.backButtonMethod);

		this._menuExercicesGUI.hide();
		freeze();
		setState = State.CLOSED;
		
		return true;
	}
	
	private void backButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back, 0, false, 1);

		// Inside the selector, back returns to the door view and closes the doors. From the door
		// view it leaves for the main menu instead.
		if (_bSelector)
		{
			this._menuExercicesGUI.ShowRoomButton(true);
			this._menuExercicesGUI.ShowExercicesButton(true);
			this._menuExercicesGUI.showBackgroundExercices(false);
			this._menuExercicesGUI.showExercicesSelectorMenu(false);
			this._menuExercicesGUI.BlockRoomButton(false);
			this._menuExercicesGUI.BlockExerciseButton(false);
			this._menuExercicesGUI.showBackgroundRoom(true);
			this._menuExercicesGUI.closeDoors();
			this._bSelector = false;
		}
		else
		{
			// finish runs first so this menu's back handler is detached before the main menu
			// becomes active.
			this.finish();
			this._bShowSelector = true;
			MainMenuSolarSystemActivity.instance.init();
		}
	}
	
	private void roomButtonMethod()
	{
		// Both door buttons stay blocked until the timer ends, so a second press cannot restart
		// the wait or switch doors.
		this._menuExercicesGUI.openRoomDoor();
		this._menuExercicesGUI.BlockExerciseButton(true);
		this._menuExercicesGUI.BlockRoomButton(true);

		isRoomDoor = true;
		isOpenDoor = true;
		updateTimeDoors = 0.0f;
	}

	private void exercicesButtonMethod()
	{
		this._menuExercicesGUI.openExercicesDoor();
		this._menuExercicesGUI.BlockRoomButton(true);
		this._menuExercicesGUI.BlockExerciseButton(true);

		isRoomDoor = false;
		isOpenDoor = true;
		updateTimeDoors = 0.0f;
	}

	private void earthButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0, false, 1);
		_optionSelected = InteractiveExerciseActivity.InteractiveExerciseType.EARTH_INTERACTIVE;
		this._menuExercicesGUI.PressPracticeButton(_optionSelected);
		this._menuExercicesGUI.showStartPracticeButton(true);
	}
	
	private void moonButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0, false, 1);
		_optionSelected = InteractiveExerciseActivity.InteractiveExerciseType.MOON_INTERACTIVE;
		this._menuExercicesGUI.PressPracticeButton(_optionSelected);
		this._menuExercicesGUI.showStartPracticeButton(true);
	}
	
	private void startPracticeButtonMethod()
	{
		// No path in this class sets NONE_INTERACTIVE, because every path that shows the selector
		// preselects Earth.
		if (_optionSelected == InteractiveExerciseActivity.InteractiveExerciseType.NONE_INTERACTIVE)
		{	
			return;
		} else {
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0, false, 1);
			// The exercise activity is started and given its type before this menu closes itself.
			InteractiveExerciseActivity.instance.init();
			InteractiveExerciseActivity.instance.initInteractiveExercise(_optionSelected);
			finish();
		}
	}
	
	private void incrementExercicesCounterButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0, false, 1);
		// The count moves by one per press and stops at MAX_EXERCICES.
		if (_exercicesCounter >= QuizManager.GetInstance().MAX_EXERCICES){
			_exercicesCounter = QuizManager.GetInstance().MAX_EXERCICES;
		} else {
			_exercicesCounter++;
		}
		this._menuExercicesGUI.setExercicesCounter(_exercicesCounter);
	}
	
	private void decrementExercicesCounterButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0, false, 1);
		if (_exercicesCounter <= QuizManager.GetInstance().MIN_EXERCICES){
			_exercicesCounter = QuizManager.GetInstance().MIN_EXERCICES;
		} else {
			_exercicesCounter--;
		}
		this._menuExercicesGUI.setExercicesCounter(_exercicesCounter);
	}
	
	private void incrementTimeCounterButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0, false, 1);
		// Steps by 10 and clamps at MAX_TIME. For example, with MAX_TIME 60, a counter of 55 gives
		// 65, which is not below 60, so the counter becomes 60.
		if (_timeCounter+10 < QuizManager.GetInstance().MAX_TIME){
			_timeCounter = _timeCounter + 10;
		} else {
			_timeCounter = QuizManager.GetInstance().MAX_TIME;
		}
		this._menuExercicesGUI.setTimeCounter(QuizManager.ParseTime(_timeCounter));
	}
	
	private void decrementTimeCounterButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0, false, 1);
		// Mirrors the increment. For example, with MIN_TIME 20, a counter of 25 gives 15, which is
		// not above 20, so the counter becomes 20.
		if (_timeCounter-10 > QuizManager.GetInstance().MIN_TIME){
			_timeCounter = _timeCounter - 10;
		} else {
			_timeCounter = QuizManager.GetInstance().MIN_TIME;
		}
		this._menuExercicesGUI.setTimeCounter(QuizManager.ParseTime(_timeCounter));
	}
	
	private void startQuizButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0, false, 1);
		// This menu closes before the quiz is set up with the chosen count and time and its
		// activity starts.
		finish();
		QuizManager.GetInstance().InitQuiz(_exercicesCounter, _timeCounter);
		QuizActivity.instance.init();
	}

	private void waitAfterOpenExercicesDoor()
	{
		this._menuExercicesGUI.ShowRoomButton(false);
		this._menuExercicesGUI.ShowExercicesButton(false);
		this._menuExercicesGUI.showExercicesSelectorMenu(true);
		this._menuExercicesGUI.showBackgroundRoom(false);
		_optionSelected = InteractiveExerciseActivity.InteractiveExerciseType.EARTH_INTERACTIVE;
		this._menuExercicesGUI.PressPracticeButton(_optionSelected);
		this._menuExercicesGUI.showStartPracticeButton(true);
		this._menuExercicesGUI.showBackgroundExercices(true);
		// Both counters reset to their minimums every time the exercises door finishes opening.
		_exercicesCounter = QuizManager.GetInstance().MIN_EXERCICES;
		_timeCounter = QuizManager.GetInstance().MIN_TIME;
		this._menuExercicesGUI.setExercicesCounter(_exercicesCounter);
		this._menuExercicesGUI.setTimeCounter(QuizManager.ParseTime(_timeCounter));
		this._bSelector = true;
	}
	
	private void waitAfterOpenRoomDoors()
	{
		// The room door leaves this menu entirely, closing it before the next activity starts.
		this.finish();
		AchivementsActivity.instance.init();
	}
}
