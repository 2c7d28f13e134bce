using System;
using System.Collections.Generic;
using System.Linq;
using SolarSystem.Host;
using UnityEngine;

// The exercises hub, the quiz and the association question, each reached from the main menu.
public class ExerciseTests : AppTest
{
	internal static GameObject Screen(string name) => GameObject.Find("/UI Root/Camera/" + name);
	internal static GameObject Hub(string name) => Child(Screen("MenuExercices"), name);
	internal static GameObject Quiz(string name) => Child(Screen("Quiz"), name);
	static string Sprite(GameObject go) => go.GetComponent<UISprite>().spriteName;
	static (string, string) Counters() => (Text(Hub("labelTitleExercicesCounter")), Text(Hub("labelTitleTimeCounter")));
	static readonly Color green = new Color32(93, 216, 22, 255), red = new Color32(255, 39, 39, 255), greenName = new Color32(93, 246, 22, 255);

	[Fact]
	public void Hub_doors_open_the_quiz_selector_within_its_bounds_and_the_room()
	{
		StartApp();
		Do("AchivementsButton");
		Assert.Equal("My room", Text(Child(Hub("RoomButton"), "Label")));
		Assert.False(Hub("QuizMenu").activeSelf);
		Do("ExercicesButton");
		Assert.False(Program.Run("RoomButton"));
		Do("wait 1.9");
		Assert.False(Hub("QuizMenu").activeSelf);
		Do("wait 0.2");
		Assert.True(Hub("QuizMenu").activeSelf && Hub("PracticeMenu").activeSelf && Hub("EarthButtonSelected").activeSelf);
		Assert.False(Hub("ExercicesButton").activeSelf || Hub("MoonButtonSelected").activeSelf);
		Assert.Equal(Sheet("exerciceQuizTitle").ToUpper(), Text(Hub("labelTitleQuiz")));
		Assert.Equal(("05", "01:30"), Counters());
		Do(Enumerable.Repeat("IncrementExercicesButton", 12).Concat(Enumerable.Repeat("IncrementTimeButton", 25)).ToArray());
		Assert.Equal(("15", "05:00"), Counters());
		Do(Enumerable.Repeat("DecrementExercicesButton", 12).Concat(Enumerable.Repeat("DecrementTimeButton", 25)).ToArray());
		Assert.Equal(("05", "01:30"), Counters());
		Do("MoonButton");
		Assert.True(Hub("MoonButtonSelected").activeSelf && !Hub("EarthButtonSelected").activeSelf);

		Do("BarMenu/BackButton");
		Assert.False(Hub("QuizMenu").activeSelf);
		Assert.True(Hub("RoomButton").activeSelf && Hub("ExercicesButton").activeSelf);
		Do("RoomButton", "wait 2.1");
		Assert.Equal(0f, Screen("MenuExercices").GetComponent<UIPanel>().alpha);
		Assert.True(GameObject.Find("/Systems/SpaceKidRoom").activeSelf);
		Do("back", "back");
		Assert.True(Screen("MainMenuSolarSystem").GetComponent<UIPanel>().alpha > 0);
	}

	// Answers the question on screen: a test question with its right option or a wrong one, the four statements
	// with 3 right (a pass) or 2; an association question is left as it is. Returns the kind shown.
	static string Answer(bool right)
	{
		if (Quiz("TestPanel").activeSelf)
		{
			TestExercise shown = ExerciseData.ListTestExercises.First(e => e.Question == Text(Quiz("LabelQuestion")));
			char pick = right ? shown.AnswerCorrect[0] : "ABCD".First(c => c != shown.AnswerCorrect[0]);
			Do("TestOption" + pick);
			return "test:" + shown.AnswerCorrect + pick;
		}
		if (Quiz("TrueFalsePanel").activeSelf)
		{
			for (int i = 1; i <= 4; i++)
			{
				bool truth = ExerciseData.ListTrueFalseExercise.First(e => e.Question == Text(Quiz("labelTitleQuestion" + i))).IsTrue;
				Do(((i <= (right ? 3 : 2)) == truth ? "selectTrueButtonQ" : "selectFalseButtonQ") + i);
			}
			return "truefalse";
		}
		Assert.True(Quiz("CheckButton2").activeSelf);
		return "association";
	}

	static string Check => Quiz("CheckButton").activeSelf ? "CheckButton" : "CheckButton2";

	// What the checked question shows: the right option in green and a wrong pick in red, or the statements'
	// right and wrong marks.
	static void AssertMarks(string kind, bool right)
	{
		if (kind.StartsWith("test"))
		{
			Assert.Equal(green, Quiz("LabelTextBox_" + char.ToLower(kind[5])).GetComponent<UILabel>().color);
			if (!right) Assert.Equal(red, Quiz("LabelTextBox_" + char.ToLower(kind[6])).GetComponent<UILabel>().color);
		}
		else if (kind == "truefalse")
			for (int i = 1; i <= 4; i++)
			{
				GameObject q = Quiz("Question" + i);
				bool ok = i <= (right ? 3 : 2);
				Assert.Equal((ok, !ok), (Child(q, "solutionCorrect").activeSelf, Child(q, "solutionWrong").activeSelf));
				Assert.Contains(ok ? "T-F-right" : "T-F-wrong", new[] { Sprite(Child(q, "selectBarTrue")), Sprite(Child(q, "selectBarFalse")) });
			}
	}

