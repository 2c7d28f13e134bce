using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// J22 exercises hub, J23 quiz, J24 association question.
public class ExerciseTests : ExerciseScene
{
	[Fact]
	public void Hub_doors_open_the_quiz_selector_within_its_bounds_and_the_room()
	{
		MenuExercicesGUI hub = BuildHub();
		BuildRoom();
		MenuExercicesActivity.instance.init();
		GameObject H(string name) => Child(hub, name);
		(string, string) Counters() => (Text(H("labelTitleExercicesCounter")), Text(H("labelTitleTimeCounter")));
		void TapTimes(string button, int n) { for (int i = 0; i < n; i++) Tap(H(button)); }

		Assert.Equal("My room", Text(H("Label")));
		Assert.False(H("QuizMenu").activeSelf);
		Tap(H("ExercicesButton"));
		Assert.False(UICamera.Tap(H("RoomButton")));
		EngineHost.RunFor(1.9f);
		Assert.False(H("QuizMenu").activeSelf);
		EngineHost.RunFor(0.2f);
		Assert.True(H("QuizMenu").activeSelf && H("PracticeMenu").activeSelf && H("EarthButtonSelected").activeSelf);
		Assert.False(H("ExercicesButton").activeSelf || H("MoonButtonSelected").activeSelf);
		Assert.Equal(Sheet("exerciceQuizTitle").ToUpper(), Text(H("labelTitleQuiz")));
		Assert.Equal(("05", "01:30"), Counters());
		TapTimes("IncrementExercicesButton", 12);
		TapTimes("IncrementTimeButton", 25);
		Assert.Equal(("15", "05:00"), Counters());
		TapTimes("DecrementExercicesButton", 12);
		TapTimes("DecrementTimeButton", 25);
		Assert.Equal(("05", "01:30"), Counters());
		Tap(H("MoonButton"));
		Assert.True(H("MoonButtonSelected").activeSelf && !H("EarthButtonSelected").activeSelf);

		Tap(H("BackButton"));
		Assert.False(H("QuizMenu").activeSelf);
		Assert.True(H("RoomButton").activeSelf && H("ExercicesButton").activeSelf);

		Tap(H("RoomButton"));
		EngineHost.RunFor(2.1f);
		Assert.Equal(0f, hub.GetComponent<UIPanel>().alpha);
		Assert.Equal(Activity.State.OPENED, AchivementsActivity.instance.state);
	}

	// Answers the question on screen: a test question with its right option or a wrong one, the four statements
	// with the first `rightStatements` right; an association question is left as it is. Returns the kind shown.
	static string Answer(QuizGUI quiz, bool rightTest, int rightStatements)
	{
		if (Child(quiz, "TestPanel").activeSelf)
		{
			TestExercise shown = ExerciseData.ListTestExercises.First(e => e.Question == Text(Child(quiz, "LabelQuestion")));
			char pick = rightTest ? shown.AnswerCorrect[0] : "ABCD".First(c => c != shown.AnswerCorrect[0]);
			Tap(Child(quiz, "TestOption" + pick));
			return "test:" + shown.AnswerCorrect + pick;
		}
		if (Child(quiz, "TrueFalsePanel").activeSelf)
		{
			for (int i = 1; i <= 4; i++)
			{
				bool truth = ExerciseData.ListTrueFalseExercise.First(e => e.Question == Text(Child(quiz, "labelTitleQuestion" + i))).IsTrue;
				Tap(Child(quiz, ((i <= rightStatements) == truth ? "selectTrueButtonQ" : "selectFalseButtonQ") + i));
			}
			return "truefalse";
		}
		Assert.True(Child(quiz, "CheckButton2").activeSelf);
		return "association";
	}

	static GameObject CheckButton(QuizGUI quiz) => Child(quiz, "CheckButton").activeSelf ? Child(quiz, "CheckButton") : Child(quiz, "CheckButton2");

