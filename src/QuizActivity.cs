/*
 * Runs a timed quiz of test, true/false and association exercises whose order, content and scoring
 * live in the QuizManager singleton. Opening the activity clears the GUI and, one frame later,
 * starts the first exercise; nextExercise sets up the panel for the current type and restarts a
 * per-exercise countdown. The check button works in two presses: the first grades the answer and
 * records it with the seconds left, the second advances through endExercise and resetQuiz. After
 * the last exercise it shows the results, keeps the best percentage in SolarSystemPlayerPrefs and
 * shows the robot achievements.
 */
using UnityEngine;
using System.Collections;

public class QuizActivity : Activity
{
	public enum TestButtons
	{
		None,
		OptionA,
		OptionB,
		OptionC,
		OptionD
	}

	public enum TrueFalseState
	{
		None_StateTF,
		True,
		False
	}

	/// <summary>
	/// Backing field for the instance lookup below, passed by ref so this class keeps its own
	/// cached instance separate from the one on Activity.
	/// </summary>
	protected static Activity _instance;

	public static new QuizActivity instance{
		get{ return (QuizActivity)getInstanceFromParent("QuizActivity", ref _instance); } 
	}

	// Quiz GUI reference
	private QuizGUI _quizGUI;
	private InfoGUI _infoGUI;

	// Contador para los ejercicios
	private int _exercicesCounter;

	// Variables para los ejercicios
	private TestButtons optionTestSelected;
	private TestButtons correctTestAnswer;

	/// <summary>
	/// One slot per true/false statement, filled by the eight true/false buttons and read by
	/// checkButtonMethod; None_StateTF means unanswered.
	/// </summary>
	private TrueFalseState[] truefalseAnswers = new TrueFalseState[4];
	private System.Collections.Generic.List<TrueFalseExercise> listTrueFalseExercises = new System.Collections.Generic.List<TrueFalseExercise>();

	private QuizManager.ExerciceType currentExerciceType;

	// Contador para el tiempo de quiz
	private int seconds = 5;
	/// <summary>
	/// Set while the timeout path runs, so checkButtonMethod does not stop the countdown coroutine
	/// that is calling it.
	/// </summary>
	private bool _bTimeOut;
	/// <summary>
	/// True once the current exercise has been graded; it freezes the countdown, ignores answer
	/// buttons and turns the next check press into an advance.
	/// </summary>
	public bool _bCheckQuiz;

	private void Awake()
	{
		// Handlers are passed by name as strings, so each string must match a method name below.
		_quizGUI = GameObject.Find("/UI Root/Camera/Quiz").GetComponent<QuizGUI>();
		_quizGUI.ConfigureButtons(this.gameObject, 
			"backButtonMethod", 
			"newButtonMethod",
			"retryButtonMethod",
			"checkButtonMethod");
		
		_quizGUI.ConfigureTestOptions(this.gameObject, 
		                              "optionAMethod", 
		                              "optionBMethod", 
		                              "optionCMethod",
		                              "optionDMethod");
		
		_quizGUI.ConfigureTrueFalseOptions(this.gameObject,
		                                   "true1MethodButton",
		                                   "false1MethodButton",
		                                   "true2MethodButton",
		                                   "false2MethodButton",
		                                   "true3MethodButton",
		                                   "false3MethodButton",
		                                   "true4MethodButton",
		                                   "false4MethodButton");
	}

	public override bool init()
	{
		if(!base.init())
			return false;

		// init adds and finish removes this handler, so the two must stay paired or the back
		// handler runs more than once.
		ActivityManager.getInstance().OnBackRequestTrigger += backButtonMethod;
		initQuiz();
		unfreeze();
		setState = State.OPENED;
		return true;
	}

	public override bool finish()
	{
		if(!base.finish())
			return false;

		ActivityManager.getInstance().OnBackRequestTrigger -= backButtonMethod;
		StopAllCoroutines();
		_quizGUI.Clear();
		_quizGUI.hide();
		freeze();
		setState = State.CLOSED;
		return true;
	}

	IEnumerator waitForInit()
	{
		yield return new WaitForEndOfFrame();
		initExercise();
	}

	private void initQuiz()
	{
		_quizGUI.Clear();
		// Exercise set-up waits for the end of the frame, after show below has already run.
		StartCoroutine(waitForInit());
		_quizGUI.show();
		_quizGUI.ShowTimeOutPopUp(false);
	}

	public void initExercise()
	{
		// Stops any countdown left from an earlier run before the counter restarts at 1; the
		// counter is 1-based.
		StopAllCoroutines();
		_exercicesCounter = 1;

		//Ocultamos los ejercicios
		_quizGUI.showTestPanel(false);
		_quizGUI.showTrueFalsePanel(false);
		
		// Coroutines are started by name so StopCoroutine with the same string can stop them,
		// which Unity supports only for string-started coroutines.
		StartCoroutine("nextExercise");

	}