	/// <summary>
	/// Plays the quiz on screen: the first `right` test and true/false questions answered right, the others wrong,
	/// association questions left as they are. Slow: the first question runs out of time, the others are checked
	/// after 10 s. Returns the kinds in order.
	/// </summary>
	internal static List<string> Play(int right, bool slow = false)
	{
		var kinds = new List<string>();
		Do("wait 0.2");
		int total = int.Parse(Text(Quiz("labelTitleCurrentExercice")).Split('/')[1]);
		for (int i = 1; i <= total; i++)
		{
			Assert.Equal(i + "/" + total, Text(Quiz("labelTitleCurrentExercice")));
			bool ok = kinds.Count(k => k != "association") < right;
			string kind = Answer(ok);
			kinds.Add(kind.Split(':')[0]);
			if (slow && i == 1)
			{
				int waited = 0;
				for (; !Quiz("TimeOutPopUp").activeSelf && waited < 100; waited++) Do("wait 1");
				Assert.InRange(waited, 90, 96);
				Assert.Equal(("00:00", "Time is up!"), (Text(Quiz("labelTitleTimeCounter")), Text(Quiz("TimeOutTitleLabel"))));
			}
			else
			{
				if (slow) Do("wait 10");
				if (slow) Assert.InRange(Seconds(Text(Quiz("labelTitleTimeCounter"))), 79, 81);
				Do(Check);
			}
			AssertMarks(kind, ok);
			Assert.Equal(i < total ? "Next" : "Results", Text(Child(Quiz(Check), "labelTitleCheckButton")));
			Do(Check);
		}
		Assert.True(Quiz("ResultPopUp").activeSelf && !Quiz("Control").activeSelf);
		return kinds;
	}

	static (string, string, string) Result() => (Text(Quiz("labelTotalCorrect")), Text(Quiz("labelTotalWrong")), Text(Quiz("labelTotalPercentage")));

	[Fact]
	public void Quiz_mixes_questions_marks_answers_times_out_scores_and_unlocks_the_robot()
	{
		StartApp();
		// A quiz left at once: its clock does not run on into the next one.
		Do("AchivementsButton", "ExercicesButton", "wait 2.1", "StartQuizButton", "back", "wait 100", "StartQuizButton");

		// 5 questions: one association, two true/false blocks, two test questions; 2 right: 40 %.
		List<string> kinds = Play(2, slow: true);
		Assert.Equal(new[] { 1, 2, 2 }, new[] { "association", "truefalse", "test" }.Select(k => kinds.Count(x => x == k)));
		Assert.Equal(("2", "3", "40%"), Result());
		Assert.InRange(Seconds(Text(Quiz("labelTotalTime"))), 125, 140);
		Assert.Equal((40f, Sheet("robotState1Achievement")), (PlayerPrefs.GetFloat("PercentQuiz"), PopupText));

		// New: the selector again; a new quiz answered at once takes no time.
		Do("NewButton");
		Assert.Equal(0f, Screen("Quiz").GetComponent<UIPanel>().alpha);
		Assert.Equal(("05", "01:30"), Counters());
		Do("StartQuizButton");
		kinds = Play(3);
		Assert.Equal(("3", "2", "60%", "00:00"), (Result().Item1, Result().Item2, Result().Item3, Text(Quiz("labelTotalTime"))));
		Assert.InRange(int.Parse(Text(Quiz("labelTotalPoints"))), 2970, 3000);
		Assert.Equal((60f, Sheet("robotState2Achievement")), (PlayerPrefs.GetFloat("PercentQuiz"), PopupText));

		// Retry: the same questions; the best percentage is kept.
		Do("RetryButton");
		Assert.Equal(kinds, Play(4));
		Assert.Equal((("4", "1", "80%"), 80f, Sheet("robotState3Achievement")), (Result(), PlayerPrefs.GetFloat("PercentQuiz"), PopupText));
		Do("RetryButton");
		Play(0);
		Assert.Equal((("0", "5", "0%"), 80f), (Result(), PlayerPrefs.GetFloat("PercentQuiz")));
		Do("NewButton", "back");
		Assert.True(Hub("RoomButton").activeSelf);
	}

	static readonly string[] panels = { "PlanetsNamesPanel", "EarthLayersPanel", "MoonPhasesPanel", "PlanetsOrderPanel", "PlanetsCompositionPanel", "CelestBodyPanel" };
	static string Cap(string s) => char.ToUpper(s[0]) + s.Substring(1);

