using System;
using System.Collections.Generic;
using System.Linq;
using SolarSystem.Host;
using UnityEngine;
using Object = UnityEngine.Object;

// Earth practice and Moon practice, from the main menu: the space station, its Exercises door, the practice chosen.
public class PracticeTests : AppTest
{
	static PhasesMoonInteraction MoonSystem(string name) => GameObject.Find("/Systems").transform.Find(name).GetComponent<PhasesMoonInteraction>();
	// The orbit marker a check lights: child id of the system's OrbitPoints.
	static string Marker(GameObject orbitPoints, int id) => orbitPoints.transform.GetChild(id).GetComponent<MeshRenderer>().material.name;

	// Runs frames of 0.25 s until done, at most maxSeconds; returns the time it took.
	static float RunUntil(Func<bool> done, float maxSeconds)
	{
		float start = Time.time;
		while (!done())
		{
			Assert.True(Time.time - start < maxSeconds, "still waiting after " + maxSeconds + " s");
			EngineHost.Frame(0.25f);
		}
		return Time.time - start;
	}

	static InteractiveExerciseGUI StartPractice(string choice)
	{
		Do("AchivementsButton", "ExercicesButton", "wait 2", choice, "StartPracticeButton");
		InteractiveExerciseGUI gui = GameObject.Find("/UI Root/Camera/InteractiveExercise").GetComponent<InteractiveExerciseGUI>();
		Assert.Equal(0f, GameObject.Find("/UI Root/Camera/MenuExercices").GetComponent<UIPanel>().alpha);
		Assert.Equal(("1/5", "01:30", "CHECK"), (gui.LabelNumberQuestions.text, gui.LabelTime.text, gui.LabelCorrectExerciseButton.text));
		return gui;
	}

	// The finger turns the Earth 0.01 radians a pixel to the left from its centre.
	static void TurnEarthTo(float degrees)
	{
		Transform planet = Object.FindObjectOfType<CelestInteraction>().transform.Find("planet");
		Vector3 centre = Program.ScreenPoint("Earth/planet").Value;
		Do($"drag Earth/planet {(int)(centre.x - Mathf.DeltaAngle(planet.localEulerAngles.y, degrees) * Mathf.Deg2Rad / 0.01f)},{(int)centre.y}");
	}

	[Fact]
	public void Earth_practice_asks_seasons_and_day_and_night_and_gives_gold_for_five()
	{
		StartApp();
		InteractiveExerciseGUI gui = StartPractice("EarthButton");
		int seasonsAsked = 0;
		for (int q = 1; q <= 5; q++)
		{
			Assert.Equal(q + "/5", gui.LabelNumberQuestions.text);
			string text = gui.LabelDescExercise.text;
			int period = Array.FindIndex(PracticeScreens.Periods, p => text == Sheet("interExercise" + p + "HN") || text == Sheet("interExercise" + p + "HS"));
			Do("wait 5");
			if (period >= 0)
			{
				seasonsAsked++;
				Assert.Null(Object.FindObjectOfType<CelestInteraction>());
				// The Earth follows the finger from March (where each question starts it) to the period's marker, by
				// June unless that is December.
				Do($"drag DragObject {(period == 1 ? "" : "Point1 ")}Point{period + 1}");
			}
			else
			{
				Assert.Contains(text, new[] { "American", "Europe", "African", "Asiatic" }.Select(c => Sheet("interExerciseDayNight" + c)));
				Assert.Null(Object.FindObjectOfType<DragRoundPlanet>());
				TurnEarthTo(200);
			}
			Do("CorrectExerciseButton");
			Assert.True(gui.CorrectAnswer.activeSelf);
			Assert.Equal("Correct!", gui.LabelCorrectAnswer.text);
			if (period >= 0) Assert.Equal("orbitPointSelected", Marker(Object.FindObjectOfType<DragRoundPlanet>().OrbitPoints, period + 1));
			Assert.Equal(q < 5 ? "NEXT" : "FINISH", gui.LabelCorrectExerciseButton.text);
			Do("CorrectExerciseButton");
		}
		Assert.Equal(3, seasonsAsked);
		Assert.True(gui.ObjectResultPopup.activeSelf);
		Assert.False(gui.ControlObject.activeSelf);
		Assert.Equal(("5", "0"), (gui.descCorrectAnswer.text, gui.descWrongAnswer.text));
		Assert.InRange(Seconds(gui.descTimer.text), 20, 25);
		Assert.Equal(0, PlayerPrefs.GetInt("achieveEarthGold", 1));
		Assert.False(PlayerPrefs.HasKey("achieveEarthSilver"));
		Assert.Equal(Sheet("achieveEarthGoldUnblock"), PopupText);

		Do("ButtonNewExercise");
		Assert.Equal(0f, gui.GetComponent<UIPanel>().alpha);
		Assert.NotNull(GameObject.Find("/UI Root/Camera/MenuExercices/QuizMenu"));
	}