	// What the checked question shows: the right option in green and a wrong pick in red, or the statements'
	// right and wrong marks.
	static void AssertMarks(QuizGUI quiz, string kind, int rightStatements)
	{
		Color green = new Color32(93, 216, 22, 255), red = new Color32(255, 39, 39, 255);
		if (kind.StartsWith("test"))
		{
			Assert.Equal(green, Child(quiz, "LabelTextBox_" + char.ToLower(kind[5])).GetComponent<UILabel>().color);
			if (kind[5] != kind[6]) Assert.Equal(red, Child(quiz, "LabelTextBox_" + char.ToLower(kind[6])).GetComponent<UILabel>().color);
		}
		else if (kind == "truefalse")
			for (int i = 1; i <= 4; i++)
			{
				GameObject q = Child(quiz, "Question" + i);
				Assert.Equal(i <= rightStatements, Child(q, "solutionCorrect").activeSelf);
				Assert.Equal(i > rightStatements, Child(q, "solutionWrong").activeSelf);
				Assert.Contains(i <= rightStatements ? "T-F-right" : "T-F-wrong", new[] { Sprite(Child(q, "selectBarTrue")), Sprite(Child(q, "selectBarFalse")) });
			}
	}

	static (string, string, string, string, string) Result(QuizGUI q) => (Text(Child(q, "labelTotalCorrect")), Text(Child(q, "labelTotalWrong")),
		Text(Child(q, "labelTotalPercentage")), Text(Child(q, "labelTotalTime")), Text(Child(q, "labelTotalPoints")));

	[Fact]
	public void Quiz_mixes_questions_marks_answers_times_out_and_scores_each_run_alone()
	{
		ExerciseData.CacheTestExercise();
		ExerciseData.CacheTrueFalseExercise();
		QuizGUI quiz = BuildQuiz();
		BuildAssociation();
		MenuExercicesGUI hub = OpenSelector();
		Tap(Child(hub, "IncrementExercicesButton"));
		Tap(Child(hub, "StartQuizButton"));
		EngineHost.Frames(3);

		// First run: 6 questions, the first left to time out with its answer chosen, the others checked after 10 s.
		var kinds = new List<string>();
		for (int i = 1; i <= 6; i++)
		{
			Assert.Equal(i + "/6", Text(Child(quiz, "labelTitleCurrentExercice")));
			string kind = Answer(quiz, true, 3);
			kinds.Add(kind.Split(':')[0]);
			if (i == 1)
			{
				Assert.InRange(RunUntil(() => Child(quiz, "TimeOutPopUp").activeSelf, 100), 90, 96);
				Assert.Equal("00:00", Text(Child(quiz, "labelTitleTimeCounter")));
				Assert.Equal("Time is up!", Text(Child(quiz, "TimeOutTitleLabel")));
			}
			else
			{
				EngineHost.RunFor(10);
				Assert.InRange(Seconds(Text(Child(quiz, "labelTitleTimeCounter"))), 79, 81);
				Tap(CheckButton(quiz));
			}
			AssertMarks(quiz, kind, 3);
			if (kind != "association") Assert.Equal(i < 6 ? "Next" : "Results", Text(Child(quiz, "labelTitleCheckButton")));
			Tap(CheckButton(quiz));
			EngineHost.Frames(3);
		}
		// A fifth of the questions are association ones, half the rest (rounded up) true/false blocks.
		Assert.Equal(new[] { 1, 3, 2 }, new[] { "association", "truefalse", "test" }.Select(k => kinds.Count(x => x == k)));
		Assert.True(Child(quiz, "ResultPopUp").activeSelf);
		Assert.False(Child(quiz, "Control").activeSelf);
		var first = Result(quiz);
		Assert.Equal(("5", "1", "83%"), (first.Item1, first.Item2, first.Item3));
		Assert.InRange(Seconds(first.Item4), 130, 145);
		Assert.InRange(int.Parse(first.Item5), 100 + 4 * 880, 5 * 920);
		Assert.Equal(83f, PlayerPrefs.GetFloat("PercentQuiz"));
		Assert.Equal("Your robot is complete. Well done!", PopupText);
		Assert.True(PlayerPrefs.HasKey("RobotState3") && !PlayerPrefs.HasKey("RobotState2"));

		// Retry: the same questions, answered at once and wrong (tests wrong, 2 of 4 statements right): a run of its own.
		Tap(Child(quiz, "RetryButton"));
		EngineHost.Frames(3);
		for (int i = 1; i <= 6; i++)
		{
			string kind = Answer(quiz, false, 2);
			Assert.Equal(kinds[i - 1], kind.Split(':')[0]);
			Tap(CheckButton(quiz));
			AssertMarks(quiz, kind, 2);
			Tap(CheckButton(quiz));
			EngineHost.Frames(3);
		}
		Assert.Equal(("0", "6", "0%", "00:00", "0"), Result(quiz));
		Assert.Equal(83f, PlayerPrefs.GetFloat("PercentQuiz"));

		Tap(Child(quiz, "NewButton"));
		Assert.Equal(0f, quiz.GetComponent<UIPanel>().alpha);
		Assert.True(Child(hub, "QuizMenu").activeSelf && Child(hub, "PracticeMenu").activeSelf);
		Assert.Equal(("05", "01:30"), (Text(Child(hub, "labelTitleExercicesCounter")), Text(Child(hub, "labelTitleTimeCounter"))));
	}