	// Drags each item of the association question shown onto its container; a miss then drops the first item on the
	// second container too (the last drop on a container counts).
	static void Solve(QuizAsociationGUI gui, string panel, bool miss)
	{
		var drops = new List<(string item, string on)>();
		// Each of the five option labels that names one of keys goes onto the container of that key.
		void ByName(string[] keys, string option, string container)
		{
			for (int j = 0; j < 5; j++)
			{
				int c = Array.FindIndex(keys, k => Sheet(k, "Names") == Text(Child(gui, option + j)));
				if (c >= 0) drops.Add((option + j, string.Format(container, c)));
			}
		}
		switch (panel)
		{
			case "PlanetsNamesPanel":
				for (int i = 0; i < 8; i++) drops.Add((Cap(Sprite(Child(gui, "PlanetGroup" + i).transform.GetChild(0).gameObject)) + "Label", "PlanetGroup" + i));
				break;
			case "EarthLayersPanel":
				ByName(new[] { "layerCore", "layerMantle", "layerCrust" }, "LabelEarthLayersOption", "EarthLayerGroup{0}");
				break;
			case "MoonPhasesPanel":
				ByName(new[] { gui.Phase0, gui.Phase1, gui.Phase2, gui.Phase3 }.Select(s => s.spriteName + "Key").ToArray(), "labelMoonPhaseOption", "Phase{0}Container");
				break;
			case "PlanetsCompositionPanel": // all on the rocky planets' surface, giants first, then the giants moved to theirs
				for (int i = 0; i < 12; i++) drops.Add(($"{PlanetScreens.Planets[(i + 4) % 8].ToLower()}/PlanetDragItem", "PlanetsSurfaceComposition" + i / 8));
				break;
			case "PlanetsOrderPanel":
				for (int n = 0; n < 8; n++) Do($"drag {gui.PlanetsSelector.name} {Cap(gui.PlanetsSelector.spriteName)}", "PlanetsOrderPanel/NextButton");
				return;
			case "CelestBodyPanel":
				for (int i = 0; i < 3; i++)
				{
					for (int n = 0; n < 4 && Sheet(gui.CelestBodySelector.spriteName + "def", "Ex_Asociation") != Text(Child(gui, "labelCelestBodyOption" + i)); n++)
						Do("NextCelestBodyButton");
					Do("drag CelestBodySelector spriteCelestBodyOption" + i);
				}
				return;
		}
		if (miss) drops.Add((drops[0].item, drops[1].on));
		Do(drops.Select(d => $"drag {d.item} {d.on}").ToArray());
	}

	[Fact]
	public void Association_questions_are_right_only_when_every_container_holds_its_item()
	{
		StartApp();
		Do("AchivementsButton", "ExercicesButton", "wait 2.1");
		QuizAsociationGUI gui = Screen("AsociationQuizGUI").GetComponent<QuizAsociationGUI>();
		GameObject[] layers = new[] { 0, 1, 2 }.Select(g => Child(Child(gui, "EarthLayerGroup" + g), "labelLayerEarth")).ToArray();
		UILabel Name(int g) => Child(Child(gui, "PlanetGroup" + g), "label").GetComponent<UILabel>();
		var solved = new HashSet<string>();
		bool missed = false, retry = false;
		// 15-question quizzes (three association questions each) until each kind was answered right; the planet
		// names first with one name dropped twice, then right in the quiz's Retry.
		for (int quiz = 0; solved.Count < panels.Length; quiz++)
		{
			Assert.True(quiz < 8, "kinds never shown: " + string.Join(" ", panels.Except(solved)));
			if (!retry) Do(Enumerable.Repeat("IncrementExercicesButton", 10).Append("StartQuizButton").ToArray());
			int right = 0;
			retry = false;
			for (int i = 0; i < 15; i++)
			{
				string panel = panels.FirstOrDefault(p => Child(gui, p).activeInHierarchy);
				bool miss = panel == "PlanetsNamesPanel" && !missed, solve = panel != null && !solved.Contains(panel);
				if (solve) Solve(gui, panel, miss);
				Do(Check);
				if (miss) Assert.Equal((greenName, red, greenName, Name(0).text), (Name(0).color, Name(1).color, Name(2).color, Name(1).text));
				else if (solve && solved.Add(panel)) right++;
				missed |= miss;
				retry |= miss;
				if (solve && panel == "EarthLayersPanel") Assert.All(layers, l => Assert.Equal(greenName, l.GetComponent<UILabel>().color));
				if (solve && panel == "PlanetsCompositionPanel") Assert.All(PlanetScreens.Planets, p => Assert.Equal("tick", Sprite(gui.PlanetsCompositionPanel.transform.Find(p.ToLower() + "/solution").gameObject)));
				Do(Check);
				// Left, the Earth layers' names are cleared, and the planets order shows its empty slots again, as its Retry shows them.
				if (solve && panel == "EarthLayersPanel") Assert.All(layers, l => Assert.Equal("", Text(l)));
				if (solve && panel == "PlanetsOrderPanel")
					Assert.All(PlanetScreens.Planets, p => Assert.Equal("circulo-planetas", Sprite(Child(gui, p))));
			}
			Assert.Equal(right.ToString(), Text(Quiz("labelTotalCorrect")));
			Do(retry ? "RetryButton" : "NewButton");
		}
	}
}