	[Fact]
	public void Moon_practice_after_the_phases_section_asks_phases_and_eclipses_and_a_timed_out_answer_leaves_silver()
	{
		StartApp();
		// The learn section's phases first, in the same systems: their orbit markers hidden there.
		Do("MoonButton", "PhasesOption", "InfoMoonButtonButton", "drag innerMoonPlanet thirdQuarterKey");
		PhasesMoonInteraction phases = MoonSystem("MoonPhase"), eclipses = MoonSystem("Eclipses");
		Assert.False(phases.OrbitPoints.activeSelf);
		Do("back", "back");

		InteractiveExerciseGUI gui = StartPractice("MoonButton");
		var asked = new List<string>();
		for (int q = 1; q <= 5; q++)
		{
			string text = gui.LabelDescExercise.text;
			int phase = Array.FindIndex(SunEarthMoonScreens.MoonPhases, k => text == Sheet("DescMoonPhasesExercise") + " " + Sheet(k, "Names"));
			int eclipse = text == Sheet("interactiveExerciseMoonEclipse") ? 0 : text == Sheet("interactiveExerciseSunEclipse") ? 1 : -1;
			Assert.True(phase >= 0 || eclipse >= 0, text);
			Assert.Equal((phase >= 0, eclipse >= 0), (phases.gameObject.activeSelf, eclipses.gameObject.activeSelf));
			asked.Add(phase >= 0 ? "phase" : eclipse == 0 ? "moon eclipse" : "sun eclipse");
			// Marker i + 1 of the system asked about: phase i, or the lunar (1) and the solar (2) eclipse.
			int marker = (phase >= 0 ? phase : eclipse) + 1;
			if (q < 5)
			{
				Do("wait 5", "drag innerMoonPlanet Point" + marker, "CorrectExerciseButton");
				Assert.True(gui.CorrectAnswer.activeSelf);
				Assert.Equal("orbitPointSelected", Marker((phase >= 0 ? phases : eclipses).OrbitPoints, marker));
				Do("CorrectExerciseButton");
			}
			else
			{
				// Left alone: after 00:00 the time runs out, and 2 s later the answer is checked.
				Assert.InRange(RunUntil(() => gui.ObjectTimeOutPopup.activeSelf, 100), 90, 96);
				Assert.Equal(("00:00", "Time is up!"), (gui.LabelTime.text, gui.labelTimeOutPopup.text));
				Assert.InRange(RunUntil(() => gui.IncorrectAnswer.activeSelf, 3), 1.5f, 2.5f);
				Assert.Equal(("Wrong answer", "FINISH"), (gui.LabelIncorrectAnswer.text, gui.LabelCorrectExerciseButton.text));
				Do("CorrectExerciseButton");
			}
		}
		Assert.Equal(new[] { 3, 1, 1 }, new[] { "phase", "moon eclipse", "sun eclipse" }.Select(k => asked.Count(a => a == k)));
		Assert.Equal(("4", "1"), (gui.descCorrectAnswer.text, gui.descWrongAnswer.text));
		Assert.InRange(Seconds(gui.descTimer.text), 105, 111);
		Assert.Equal(0, PlayerPrefs.GetInt("achieveMoonSilver", 1));
		Assert.False(PlayerPrefs.HasKey("achieveMoonGold"));
		Assert.Equal(Sheet("achieveMoonSilverUnblock"), PopupText);
		Assert.False(phases.gameObject.activeSelf || eclipses.gameObject.activeSelf);
	}
}
