using System.Collections.Generic;
using System.Linq;
using SolarSystem.Host;
using UnityEngine;

// The app scene's pieces for the exercises and achievements, built as the scene holds them.
public abstract class ExerciseScene : AppTest
{
	protected const string Btn = ":ButtonSendMessage,BoxCollider,UISprite";
	protected static readonly string[] Planets = LearnScenes.Planets.Select(p => p.ToLower()).ToArray();
	protected readonly GameObject ui;
	protected readonly AchivementGUI popup;

	protected ExerciseScene()
	{
		ui = SceneKit.UiCamera();
		ui.AddComponent<AudioListener>();
		SoundManagerActivity.instance.init();
		popup = LearnScenes.AchievementPopup(ui);
	}

	// A root object of the scene, made when absent.
	protected static GameObject Root(string name) => GameObject.Find("/" + name) ?? new GameObject(name);
	protected static string Sprite(GameObject go) => go.GetComponent<UISprite>().spriteName;
	protected static string Sheet(string key, string sheet = "SolarySystemGeneral") => Language.Get(key, sheet);
	protected static int Seconds(string mmss) => int.Parse(mmss.Substring(0, 2)) * 60 + int.Parse(mmss.Substring(3));
	protected string PopupText => popup.achivement_label.text;

	// Runs frames of 0.25 s until done, at most maxSeconds; returns the time it took.
	protected static float RunUntil(System.Func<bool> done, float maxSeconds)
	{
		float start = Time.time;
		while (!done())
		{
			Assert.True(Time.time - start < maxSeconds, "still waiting after " + maxSeconds + " s");
			EngineHost.Frame(0.25f);
		}
		return Time.time - start;
	}

	// Presses at a screen point, moves through the points given frame by frame, and lets go.
	protected static void Swipe(Vector3 press, params Vector3[] path)
	{
		EngineHost.MousePosition = press;
		EngineHost.MouseDown();
		EngineHost.Frame();
		foreach (Vector3 p in path) { EngineHost.MousePosition = p; EngineHost.Frame(); }
		EngineHost.MouseUp();
		EngineHost.Frame();
	}