	IEnumerator nextExercise()
	{
		hideQuizPanels();

		handleQuestionType();

		// Example: the third of ten exercises shows "3/10".
		if(_exercicesCounter <= QuizManager.GetInstance().TotalNumExercices)
		{
			_quizGUI.setExercicesLabel(_exercicesCounter.ToString() + "/" + QuizManager.GetInstance().TotalNumExercices);
		}

		yield return new WaitForEndOfFrame();

		// The countdown restarts after the frame wait, so each exercise gets a fresh timer from
		// QuizManager's TotalTime.
		StopCoroutine("CountdownTimer");
		StartCoroutine("CountdownTimer");
	}

	private void endExercise()
	{
		_exercicesCounter++;

		if(_exercicesCounter <= QuizManager.GetInstance().TotalNumExercices)
		{
			StartCoroutine("nextExercise");
		}
		else
		{
			StopCoroutine("CountdownTimer");
			_quizGUI.ShowResulPopUp(true);
			truefalseAnswers[0] = TrueFalseState.None_StateTF; 
			truefalseAnswers[1] = TrueFalseState.None_StateTF; 
			truefalseAnswers[2] = TrueFalseState.None_StateTF; 
			truefalseAnswers[3] = TrueFalseState.None_StateTF; 
			
			_quizGUI.setResultPopUp(QuizManager.GetInstance().CorrectAnswers,
			                        QuizManager.GetInstance().IncorrectAnswers,
			                        QuizManager.GetInstance().Points,
			                        QuizManager.GetInstance().GetParseSpendTime(),
			                        QuizManager.GetInstance().GetPercentQuiz());
			
			// PercentPoints is recalculated inside GetPercentQuiz, so that call above must come
			// before this comparison; example: 7 correct of 10 gives 70.
			if(QuizManager.GetInstance().PercentPoints > SolarSystemPlayerPrefs.PercentQuiz)
			{
				SolarSystemPlayerPrefs.PercentQuiz = QuizManager.GetInstance().PercentPoints;
			}
			AsociationQuizActivity.instance.finish();
			AchieveManager.showRobotAchivements();
		}
	}

	IEnumerator CountdownTimer()
	{
		// Example with TotalTime 90: the label runs from 01:30 to 00:00 one second apart, one more
		// tick leaves seconds at -1 and ends the loop, and seconds is set back to 0 before the
		// exercise is graded as timed out.
		seconds = QuizManager.GetInstance().TotalTime;

		yield return new WaitForEndOfFrame();
		// Time label
		while(seconds >= 0)
		{
			_quizGUI.setTimeLabel(QuizManager.ParseTime(seconds));
			yield return new WaitForSeconds(1);
			// While the answer is graded the label keeps refreshing but the count does not drop.
			if(!_bCheckQuiz)
			{
				seconds--;
			}
		}
		seconds = 0;
		if(seconds == 0)
		{
			_bTimeOut = true;
			// PopUp Timeout
			_quizGUI.ShowTimeOutPopUp(true);
			// Grades the current selection with 0 seconds left; with _bTimeOut set it does not
			// stop this coroutine, which then waits 2 seconds before clearing the flag.
			checkButtonMethod();
			yield return new WaitForSeconds(2);
			_bTimeOut = false;
		}
	}

