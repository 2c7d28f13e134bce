using System;
using System.Collections.Generic;
using System.Linq;
using SolarSystem.Host;
using UnityEngine;
using Object = UnityEngine.Object;

// J25 Earth practice, J26 Moon practice.
public class PracticeTests : ExerciseScene
{
	static readonly string[] Periods = { "21June", "21December", "21March", "23September" };
	static readonly float[] PhaseAngles = Enumerable.Range(0, 8).Select(i => 22.5f + 45 * i).ToArray(), PeriodAngles = { 90, 270, 0, 180 };
	Material plain, lit;

	static Vector3 OnOrbit(float deg) => 10 * new Vector3(Mathf.Sin(deg * Mathf.Deg2Rad), 0, Mathf.Cos(deg * Mathf.Deg2Rad));

	// A body on an orbit of radius 10 (tagged as its triggers expect), trigger zones just under it at the angles
	// given (children 1..n of OrbitPoints, with their markers), and the interaction's camera looking down.
	T Orbit<T, Z>(GameObject root, string body, string tag, float[] angles, Action<T, Z, int> set) where T : BaseInteraction where Z : Component
	{
		GameObject b = SceneKit.Make(root, body + ":BoxCollider");
		(b.tag, b.transform.localPosition, b.GetComponent<BoxCollider>().size) = (tag, new Vector3(0, 0, 10), 2 * Vector3.one);
		SceneKit.Make(root, "OrbitPoints/Orbit");
		Camera cam = SceneKit.Make(root, "CameraInteraction:Camera").GetComponent<Camera>();
		(cam.orthographic, cam.orthographicSize) = (true, 20);
		cam.transform.position = new Vector3(0, 50, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		T interaction = root.AddComponent<T>();
		for (int i = 0; i < angles.Length; i++)
		{
			GameObject zone = SceneKit.Make(root, $"OrbitPoints/Point{i + 1}:MeshRenderer,BoxCollider," + typeof(Z).Name);
			(zone.GetComponent<BoxCollider>().isTrigger, zone.GetComponent<BoxCollider>().size) = (true, 2 * Vector3.one);
			zone.transform.position = OnOrbit(angles[i]) - new Vector3(0, 0.5f, 0);
			set(interaction, zone.GetComponent<Z>(), i);
		}
		SceneKit.Wire(root);
		return interaction;
	}

	InteractiveExerciseGUI StartPractice(string choice)
	{
		(plain, lit) = (new Material((Shader)null), new Material((Shader)null));
		Main.MainCameraOrthographic = SceneKit.Make(null, "noARCamera:Camera").GetComponent<Camera>();
		// The Moon menu, closed: the moon triggers ask it whether it is open.
		GameObject moonMenu = SceneKit.Make(Root("Activities"), "MenuMoonActivity");
		moonMenu.SetActive(false);
		moonMenu.AddComponent<MenuMoonActivity>();
		foreach (string name in new[] { "MoonPhase", "Eclipses" })
		{
			GameObject system = SceneKit.Make(Root("Systems"), name);
			system.SetActive(false);
			PhasesMoonInteraction m = name == "MoonPhase"
				? Orbit<PhasesMoonInteraction, TriggerPhasesMoon>(system, "MoonGroup/innerMoonPlanet", "CelestBody", PhaseAngles, (_, t, i) => t.keyMoonPhase = LearnScenes.MoonPhases[i])
				: Orbit<PhasesMoonInteraction, TriggerEclipsesMoon>(system, "MoonGroup/innerMoonPlanet", "CelestBody", new float[] { 90, 270 }, (_, t, i) => t.TypeEclipse = i == 0 ? "moonEclipse" : "sunEclipse");
			(m.ColliderMoon, m.OrbitPointMaterial, m.OrbitPointSelectMaterial) = (m.innerMoonPlanet.GetComponent<BoxCollider>(), plain, lit);
			system.transform.position = new Vector3(0, 8.5f, 0); // the Moon's height offset
		}
		GameObject seasons = EngineHost.NewPrefab("ExerciseSeasonSystem");
		SceneKit.Make(seasons, "CenterReferenceObject", "VisorCamera:Camera");
		DragRoundPlanet drag = Orbit<DragRoundPlanet, TriggerSeasonDetector>(seasons, "GroupDragObject/DragObject", "ColliderDrag", PeriodAngles,
			(d, t, i) => (t.DragPlanet, t.keyPeriodSeason) = (d, Periods[i]));
		(drag.OrbitPointMaterial, drag.OrbitPointSelectMaterial) = (plain, lit);
		EngineHost.RegisterPrefab("SolarSystem/ExerciseSeasonSystem", seasons);
		// The day/night Earth, seen by its own camera away from the UI's colliders.
		GameObject dayNight = EngineHost.NewPrefab("ExerciseDayNightSystem");
		SceneKit.Make(dayNight, "Earth:CelestInteraction", "Earth/planet:BoxCollider").tag = "Planet";
		SceneKit.Make(dayNight, "CameraInteraction:Camera").transform.position = new Vector3(0, 0, -20);
		dayNight.transform.position = new Vector3(0, -100, 0);
		SceneKit.Wire(dayNight);
		EngineHost.RegisterPrefab("SolarSystem/ExerciseDayNightSystem", dayNight);

		InteractiveExerciseGUI gui = SceneKit.BuildScreen<InteractiveExerciseGUI>(ui, "InteractiveExercise:UIPanel", ("BackButton CorrectExerciseButton/LabelCorrectExerciseButton " +
			"ControlObject/LabelNumberQuestions ControlObject/LabelTime DescExercise/LabelDescExercise CorrectAnswer/LabelCorrectAnswer IncorrectAnswer/LabelIncorrectAnswer " +
			"ObjectTimeOutPopup/labelTimeOutPopup TimePanel").Split(' ').Concat(("titleResultPopup titleCorrectAnswer descCorrectAnswer titleWrongAnswer descWrongAnswer " +
			"titleTimer descTimer ButtonNewExercise/titleButtonNewExercise ButtonRetryExercise/titleButtonRetryExercise").Split(' ').Select(n => "ObjectResultPopup/" + n)).ToArray());
		MenuExercicesGUI hub = OpenSelector();
		Tap(Child(hub, choice));
		Tap(Child(hub, "StartPracticeButton"));
		EngineHost.Frame();
		Assert.Equal(0f, hub.GetComponent<UIPanel>().alpha);
		Assert.Equal(("1/5", "01:30", "CHECK"), (gui.LabelNumberQuestions.text, gui.LabelTime.text, gui.LabelCorrectExerciseButton.text));
		return gui;
	}

	// The drag puts the Earth on the side of the Sun opposite the finger: pressed on the Earth it jumps across,
	// then follows the finger round, 45 degrees a frame, to the place asked.
	static void DragEarthTo(float angle)
	{
		DragRoundPlanet drag = Object.FindObjectOfType<DragRoundPlanet>();
		var path = new List<Vector3>();
		for (float a = 135; ; a += angle < 135 ? -45 : 45)
		{
			path.Add(drag.CameraInteraction.WorldToScreenPoint(-OnOrbit(a)));
			if (a == angle) break;
		}
		Swipe(drag.CameraInteraction.WorldToScreenPoint(drag.DragObject.transform.position), path.ToArray());
	}

	static void TurnEarthTo(float degrees)
	{
		CelestInteraction earth = Object.FindObjectOfType<CelestInteraction>();
		Transform planet = earth.transform.Find("planet");
		Vector3 centre = earth.CameraInteraction.WorldToScreenPoint(planet.position);
		Swipe(centre, centre - new Vector3(Mathf.DeltaAngle(planet.localEulerAngles.y, degrees) * Mathf.Deg2Rad / 0.01f, 0, 0));
	}

	static void DragMoonTo(PhasesMoonInteraction system, float angle)
	{
		Vector3 At(float a) => system.CameraInteraction.WorldToScreenPoint(system.transform.position + OnOrbit(a));
		Swipe(At(0), Enumerable.Range(1, (int)(angle / 22.5f)).Select(i => At(i * 22.5f)).ToArray());
	}

	static Material Marker(Component system, int id) => system.transform.Find("OrbitPoints").GetChild(id).GetComponent<MeshRenderer>().material;

	[Fact]
	public void Earth_practice_asks_seasons_and_day_and_night_and_gives_gold_for_five()
	{
		InteractiveExerciseGUI gui = StartPractice("EarthButton");
		int seasonsAsked = 0;
		for (int q = 1; q <= 5; q++)
		{
			Assert.Equal(q + "/5", gui.LabelNumberQuestions.text);
			string text = gui.LabelDescExercise.text;
			int period = Array.FindIndex(Periods, p => text == Sheet("interExercise" + p + "HN") || text == Sheet("interExercise" + p + "HS"));
			EngineHost.RunFor(5);
			if (period >= 0)
			{
				seasonsAsked++;
				Assert.Null(Object.FindObjectOfType<CelestInteraction>());
				DragEarthTo(PeriodAngles[period]);
			}
			else
			{
				Assert.Contains(text, new[] { "American", "Europe", "African", "Asiatic" }.Select(c => Sheet("interExerciseDayNight" + c)));
				Assert.Null(Object.FindObjectOfType<DragRoundPlanet>());
				TurnEarthTo(200);
			}
			Tap(gui.CorrectExerciseButton.gameObject);
			Assert.True(gui.CorrectAnswer.activeSelf);
			Assert.Equal("Correct!", gui.LabelCorrectAnswer.text);
			if (period >= 0) Assert.Same(lit, Marker(Object.FindObjectOfType<DragRoundPlanet>(), period + 1));
			Assert.Equal(q < 5 ? "NEXT" : "FINISH", gui.LabelCorrectExerciseButton.text);
			Tap(gui.CorrectExerciseButton.gameObject);
		}
		Assert.Equal(3, seasonsAsked);
		Assert.True(gui.ObjectResultPopup.activeSelf);
		Assert.False(gui.ControlObject.activeSelf);
		Assert.Equal(("5", "0"), (gui.descCorrectAnswer.text, gui.descWrongAnswer.text));
		Assert.InRange(Seconds(gui.descTimer.text), 20, 25);
		Assert.Equal(0, PlayerPrefs.GetInt("achieveEarthGold", 1));
		Assert.False(PlayerPrefs.HasKey("achieveEarthSilver"));
		Assert.Equal(Sheet("achieveEarthGoldUnblock"), PopupText);

		Tap(gui.ButtonNewExercise.gameObject);
		Assert.Equal(0f, gui.GetComponent<UIPanel>().alpha);
		Assert.NotNull(GameObject.Find("/UI Root/Camera/MenuExercices/QuizMenu"));
	}

	[Fact]
	public void Moon_practice_asks_phases_and_eclipses_and_a_timed_out_answer_leaves_silver()
	{
		InteractiveExerciseGUI gui = StartPractice("MoonButton");
		PhasesMoonInteraction phases = Root("Systems").transform.Find("MoonPhase").GetComponent<PhasesMoonInteraction>();
		PhasesMoonInteraction eclipses = Root("Systems").transform.Find("Eclipses").GetComponent<PhasesMoonInteraction>();
		var asked = new List<string>();
		for (int q = 1; q <= 5; q++)
		{
			string text = gui.LabelDescExercise.text;
			int phase = Array.FindIndex(LearnScenes.MoonPhases, k => text == Sheet("DescMoonPhasesExercise") + " " + Sheet(k, "Names"));
			int eclipse = text == Sheet("interactiveExerciseMoonEclipse") ? 0 : text == Sheet("interactiveExerciseSunEclipse") ? 1 : -1;
			Assert.True(phase >= 0 || eclipse >= 0, text);
			Assert.Equal((phase >= 0, eclipse >= 0), (phases.gameObject.activeSelf, eclipses.gameObject.activeSelf));
			asked.Add(phase >= 0 ? "phase" : eclipse == 0 ? "moon eclipse" : "sun eclipse");
			if (q < 5)
			{
				EngineHost.RunFor(5);
				DragMoonTo(phase >= 0 ? phases : eclipses, phase >= 0 ? PhaseAngles[phase] : eclipse == 0 ? 90 : 270);
				Tap(gui.CorrectExerciseButton.gameObject);
				Assert.True(gui.CorrectAnswer.activeSelf);
				Assert.Same(lit, phase >= 0 ? Marker(phases, phase + 1) : Marker(eclipses, eclipse + 1));
				Tap(gui.CorrectExerciseButton.gameObject);
			}
			else
			{
				// Left alone: after 00:00 the time runs out, and 2 s later the answer is checked.
				Assert.InRange(RunUntil(() => gui.ObjectTimeOutPopup.activeSelf, 100), 90, 96);
				Assert.Equal(("00:00", "Time is up!"), (gui.LabelTime.text, gui.labelTimeOutPopup.text));
				Assert.InRange(RunUntil(() => gui.IncorrectAnswer.activeSelf, 3), 1.5f, 2.5f);
				Assert.Equal(("Wrong answer", "FINISH"), (gui.LabelIncorrectAnswer.text, gui.LabelCorrectExerciseButton.text));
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