	// Specs written short, space-separated: "A/B*" a button (message, collider, sprite), "A/B#" a label.
	protected static string[] S(string specs) => specs.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)
		.Select(x => x.EndsWith("*") ? x.TrimEnd('*') + Btn : x.EndsWith("#") ? x.TrimEnd('#') + ":UILabel" : x).ToArray();

	protected MenuExercicesGUI BuildHub() => BuildHub(ui);
	internal static MenuExercicesGUI BuildHub(GameObject ui) => SceneKit.BuildScreen<MenuExercicesGUI>(ui, "MenuExercices:UIPanel", S("BarMenu/BackButton* RoomButton* RoomButton/Label# " +
		"ExercicesButton* ExercicesButton/Label# ExercicesDoorUp:TweenPosition ExercicesDoorDown:TweenPosition RoomDoorUp:TweenPosition RoomDoorDown:TweenPosition " +
		"PracticeMenu/labelTitlePractice# PracticeMenu/EarthButton* PracticeMenu/EarthButton/labelTitleEarthButton# PracticeMenu/EarthButtonSelected " +
		"PracticeMenu/MoonButton* PracticeMenu/MoonButton/labelTitleMoonButton# PracticeMenu/MoonButtonSelected PracticeMenu/StartPracticeButton* " +
		"PracticeMenu/StartPracticeButton/labelTitleStartPracticeButton# QuizMenu/labelTitleQuiz# QuizMenu/labelTitleExercicesQuiz# QuizMenu/labelTitleTimeQuiz# " +
		"QuizMenu/ExercicesCounter/labelTitleExercicesCounter# QuizMenu/IncrementExercicesButton* QuizMenu/DecrementExercicesButton* QuizMenu/TimeCounter/labelTitleTimeCounter# " +
		"QuizMenu/IncrementTimeButton* QuizMenu/DecrementTimeButton* QuizMenu/StartQuizButton* QuizMenu/StartQuizButton/labelTitleStartQuizButton# " +
		"Decoration Timer/LabelTimer# backgroundRoom backgroundExercices"));

	// The hub as the main menu's achievements button opens it, then its Exercises door, open after 2 s.
	protected MenuExercicesGUI OpenSelector()
	{
		MenuExercicesGUI hub = BuildHub();
		MenuExercicesActivity.instance.init();
		Tap(Child(hub, "ExercicesButton"));
		EngineHost.RunFor(2.1f);
		return hub;
	}

	protected QuizGUI BuildQuiz()
	{
		var s = S("BarMenu/BackButton* Control/labelTitleTimeCounter# Control/labelTitleCurrentExercice# CheckButton* CheckButton/labelTitleCheckButton# " +
			"CheckButton2* CheckButton2/labelTitleCheckButton# TestPanel/LabelQuestion# TrueFalsePanel/labelTitleTrue TrueFalsePanel/labelTitleFalse " +
			"TrueFalsePanel/labelTrueFalseTitleSentence ResultPopUp/NewButton* ResultPopUp/NewButton/label# ResultPopUp/RetryButton* ResultPopUp/RetryButton/label# " +
			"TimeOutPopUp/TimeOutTitleLabel").ToList();
		foreach (char c in "ABCD")
			s.AddRange(S($"TestPanel/TestOption{c}* TestPanel/TestOption{c}/LabelTextBox_{char.ToLower(c)}# TestPanel/TestBackground{c}:UISprite"));
		for (int i = 1; i <= 4; i++)
			foreach (string tf in new[] { "True", "False" })
				s.AddRange(S($"Question{i}/labelTitleQuestion{i} Question{i}/solutionCorrect Question{i}/solutionWrong Question{i}/WidgetQuestion{i}/select{tf}ButtonQ{i}:BoxCollider " +
					$"Question{i}/WidgetQuestion{i}/select{tf}ButtonQ{i}/selectBar{tf}:UISprite").Select(x => "TrueFalsePanel/" + x));
		s.AddRange("resultTitleLabel labelTitleCorrectAnswers labelTotalCorrect labelTitleWrongAnswers labelTotalWrong labelTitlePoints labelTotalPoints labelTitlePercentage labelTotalPercentage labelTitleTime labelTotalTime PanelTime"
			.Split(' ').Select(n => "ResultPopUp/" + n));
		return SceneKit.BuildScreen<QuizGUI>(ui, "Quiz:UIPanel", s.ToArray());
	}

	// The association screen with its six panels; the containers take drops (tag "Asociation"); the composition
	// groups' right planets are set in the inspector: rocky and gas planets.
	protected QuizAsociationGUI BuildAssociation()
	{
		const string item = ":UILabel,AsociationQuizDragDropItem,UIAnchor,BoxCollider", drag = ":UISprite,AsociationQuizDragDropItem,UIAnchor,BoxCollider", box = ":AsociationContainer,BoxCollider";
		var s = S("LabelSentence# PlanetsOrderPanel/NextButton* PlanetsOrderPanel/PreviusButton* PlanetsOrderPanel/PlanetsSelector" + drag +
			" PlanetsOrderPanel/PlanetsSelector/LabelPlanetSelector# PlanetsOrderPanel/Sun:UISprite PlanetsOrderPanel/Sun/LabelSun# CelestBodyPanel/CelestBodySelector" + drag +
			" CelestBodyPanel/CelestBodySelector/LabelCelestBodySelector# PlanetsCompositionPanel/RockSurfaceLabel# PlanetsCompositionPanel/GasSurfaceLabel#" +
			" PlanetsCompositionPanel/PlanetsSurfaceComposition0:AsociationContainerList,BoxCollider PlanetsCompositionPanel/PlanetsSurfaceComposition1:AsociationContainerList,BoxCollider").ToList();
		for (int i = 0; i < 5; i++)
			s.AddRange(S($"EarthLayersPanel/LabelEarthLayersOption{i}{item} MoonPhasesPanel/labelMoonPhaseOption{i}{item}"));
		for (int i = 0; i < 3; i++)
			s.AddRange(S($"EarthLayersPanel/EarthLayerGroup{i}{box} EarthLayersPanel/EarthLayerGroup{i}/labelLayerEarth# EarthLayersPanel/EarthLayer{i}:UISprite " +
				$"EarthLayersPanel/_labelEarthLayer{i}# CelestBodyPanel/Option{i}/labelTitleCelestBodyOption{i}# CelestBodyPanel/Option{i}/spriteCelestBodyOption{i}:UISprite,AsociationContainer " +
				$"CelestBodyPanel/Option{i}/labelCelestBodyOption{i}# CelestBodyPanel/Option{i}/backgroundCelestBodyOption{i}:UISprite"));
		for (int i = 0; i < 4; i++)
			s.AddRange(S($"MoonPhasesPanel/Phase{i}Container{box} MoonPhasesPanel/Phase{i}Container/label# MoonPhasesPanel/Phase{i}Container/horizontalBar:UISprite " +
				$"MoonPhasesPanel/Phase{i}Container/iconSolution:UISprite MoonPhasesPanel/Phase{i}:UISprite"));
		for (int i = 0; i < 8; i++)
		{
			string p = Planets[i], P = LearnScenes.Planets[i], g = "PlanetsCompositionPanel/PlanetCompositionGroup" + i;
			s.AddRange(S($"PlanetsNamesPanel/{P}Label{item} PlanetsNamesPanel/PlanetGroup{i}{box} PlanetsNamesPanel/PlanetGroup{i}/iconPlanet:UISprite " +
				$"PlanetsNamesPanel/PlanetGroup{i}/labelPlanet/label# PlanetsNamesPanel/PlanetGroup{i}/labelPlanet/background:UISprite PlanetsOrderPanel/{P}:UISprite,AsociationContainer " +
				$"PlanetsOrderPanel/{P}/Label{P}# PlanetsOrderPanel/{p}Solution:UISprite {g}/PlanetDragItem{drag} {g}/PlanetItem:UISprite {g}/labelPlanet# {g}/solution:UISprite"));
		}
		QuizAsociationGUI gui = SceneKit.BuildScreen<QuizAsociationGUI>(ui, "AsociationQuizGUI:UIPanel", s.ToArray());
		foreach (AsociationContainer c in gui.GetComponentsInChildren<AsociationContainer>(true)) c.tag = "Asociation";
		gui.PlanetsSurfaceComposition0.GetComponent<AsociationContainerList>().ListCorrectOption = Planets.Take(4).ToArray();
		gui.PlanetsSurfaceComposition1.GetComponent<AsociationContainerList>().ListCorrectOption = Planets.Skip(4).ToArray();
		return gui;
	}

	protected static readonly string[] RoomObjects = { "TableCentral", "Bed", "SpaceShip", "Planets", "Pictures", "Ball", "Carpet", "Shelf", "StickerWardrobe", "Desk", "FloatingLibrary", "SatelliteCenter", "RobotX15" };

	// The room screen, the info popup, and /Systems/SpaceKidRoom (closed until opened) with its toys, camera and
	// robot; the placeholder prefab for locked toys.
	protected GameObject BuildRoom()
	{
		SceneKit.BuildScreen<MenuRoomGUI>(ui, "MenuRoom:UIPanel", S("BackButton* BackRobot/leftBackRobot* BackRobot/rightBackRobot* BallonRoom:TweenAlpha BallonRoom/DescBallonRoom#"));
		LearnScenes.Info(ui);
		GameObject room = SceneKit.Make(Root("Systems"), "SpaceKidRoom");
		room.SetActive(false);
		for (int i = 0; i < RoomObjects.Length; i++)
		{
			GameObject toy = SceneKit.Make(room, "KidRoom/UnblockObjects/" + RoomObjects[i] + ":BoxCollider");
			toy.tag = "ObjectRoom";
			toy.transform.position = new Vector3(i * 2 - 12, 1, 12);
		}
		SceneKit.Make(room, S("KidRoom/UnblockObjects/RobotX15/Robotx15.state1 KidRoom/UnblockObjects/RobotX15/Robotx15.state2 KidRoom/UnblockObjects/RobotX15/Robotx15.state3 " +
			"ParentListBlockObjects OriginalPoint CameraTargetPoint Robot:AchievementRobot,BoxCollider,Animation"));
		foreach (string insignia in new[] { "EarthGold", "EarthSilver", "MoonGold", "MoonSilver" })
			SceneKit.Make(room, $"Robot/Achieve{insignia}/null", $"Robot/Achieve{insignia}/achieve");
		Camera cam = SceneKit.Make(room, "CameraRoom:Camera").GetComponent<Camera>();
		cam.transform.position = new Vector3(0, 2, -10);
		room.transform.Find("OriginalPoint").position = new Vector3(4, 0, 4);
		room.transform.Find("CameraTargetPoint").position = new Vector3(0, 0, -5);
		room.transform.Find("Robot").tag = "ObjectRoom";
		room.AddComponent<SpaceRoomInteraction>().CameraInteraction = cam;
		room.AddComponent<RoomManager>();
		SceneKit.Wire(room);

		GameObject block = EngineHost.NewPrefab("blockObjectRoom");
		block.AddComponent<FloatingScript>();
		block.AddComponent<LookAtObjectBlockRoom>();
		EngineHost.RegisterPrefab("Others/blockObjectRoom", block);
		return room;
	}
}