	private void handleQuestionType()
	{
		// questionListType is 0-based while the counter starts at 1; the three type checks are
		// independent and at most one of them matches.
		if(QuizManager.GetInstance().questionListType[_exercicesCounter-1] == QuizManager.ExerciceType.TEST)
		{
			_quizGUI.ShowCheckButton(CheckQuizButton.BUTTON_CHECK,true);
			_quizGUI.ShowCheckButton(CheckQuizButton.BUTTON_CHECK_ASOCIATION,false);

			currentExerciceType = QuizManager.ExerciceType.TEST;
			AsociationQuizActivity.instance.finish();
			
			TestExercise testExercise = QuizManager.GetInstance().GetTestExercise();
			
			_quizGUI.configureTestQuestion(testExercise.Question, 
			                               testExercise.AnswerA,
			                               testExercise.AnswerB,
			                               testExercise.AnswerC, 
			                               testExercise.AnswerD);
			
			// An AnswerCorrect other than A to D leaves correctTestAnswer as it was for the
			// previous test question.
			if(testExercise.AnswerCorrect == "A") correctTestAnswer = TestButtons.OptionA;
			if(testExercise.AnswerCorrect == "B") correctTestAnswer = TestButtons.OptionB;
			if(testExercise.AnswerCorrect == "C") correctTestAnswer = TestButtons.OptionC;
			if(testExercise.AnswerCorrect == "D") correctTestAnswer = TestButtons.OptionD;
			_quizGUI.showTestPanel(true);
		}

		if(QuizManager.GetInstance().questionListType[_exercicesCounter-1] == QuizManager.ExerciceType.TRUEFALSE)
		{
			_quizGUI.ShowCheckButton(CheckQuizButton.BUTTON_CHECK,true);
			_quizGUI.ShowCheckButton(CheckQuizButton.BUTTON_CHECK_ASOCIATION,false);

			currentExerciceType = QuizManager.ExerciceType.TRUEFALSE;
			AsociationQuizActivity.instance.finish();
			
			// Get true AND false exercises
			listTrueFalseExercises = new System.Collections.Generic.List<TrueFalseExercise>();
			// Each call takes the next statement from QuizManager's shuffled list, which wraps to
			// its start when used up, so one panel shows four statements.
			for(int i=0; i<4; i++)
			{
				listTrueFalseExercises.Add(QuizManager.GetInstance().GetTrueFalseExercise());
			}
			
			_quizGUI.configureTrueFalseQuestion(listTrueFalseExercises[0].Question, 
			                                    listTrueFalseExercises[1].Question,
			                                    listTrueFalseExercises[2].Question,
			                                    listTrueFalseExercises[3].Question);
			_quizGUI.showTrueFalsePanel(true);
		}

		if(QuizManager.GetInstance().questionListType[_exercicesCounter-1] == QuizManager.ExerciceType.ASOCIATION)
		{
			// Association answers use their own check button, and the exercise is built by
			// AsociationQuizActivity from the next association type.
			_quizGUI.ShowCheckButton(CheckQuizButton.BUTTON_CHECK,false);
			_quizGUI.ShowCheckButton(CheckQuizButton.BUTTON_CHECK_ASOCIATION,true);

			currentExerciceType = QuizManager.ExerciceType.ASOCIATION;
			AsociationQuizActivity.instance.initAsociatonQuiz(QuizManager.GetInstance().GetAssociationExercise());
		}
	}

	private void hideQuizPanels()
	{
		_quizGUI.showTestPanel(false);
		_quizGUI.showTrueFalsePanel(false);
		// The association activity is finished only if its instance lookup returns one.
		if(AsociationQuizActivity.instance != null) AsociationQuizActivity.instance.finish();
	}

