using System;
using System.Collections.Generic;
using System.Linq;
using SolarSystem.Host;
using UnityEngine;

// J25 Earth practice, J26 Moon practice.
public class PracticeTests : ExerciseScene
{
	Material plain, lit;

	static Vector3 OnOrbit(float degrees) => 10 * new Vector3(Mathf.Sin(degrees * Mathf.Deg2Rad), 0, Mathf.Cos(degrees * Mathf.Deg2Rad));

	static Camera TopCamera(GameObject parent, string name)
	{
		Camera cam = SceneKit.Make(parent, name + ":Camera").GetComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 20;
		cam.transform.localPosition = new Vector3(0, 50, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		return cam;
	}

	// Points on an orbit of radius 10, each a trigger zone (lying just under the moving body) made by `kind`;
	// they follow the orbit line, child 0 of OrbitPoints.
	static void Zones<T>(GameObject orbitPoints, float[] angles, Action<T, int> set) where T : Component
	{
		SceneKit.Make(orbitPoints, "Orbit");
		for (int i = 0; i < angles.Length; i++)
		{
			GameObject zone = SceneKit.Make(orbitPoints, "Point" + (i + 1) + ":MeshRenderer,BoxCollider," + typeof(T).Name);
			BoxCollider box = zone.GetComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(2, 2, 2);
			zone.transform.position = orbitPoints.transform.position + OnOrbit(angles[i]) + new Vector3(0, -0.5f, 0);
			set(zone.GetComponent<T>(), i);
		}
	}

	static readonly string[] PhaseKeys = { "fullMoonKey", "waningGibbousKey", "thirdQuarterKey", "waningCrescentKey", "newMoonKey", "waxingCrescentKey", "firstQuarterKey", "waxingGibbousKey" };
	static readonly float[] PhaseAngles = Enumerable.Range(0, 8).Select(i => 22.5f + 45 * i).ToArray();
	static readonly string[] Periods = { "21June", "21December", "21March", "23September" };
	static readonly float[] PeriodAngles = { 90, 270, 0, 180 };

	// Moon interaction under /Systems: the Moon at 10 from the Earth at the start of its orbit, tagged as the
	// triggers expect, with the exercise's top camera.
	PhasesMoonInteraction MoonSystem(string name, Camera cam)
	{
		GameObject system = SceneKit.Make(Root("Systems"), name);
		system.SetActive(false);
		GameObject moon = SceneKit.Make(system, "MoonGroup/innerMoonPlanet:BoxCollider");
		moon.tag = "CelestBody";
		moon.transform.localPosition = new Vector3(0, 0, 10);
		moon.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		SceneKit.Make(system, "OrbitPoints");
		PhasesMoonInteraction m = system.AddComponent<PhasesMoonInteraction>();
		(m.CameraInteraction, m.ColliderMoon, m.OrbitPointMaterial, m.OrbitPointSelectMaterial) = (cam, moon.GetComponent<BoxCollider>(), plain, lit);
		SceneKit.Wire(system);
		return m;
	}

	InteractiveExerciseGUI BuildPractice()
	{
		InteractiveExerciseGUI gui = SceneKit.BuildScreen<InteractiveExerciseGUI>(ui, "InteractiveExercise:UIPanel", "BackButton:BoxCollider",
			"CorrectExerciseButton:BoxCollider", "CorrectExerciseButton/LabelCorrectExerciseButton", "ControlObject/LabelNumberQuestions", "ControlObject/LabelTime",
			"DescExercise/LabelDescExercise", "CorrectAnswer/LabelCorrectAnswer", "IncorrectAnswer/LabelIncorrectAnswer", "ObjectTimeOutPopup/labelTimeOutPopup",
			"ObjectResultPopup/titleResultPopup", "ObjectResultPopup/titleCorrectAnswer", "ObjectResultPopup/descCorrectAnswer", "ObjectResultPopup/titleWrongAnswer",
			"ObjectResultPopup/descWrongAnswer", "ObjectResultPopup/titleTimer", "ObjectResultPopup/descTimer", "ObjectResultPopup/ButtonNewExercise:BoxCollider",
			"ObjectResultPopup/ButtonNewExercise/titleButtonNewExercise", "ObjectResultPopup/ButtonRetryExercise:BoxCollider",
			"ObjectResultPopup/ButtonRetryExercise/titleButtonRetryExercise", "TimePanel");
		(plain, lit) = (new Material((Shader)null) { name = "point" }, new Material((Shader)null) { name = "point selected" });
		Main.MainCameraOrthographic = SceneKit.Make(null, "noARCamera:Camera").GetComponent<Camera>();
		// The Moon menu, closed: the moon triggers ask it whether it is open.
		GameObject moonMenu = SceneKit.Make(Root("Activities"), "MenuMoonActivity");
		moonMenu.SetActive(false);
		moonMenu.AddComponent<MenuMoonActivity>();

		Camera top = TopCamera(Root("Systems"), "ExerciseCamera");
		Zones<TriggerPhasesMoon>(MoonSystem("MoonPhase", top).OrbitPoints, PhaseAngles, (t, i) => t.keyMoonPhase = PhaseKeys[i]);
		Zones<TriggerEclipsesMoon>(MoonSystem("Eclipses", top).OrbitPoints, new float[] { 90, 270 }, (t, i) => t.TypeEclipse = i == 0 ? "moonEclipse" : "sunEclipse");
		foreach (string moon in new[] { "MoonPhase", "Eclipses" })
			Root("Systems").transform.Find(moon).position = new Vector3(0, 8.5f, 0); // the Moon's height offset

		// The Earth around the Sun for the seasons, turned by dragging; the day/night Earth with its own camera.
		GameObject seasons = EngineHost.NewPrefab("ExerciseSeasonSystem");
		GameObject earth = SceneKit.Make(seasons, "CenterReferenceObject", "VisorCamera:Camera", "OrbitPoints", "GroupDragObject/DragObject:BoxCollider");
		earth.tag = "ColliderDrag";
		earth.transform.localPosition = new Vector3(0, 0, 10);
		earth.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		TopCamera(seasons, "CameraInteraction");
		DragRoundPlanet drag = seasons.AddComponent<DragRoundPlanet>();
		(drag.OrbitPointMaterial, drag.OrbitPointSelectMaterial) = (plain, lit);
		Zones<TriggerSeasonDetector>(seasons.transform.Find("OrbitPoints").gameObject, PeriodAngles, (t, i) => (t.DragPlanet, t.keyPeriodSeason) = (drag, Periods[i]));
		SceneKit.Wire(seasons);
		EngineHost.RegisterPrefab("SolarSystem/ExerciseSeasonSystem", seasons);

		GameObject dayNight = EngineHost.NewPrefab("ExerciseDayNightSystem");
		GameObject planet = SceneKit.Make(dayNight, "Earth:CelestInteraction", "Earth/planet:BoxCollider");
		planet.tag = "Planet";
		SceneKit.Make(dayNight, "CameraInteraction:Camera").transform.localPosition = new Vector3(0, 0, -20);
		dayNight.transform.position = new Vector3(0, -100, 0); // away from the UI's colliders, seen by its own camera
		SceneKit.Wire(dayNight);
		EngineHost.RegisterPrefab("SolarSystem/ExerciseDayNightSystem", dayNight);
		return gui;
	}

	InteractiveExerciseGUI StartPractice(string choice)
	{
		InteractiveExerciseGUI gui = BuildPractice();
		MenuExercicesGUI hub = OpenSelector();
		Tap(C(hub, choice));
		Tap(C(hub, "StartPracticeButton"));
		EngineHost.Frame();
		Assert.Equal(0f, hub.GetComponent<UIPanel>().alpha);
		Assert.Equal(("1/5", "01:30", "CHECK"), (gui.LabelNumberQuestions.text, gui.LabelTime.text, gui.LabelCorrectExerciseButton.text));
		return gui;
	}

	// The drag turns the Earth to the side of the Sun opposite the finger: pressed on the Earth, it jumps across,
	// then follows the finger round, 45 degrees a frame, to the place asked.
	static void DragEarthTo(float angle)
	{
		DragRoundPlanet drag = UnityEngine.Object.FindObjectOfType<DragRoundPlanet>();
		Camera cam = drag.CameraInteraction;
		var path = new List<Vector3>();
		for (float a = 135; ; a += angle < 135 ? -45 : 45)
		{
			path.Add(cam.WorldToScreenPoint(-OnOrbit(a)));
			if (a == angle) break;
		}
		Swipe(cam.WorldToScreenPoint(drag.DragObject.transform.position), path.ToArray());
	}

	static void TurnEarthTo(float degrees)
	{
		CelestInteraction earth = UnityEngine.Object.FindObjectOfType<CelestInteraction>();
		Transform planet = earth.transform.Find("planet");
		Vector3 centre = earth.CameraInteraction.WorldToScreenPoint(planet.position);
		float dx = -Mathf.DeltaAngle(planet.localEulerAngles.y, degrees) * Mathf.Deg2Rad / 0.01f;
		Swipe(centre, centre + new Vector3(dx, 0, 0));
	}

	static void DragMoonTo(PhasesMoonInteraction system, float angle)
	{
		Camera cam = system.CameraInteraction;
		Vector3 At(float a) => cam.WorldToScreenPoint(system.transform.position + OnOrbit(a));
		var path = new List<Vector3>();
		for (float a = 22.5f; a <= angle; a += 22.5f) path.Add(At(a));
		Swipe(At(0), path.ToArray());
	}

	static Material Point(GameObject system, int id) => system.transform.Find("OrbitPoints").GetChild(id).GetComponent<MeshRenderer>().material;

	[Fact]
	public void Earth_practice_asks_seasons_and_day_and_night_and_gives_gold_for_five()
	{
		InteractiveExerciseGUI gui = StartPractice("EarthButton");
		var asked = new List<string>();
		for (int q = 1; q <= 5; q++)
		{
			Assert.Equal(q + "/5", gui.LabelNumberQuestions.text);
			string text = gui.LabelDescExercise.text;
			string period = Periods.FirstOrDefault(p => text == Sheet("interExercise" + p + "HN") || text == Sheet("interExercise" + p + "HS"));
			EngineHost.RunFor(5);
			if (period != null)
			{
				Assert.Null(UnityEngine.Object.FindObjectOfType<CelestInteraction>());
				DragEarthTo(PeriodAngles[Array.IndexOf(Periods, period)]);
			}
			else
			{
				Assert.Contains(text, new[] { "American", "Europe", "African", "Asiatic" }.Select(c => Sheet("interExerciseDayNight" + c)));
				Assert.Null(UnityEngine.Object.FindObjectOfType<DragRoundPlanet>());
				TurnEarthTo(200);
			}
			asked.Add(period == null ? "day and night" : "season");
			Tap(gui.CorrectExerciseButton.gameObject);
			Assert.True(gui.CorrectAnswer.activeSelf);
			Assert.Equal("Correct!", gui.LabelCorrectAnswer.text);
			if (period != null)
				Assert.Same(lit, Point(UnityEngine.Object.FindObjectOfType<DragRoundPlanet>().gameObject, Array.IndexOf(Periods, period) + 1));
			Assert.Equal(q < 5 ? "NEXT" : "FINISH", gui.LabelCorrectExerciseButton.text);
			Tap(gui.CorrectExerciseButton.gameObject);
		}
		Assert.Equal(3, asked.Count(a => a == "season"));
		Assert.True(gui.ObjectResultPopup.activeSelf);
		Assert.False(gui.ControlObject.activeSelf);
		Assert.Equal(("5", "0"), (gui.descCorrectAnswer.text, gui.descWrongAnswer.text));
		Assert.InRange(Seconds(gui.descTimer.text), 20, 25);
		Assert.Equal(0, PlayerPrefs.GetInt("achieveEarthGold", 1));
		Assert.False(PlayerPrefs.HasKey("achieveEarthSilver"));
		Assert.Equal(Sheet("achieveEarthGoldUnblock"), PopupText);

		Tap(gui.ButtonNewExercise.gameObject);
		EngineHost.Frame();
		Assert.Null(UnityEngine.Object.FindObjectOfType<DragRoundPlanet>());
		Assert.Null(UnityEngine.Object.FindObjectOfType<CelestInteraction>());
		Assert.True(GameObject.Find("/UI Root/Camera/MenuExercices/QuizMenu") != null);
	}

	[Fact]
	public void Moon_practice_asks_phases_and_eclipses_and_a_timed_out_answer_leaves_silver()
	{
		InteractiveExerciseGUI gui = StartPractice("MoonButton");
		PhasesMoonInteraction phases = Root("Systems").transform.Find("MoonPhase").GetComponent<PhasesMoonInteraction>();
		PhasesMoonInteraction eclipses = GameObject.Find("/Systems").transform.Find("Eclipses").GetComponent<PhasesMoonInteraction>();
		string phaseQuestion = Sheet("DescMoonPhasesExercise") + " ";
		var asked = new List<string>();
		for (int q = 1; q <= 5; q++)
		{
			string text = gui.LabelDescExercise.text;
			int phase = Array.FindIndex(PhaseKeys, k => text == phaseQuestion + Sheet(k, "Names"));
			int eclipse = text == Sheet("interactiveExerciseMoonEclipse") ? 0 : text == Sheet("interactiveExerciseSunEclipse") ? 1 : -1;
			Assert.True(phase >= 0 || eclipse >= 0, text);
			Assert.Equal(phase >= 0, phases.gameObject.activeSelf);
			Assert.Equal(eclipse >= 0, eclipses.gameObject.activeSelf);
			asked.Add(phase >= 0 ? "phase" : eclipse == 0 ? "moon eclipse" : "sun eclipse");
			if (q < 5)
			{
				EngineHost.RunFor(5);
				if (phase >= 0) DragMoonTo(phases, PhaseAngles[phase]);
				else DragMoonTo(eclipses, eclipse == 0 ? 90 : 270);
				Tap(gui.CorrectExerciseButton.gameObject);
				Assert.True(gui.CorrectAnswer.activeSelf);
				Assert.Same(lit, phase >= 0 ? Point(phases.gameObject, phase + 1) : Point(eclipses.gameObject, eclipse + 1));
				Tap(gui.CorrectExerciseButton.gameObject);
			}
			else
			{
				// Left alone: at 00:00 the time runs out, and 2 s later the answer is checked.
				Assert.InRange(RunUntil(() => gui.ObjectTimeOutPopup.activeSelf, 100), 90, 96);
				Assert.Equal("00:00", gui.LabelTime.text);
				Assert.Equal("Time is up!", gui.labelTimeOutPopup.text);
				Assert.InRange(RunUntil(() => gui.IncorrectAnswer.activeSelf, 3), 1.5f, 2.5f);
				Assert.True(gui.IncorrectAnswer.activeSelf);
				Assert.Equal("Wrong answer", gui.LabelIncorrectAnswer.text);
				Assert.Equal("FINISH", gui.LabelCorrectExerciseButton.text);
				Tap(gui.CorrectExerciseButton.gameObject);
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