	[Theory]
	[InlineData(39f, null)]
	[InlineData(40f, "robotState1Achievement")]
	[InlineData(79f, "robotState2Achievement")]
	public void Best_quiz_percentage_unlocks_the_robot_stage(float best, string message)
	{
		PlayerPrefs.SetFloat("PercentQuiz", best);
		AchieveManager.showRobotAchivements();
		Assert.Equal(message == null ? "" : Sheet(message), PopupText);
		Assert.Equal(best >= 60 ? AchieveManager.RobotX15State.State_2 : best >= 40 ? AchieveManager.RobotX15State.State_1 : AchieveManager.RobotX15State.No_State,
			AchieveManager.GetStateRobotX15());
	}

	[Fact]
	public void Planet_names_association_is_right_only_when_every_container_holds_its_own_name()
	{
		BuildQuiz();
		QuizAsociationGUI gui = BuildAssociation();
		AsociationQuizActivity.instance.initAsociatonQuiz(AsociationQuizActivity.AsociationTypeQuestion.PLANETS_NAME);
		Assert.Equal(Sheet("planetNames", "Ex_Asociation"), gui.LabelSentence.text);
		GameObject Group(int i) => Child(gui, "PlanetGroup" + i);
		string PlanetOf(int i) => Sprite(Group(i).transform.GetChild(0).gameObject);
		GameObject NameLabel(string p) => Child(gui, char.ToUpper(p[0]) + p.Substring(1) + "Label");
		Assert.Equal(Planets.OrderBy(p => p), Enumerable.Range(0, 8).Select(PlanetOf).OrderBy(p => p));

		// The names of Mercury and Venus swapped: each shows in the container it was dropped on.
		string Swapped(string p) => p == "mercury" ? "venus" : p == "venus" ? "mercury" : p;
		for (int i = 0; i < 8; i++)
			Assert.True(UICamera.Drag(NameLabel(Swapped(PlanetOf(i))), Group(i)));
		int mercury = Enumerable.Range(0, 8).First(i => PlanetOf(i) == "mercury"), earth = Enumerable.Range(0, 8).First(i => PlanetOf(i) == "earth");
		Assert.Equal("Venus", Text(Child(Group(mercury), "label")));
		Assert.False(AsociationQuizActivity.instance.CheckAnswer());
		Assert.Equal((Color)new Color32(255, 39, 39, 255), Child(Group(mercury), "label").GetComponent<UILabel>().color);
		Assert.Equal((Color)new Color32(93, 246, 22, 255), Child(Group(earth), "label").GetComponent<UILabel>().color);

		// The last drop on a container is the one that counts.
		foreach (string p in new[] { "mercury", "venus" })
			UICamera.Drag(NameLabel(p), Group(Enumerable.Range(0, 8).First(i => PlanetOf(i) == p)));
		Assert.True(AsociationQuizActivity.instance.CheckAnswer());
		Assert.Equal("Mercury", Text(Child(Group(mercury), "label")));
	}

	[Fact]
	public void Composition_check_finds_a_planet_in_any_slot_of_its_group()
	{
		BuildQuiz();
		QuizAsociationGUI gui = BuildAssociation();
		AsociationQuizActivity.instance.initAsociatonQuiz(AsociationQuizActivity.AsociationTypeQuestion.PLANETS_COMPOSITION);
		Transform panel = gui.PlanetsCompositionPanel.transform;
		GameObject Item(string p) => panel.Find(p + "/PlanetDragItem").gameObject;
		// All eight dropped on the rocky group, giants first, then the giants moved to theirs: the rocky planets
		// stay in the later slots of their group's list.
		foreach (string p in Planets.Skip(4).Concat(Planets.Take(4)))
			Assert.True(UICamera.Drag(Item(p), gui.PlanetsSurfaceComposition0));
		foreach (string p in Planets.Skip(4))
			UICamera.Drag(Item(p), gui.PlanetsSurfaceComposition1);
		Assert.True(AsociationQuizActivity.instance.CheckAnswer());
		Assert.All(Planets, p => Assert.Equal("tick", Sprite(panel.Find(p + "/solution").gameObject)));
	}
}