	/// <summary>
	/// Closes this activity and reopens the exercise menu with its selector hidden; the quiz state
	/// is cleared after finish has hidden the GUI.
	/// </summary>
	private void backButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back);
		finish();
		resetQuiz();
		AsociationQuizActivity.instance.finish();
		MenuExercicesActivity.instance._bShowSelector = false;
		MenuExercicesActivity.instance.init();
	}

	private void nextButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
		endExercise();
		resetQuiz();
	}

	private void newButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
		finish();
		AsociationQuizActivity.instance.finish();
		resetQuiz();
		_quizGUI.ShowResulPopUp(false);
		MenuExercicesActivity.instance._bShowSelector = false;
		MenuExercicesActivity.instance.init();
	}

	private void retryButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
		QuizManager.GetInstance().ResetQuiz();
		initQuiz();
	}

	/// <summary>
	/// Serves both as the Check/Next handler and as the timeout path; it stops the countdown only
	/// when not called from it.
	/// </summary>
	private void checkButtonMethod()
	{
		_quizGUI.setCheckButtonLabel(Language.Get("checkButton", "SolarySystemGeneral"));
		if(!_bTimeOut)
		{
			StopCoroutine("CountdownTimer");
		}

		if(!_bCheckQuiz)
		{
			// Comprobamos la respuesta
			if(currentExerciceType == QuizManager.ExerciceType.TEST)
			{
				if(optionTestSelected == correctTestAnswer)
				{
					SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_correct);
					_quizGUI.correctcTestAnswer(optionTestSelected);
					QuizManager.GetInstance().SetResultQuestion(true, seconds);
				}
				else
				{
					SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_wrong);
					_quizGUI.wrongTestAnswer(correctTestAnswer, optionTestSelected);
					QuizManager.GetInstance().SetResultQuestion(false, seconds);
				}
			}
			
			if(currentExerciceType == QuizManager.ExerciceType.TRUEFALSE)
			{
				bool bIsCorrect = true;
				int countTrue = 0;
				// A statement is right when the chosen state matches IsTrue; an unanswered
				// statement counts as wrong.
				for(int i = 0; i < listTrueFalseExercises.Count; i++)
				{
					if(truefalseAnswers[i] == TrueFalseState.None_StateTF)
					{
						if(listTrueFalseExercises[i].IsTrue) _quizGUI.correctQuestionTest(i, false, "T-F-wrong", "T-F");
						else _quizGUI.correctQuestionTest(i, false, "T-F", "T-F-wrong");
					}
					else if(listTrueFalseExercises[i].IsTrue)
					{
						if(truefalseAnswers[i] == TrueFalseState.True)
						{
							_quizGUI.correctQuestionTest(i, true, "T-F-right", "T-F");
							countTrue++;
						}
						else _quizGUI.correctQuestionTest(i, false, "T-F", "T-F-wrong");
					}
					else
					{
						if(truefalseAnswers[i] == TrueFalseState.True) _quizGUI.correctQuestionTest(i, false, "T-F-wrong", "T-F");
						else
						{
							_quizGUI.correctQuestionTest(i, true, "T-F", "T-F-right");
							countTrue++;
						}
					}
				}

				// The exercise passes with at least 3 of 4 right: three right and one unanswered
				// gives countTrue 3 and a correct result, while two right gives a wrong one.
				if(countTrue >= 3) 
				{
					SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_correct);
					bIsCorrect = true;
				}
				else
				{
					SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_wrong);
					bIsCorrect = false;
				}
				QuizManager.GetInstance().SetResultQuestion(bIsCorrect, seconds);
			}

			if(currentExerciceType == QuizManager.ExerciceType.ASOCIATION)
			{
				bool resultAnswer = AsociationQuizActivity.instance.CheckAnswer();

				if(resultAnswer)
				{
					SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_correct);
				}
				else
				{
					SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_wrong);
				}
				QuizManager.GetInstance().SetResultQuestion(resultAnswer, seconds);
			}

			_bCheckQuiz = true;
			// The label names what the next press will do: go to the next exercise, or show the
			// results after the last one.
			if(_exercicesCounter < QuizManager.GetInstance().TotalNumExercices)
			{
				_quizGUI.setCheckButtonLabel(Language.Get("nextButton", "SolarySystemGeneral"));
			}
			else
			{
				_quizGUI.setCheckButtonLabel(Language.Get("resultButton", "SolarySystemGeneral"));
			}
		}
		else
		{
			endExercise();
			resetQuiz();
		}
	}

	private void optionAMethod()
	{
		handleTestOptionSelected(TestButtons.OptionA);
	}

	private void optionBMethod()
	{
		handleTestOptionSelected(TestButtons.OptionB);
	}

	private void optionCMethod()
	{
		handleTestOptionSelected(TestButtons.OptionC);
	}

	private void optionDMethod()
	{
		handleTestOptionSelected(TestButtons.OptionD);
	}

	/// <summary>
	/// Works only before grading; a later click replaces the earlier choice, and with no click
	/// optionTestSelected stays None, which counts as wrong when correctTestAnswer holds one of A
	/// to D.
	/// </summary>
	private void handleTestOptionSelected(TestButtons option)
	{
		// Si no se ha seleccionado respuesta marcamos la opcion seleccionada
		if(!_bCheckQuiz)
		{
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
			optionTestSelected = option;
			_quizGUI.PressTestOption(optionTestSelected);
		}
	}

	private void true1MethodButton()
	{
		handleTrueFalseButton(TrueFalseState.True, 0);
	}
	private void false1MethodButton()
	{
		handleTrueFalseButton(TrueFalseState.False, 0);
	}
	private void true2MethodButton()
	{
		handleTrueFalseButton(TrueFalseState.True, 1);
	}
	private void false2MethodButton()
	{
		handleTrueFalseButton(TrueFalseState.False, 1);
	}
	private void true3MethodButton()
	{
		handleTrueFalseButton(TrueFalseState.True, 2);
	}
	private void false3MethodButton()
	{
		handleTrueFalseButton(TrueFalseState.False, 2);
	}
	private void true4MethodButton()
	{
		handleTrueFalseButton(TrueFalseState.True, 3);
	}
	private void false4MethodButton()
	{
		handleTrueFalseButton(TrueFalseState.False, 3);
	}
	private void handleTrueFalseButton(TrueFalseState state, int index)
	{
		if(!_bCheckQuiz)
		{
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
			truefalseAnswers[index] = state;
			_quizGUI.selectQuestionTest(state, index);
		}
	}

	/// <summary>
	/// Clears the per-exercise answer state; the check-button path calls this after endExercise,
	/// whose nextExercise has already set up the next panel up to its frame wait, so the countdown
	/// starts only after this reset.
	/// </summary>
	private void resetQuiz()
	{
		_quizGUI.Clear();
		_quizGUI.ShowTimeOutPopUp(false);

		// reseteamos las respuestas
		optionTestSelected = TestButtons.None;
		_bCheckQuiz = false;

		AsociationQuizActivity.instance.finishCurrentExercice();

		truefalseAnswers[0] = TrueFalseState.None_StateTF; 
		truefalseAnswers[1] = TrueFalseState.None_StateTF; 
		truefalseAnswers[2] = TrueFalseState.None_StateTF; 
		truefalseAnswers[3] = TrueFalseState.None_StateTF; 
	}
}
