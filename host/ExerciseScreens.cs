/*
 * Builds the exercises part of the app scene: Build runs Hub, Quiz, Association and Room in turn,
 * each making its objects under the UI camera object through SceneKit. Most child lists are
 * written in the short form that S expands, and Quiz and Association add generated groups to them
 * in loops. Association makes its hierarchy on an inactive root, adds QuizAsociationGUI and sets
 * its labels, answers and button messages. Room makes /Systems/SpaceKidRoom inactive, lays its
 * toys in a row with a camera and robot, and registers a separate placeholder prefab.
 */
using System.Linq;
using UnityEngine;

namespace SolarSystem.Host
{
	/// <summary>
	/// The exercises part of the app scene: the hub (MenuExercices), the quiz and its association question under
	/// "UI Root/Camera", the achievements room's screen and /Systems/SpaceKidRoom, and the placeholder prefab for locked toys.
	/// </summary>
	public static class ExerciseScreens
	{
		/// <summary>
		/// Suffix that S puts in place of a trailing "*", so "BackButton*" becomes
		/// "BackButton:ButtonSendMessage,BoxCollider,UISprite".
		/// </summary>
		const string Btn = ":ButtonSendMessage,BoxCollider,UISprite";
		/// <summary>
		/// Lowercased planet names in PlanetScreens.Planets order, e.g. "Mercury" becomes
		/// "mercury"; used for the solution sprite names and the composition answers.
		/// </summary>
		static readonly string[] planets = PlanetScreens.Planets.Select(p => p.ToLower()).ToArray();

		/// <summary>
		/// Runs the four builders in order; none of them reads what another made.
		/// </summary>
		public static void Build(GameObject ui)
		{
			Hub(ui);
			Quiz(ui);
			Association(ui);
			Room(ui);
		}

		// Specs written short, space-separated: "A/B*" a button (message, collider, sprite), "A/B#" a label.
		static string[] S(string specs) => specs.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)
			.Select(x => x.EndsWith("*") ? x.TrimEnd('*') + Btn : x.EndsWith("#") ? x.TrimEnd('#') + ":UILabel" : x).ToArray();

		/// <summary>
		/// Entries with neither mark, such as "ExercicesDoorUp:TweenPosition" or "Decoration", pass
		/// through S unchanged.
		/// </summary>
		public static MenuExercicesGUI Hub(GameObject ui) => SceneKit.BuildScreen<MenuExercicesGUI>(ui, "MenuExercices:UIPanel", S("BarMenu/BackButton* RoomButton* RoomButton/Label# " +
			"ExercicesButton* ExercicesButton/Label# ExercicesDoorUp:TweenPosition ExercicesDoorDown:TweenPosition RoomDoorUp:TweenPosition RoomDoorDown:TweenPosition " +
			"PracticeMenu/labelTitlePractice# PracticeMenu/EarthButton* PracticeMenu/EarthButton/labelTitleEarthButton# PracticeMenu/EarthButtonSelected " +
			"PracticeMenu/MoonButton* PracticeMenu/MoonButton/labelTitleMoonButton# PracticeMenu/MoonButtonSelected PracticeMenu/StartPracticeButton* " +
			"PracticeMenu/StartPracticeButton/labelTitleStartPracticeButton# QuizMenu/labelTitleQuiz# QuizMenu/labelTitleExercicesQuiz# QuizMenu/labelTitleTimeQuiz# " +
			"QuizMenu/ExercicesCounter/labelTitleExercicesCounter# QuizMenu/IncrementExercicesButton* QuizMenu/DecrementExercicesButton* QuizMenu/TimeCounter/labelTitleTimeCounter# " +
			"QuizMenu/IncrementTimeButton* QuizMenu/DecrementTimeButton* QuizMenu/StartQuizButton* QuizMenu/StartQuizButton/labelTitleStartQuizButton# " +
			"Decoration Timer/LabelTimer# backgroundRoom backgroundExercices"));

		public static QuizGUI Quiz(GameObject ui)
		{
			// Kept as a list so the loops below can append the generated groups before the array
			// is built.
			var s = S("BarMenu/BackButton* Control/labelTitleTimeCounter# Control/labelTitleCurrentExercice# CheckButton* CheckButton/labelTitleCheckButton# " +
				"CheckButton2* CheckButton2/labelTitleCheckButton# TestPanel/LabelQuestion# TrueFalsePanel/labelTitleTrue TrueFalsePanel/labelTitleFalse " +
				"TrueFalsePanel/labelTrueFalseTitleSentence ResultPopUp/NewButton* ResultPopUp/NewButton/label# ResultPopUp/RetryButton* ResultPopUp/RetryButton/label# " +
				"TimeOutPopUp/TimeOutTitleLabel").ToList();
			// One group per answer letter, e.g. 'B' gives the button "TestPanel/TestOptionB", its
			// label "LabelTextBox_b" and the sprite "TestBackgroundB".
			foreach (char c in "ABCD")
				s.AddRange(S($"TestPanel/TestOption{c}* TestPanel/TestOption{c}/LabelTextBox_{char.ToLower(c)}# TestPanel/TestBackground{c}:UISprite"));
			// The "TrueFalsePanel/" prefix is added after S has expanded each entry, e.g. i = 2
			// and tf = "False" give
			// "TrueFalsePanel/Question2/WidgetQuestion2/selectFalseButtonQ2:BoxCollider".
			for (int i = 1; i <= 4; i++)
				foreach (string tf in new[] { "True", "False" })
					s.AddRange(S($"Question{i}/labelTitleQuestion{i} Question{i}/solutionCorrect Question{i}/solutionWrong Question{i}/WidgetQuestion{i}/select{tf}ButtonQ{i}:BoxCollider " +
						$"Question{i}/WidgetQuestion{i}/select{tf}ButtonQ{i}/selectBar{tf}:UISprite").Select(x => "TrueFalsePanel/" + x));
			// Plain result-popup paths; they skip S, so they get no components from a mark.
			s.AddRange("resultTitleLabel labelTitleCorrectAnswers labelTotalCorrect labelTitleWrongAnswers labelTotalWrong labelTitlePoints labelTotalPoints labelTitlePercentage labelTotalPercentage labelTitleTime labelTotalTime PanelTime"
				.Split(' ').Select(n => "ResultPopUp/" + n));
			return SceneKit.BuildScreen<QuizGUI>(ui, "Quiz:UIPanel", s.ToArray());
		}

		// The association screen with its six panels; the containers take drops (tag "Asociation"); the composition
		// groups' right planets are set in the inspector: rocky and gas planets.
		public static QuizAsociationGUI Association(GameObject ui)
		{
			// These suffixes are joined straight onto paths rather than chosen by a mark; S leaves
			// them as they are.
			const string item = ":UILabel,AsociationQuizDragDropItem,UIAnchor,BoxCollider", drag = ":UISprite,AsociationQuizDragDropItem,UIAnchor,BoxCollider", box = ":AsociationContainer,BoxCollider";
			var s = S("LabelSentence# PlanetsOrderPanel/NextButton* PlanetsOrderPanel/PreviusButton* PlanetsOrderPanel/PlanetsSelector" + drag +
				" PlanetsOrderPanel/PlanetsSelector/LabelPlanetSelector# PlanetsOrderPanel/Sun:UISprite PlanetsOrderPanel/Sun/LabelSun# CelestBodyPanel/CelestBodySelector" + drag +
				" CelestBodyPanel/CelestBodySelector/LabelCelestBodySelector# CelestBodyPanel/NextCelestBodyButton* CelestBodyPanel/NextCelestBodyPreviusButton* PlanetsCompositionPanel/RockSurfaceLabel# PlanetsCompositionPanel/GasSurfaceLabel#" +
				" PlanetsCompositionPanel/PlanetsSurfaceComposition0:AsociationContainerList,BoxCollider PlanetsCompositionPanel/PlanetsSurfaceComposition1:AsociationContainerList,BoxCollider").ToList();
			// Five draggable names each for the Earth layers and the Moon phases, i = 0..4.
			for (int i = 0; i < 5; i++)
				s.AddRange(S($"EarthLayersPanel/LabelEarthLayersOption{i}{item} MoonPhasesPanel/labelMoonPhaseOption{i}{item}"));
			// Three Earth layer groups with their sprites, and three celestial body options.
			for (int i = 0; i < 3; i++)
				s.AddRange(S($"EarthLayersPanel/EarthLayerGroup{i}{box} EarthLayersPanel/EarthLayerGroup{i}/labelLayerEarth# EarthLayersPanel/EarthLayer{i}:UISprite " +
					$"CelestBodyPanel/Option{i}/labelTitleCelestBodyOption{i}# CelestBodyPanel/Option{i}/spriteCelestBodyOption{i}:UISprite,AsociationContainer,BoxCollider " +
					$"CelestBodyPanel/Option{i}/labelCelestBodyOption{i}# CelestBodyPanel/Option{i}/backgroundCelestBodyOption{i}:UISprite"));
			// Four phase containers, each with its label, bar, solution icon and phase sprite.
			for (int i = 0; i < 4; i++)
				s.AddRange(S($"MoonPhasesPanel/Phase{i}Container{box} MoonPhasesPanel/Phase{i}Container/label# MoonPhasesPanel/Phase{i}Container/horizontalBar:UISprite " +
					$"MoonPhasesPanel/Phase{i}Container/iconSolution:UISprite MoonPhasesPanel/Phase{i}:UISprite"));
			for (int i = 0; i < 8; i++)
			{
				// For i = 3: p is "mars" for the solution sprite, P is "Mars" for the names, and g
				// is "PlanetsCompositionPanel/PlanetCompositionGroup3".
				string p = planets[i], P = PlanetScreens.Planets[i], g = "PlanetsCompositionPanel/PlanetCompositionGroup" + i;
				s.AddRange(S($"PlanetsNamesPanel/{P}Label{item} PlanetsNamesPanel/PlanetGroup{i}{box} PlanetsNamesPanel/PlanetGroup{i}/iconPlanet:UISprite " +
					$"PlanetsNamesPanel/PlanetGroup{i}/labelPlanet/label# PlanetsNamesPanel/PlanetGroup{i}/labelPlanet/background:UISprite PlanetsOrderPanel/{P}:UISprite,AsociationContainer,BoxCollider " +
					$"PlanetsOrderPanel/{P}/Label{P}# PlanetsOrderPanel/{p}Solution:UISprite {g}/PlanetDragItem{drag} {g}/PlanetItem:UISprite {g}/labelPlanet# {g}/solution:UISprite"));
			}
			// Each Earth layer's answer label is the dropped name's label in its container (Awake clears them).
			GameObject root = SceneKit.Make(ui, "AsociationQuizGUI");
			// While the root is inactive, Unity holds off Awake on the components added below, so
			// the label fields are set before it runs.
			root.SetActive(false);
			SceneKit.Make(root, s.ToArray());
			QuizAsociationGUI gui = root.AddComponent<QuizAsociationGUI>();
			// Looks each label up by path under the root, so the children must already exist.
			UILabel Layer(int i) => root.transform.Find($"EarthLayersPanel/EarthLayerGroup{i}/labelLayerEarth").GetComponent<UILabel>();
			(gui._labelEarthLayer0, gui._labelEarthLayer1, gui._labelEarthLayer2) = (Layer(0), Layer(1), Layer(2));
			SceneKit.BuildScreen<QuizAsociationGUI>(ui, "AsociationQuizGUI:UIPanel");
			// The true argument includes inactive objects, which matters because the root is still
			// inactive here.
			foreach (AsociationContainer c in gui.GetComponentsInChildren<AsociationContainer>(true)) c.tag = "Asociation";
			// Take(4) gives mercury, venus, earth and mars to the first group; Skip(4) gives
			// jupiter, saturn, uranus and neptune to the second.
			gui.PlanetsSurfaceComposition0.GetComponent<AsociationContainerList>().ListCorrectOption = planets.Take(4).ToArray();
			gui.PlanetsSurfaceComposition1.GetComponent<AsociationContainerList>().ListCorrectOption = planets.Skip(4).ToArray();
			// The Earth layers' containers from the core out; the celestial bodies' arrows, wired in the inspector.
			gui.EarthLayerGroup0.GetComponent<AsociationContainer>().CorrectOption = "layerCore";
			gui.EarthLayerGroup1.GetComponent<AsociationContainer>().CorrectOption = "layerMantle";
			gui.EarthLayerGroup2.GetComponent<AsociationContainer>().CorrectOption = "layerCrust";
			// Each arrow sends the named message to the association screen's own object.
			gui.NextCelestBodyButton.GetComponent<ButtonSendMessage>().Set(gui.gameObject, "nextCelestBody");
			gui.NextCelestBodyPreviusButton.GetComponent<ButtonSendMessage>().Set(gui.gameObject, "previousCelestBody");
			return gui;
		}

		/// <summary>
		/// Order sets position: the toy at index i goes to x = 2i - 12 in Room.
		/// </summary>
		public static readonly string[] RoomObjects = { "TableCentral", "Bed", "SpaceShip", "Planets", "Pictures", "Ball", "Carpet", "Shelf", "StickerWardrobe", "Desk", "FloatingLibrary", "SatelliteCenter", "RobotX15" };

		// The room screen, and /Systems/SpaceKidRoom (closed until opened) with its toys, camera and robot; the
		// placeholder prefab for locked toys.
		public static GameObject Room(GameObject ui)
		{
			// Saved hidden, as MenuRoomGUI.hide leaves it; the UI camera's listener is muted while the room's camera hears.
			SceneKit.Hidden(SceneKit.BuildScreen<MenuRoomGUI>(ui, "MenuRoom:UIPanel", S("BackButton* BackRobot/leftBackRobot* BackRobot/rightBackRobot* BallonRoom:TweenAlpha BallonRoom/DescBallonRoom#")));
			// Added to the UI camera object itself.
			ui.AddComponent<AudioListener>();
			GameObject room = SceneKit.Make(GameObject.Find("/Systems"), "SpaceKidRoom");
			room.SetActive(false);
			for (int i = 0; i < RoomObjects.Length; i++)
			{
				GameObject toy = SceneKit.Make(room, "KidRoom/UnblockObjects/" + RoomObjects[i] + ":BoxCollider");
				toy.tag = "ObjectRoom";
				// Thirteen toys spaced 2 apart, e.g. index 0 (TableCentral) at x = -12 and index
				// 12 (RobotX15) at x = 12, all at y = 1 and z = 12.
				toy.transform.position = new Vector3(i * 2 - 12, 1, 12);
			}
			// The three robot states go under RobotX15, which the loop above made.
			SceneKit.Make(room, S("KidRoom/UnblockObjects/RobotX15/Robotx15.state1 KidRoom/UnblockObjects/RobotX15/Robotx15.state2 KidRoom/UnblockObjects/RobotX15/Robotx15.state3 " +
				"ParentListBlockObjects OriginalPoint CameraTargetPoint Robot:AchievementRobot,BoxCollider,Animation"));
			// Each of the four insignias gets a "null" and an "achieve" child under Robot.
			foreach (string insignia in new[] { "EarthGold", "EarthSilver", "MoonGold", "MoonSilver" })
				SceneKit.Make(room, $"Robot/Achieve{insignia}/null", $"Robot/Achieve{insignia}/achieve");
			Camera cam = SceneKit.Make(room, "CameraRoom:Camera").GetComponent<Camera>();
			cam.transform.position = new Vector3(0, 2, -10);
			// The robot's origin point and the point the room camera aims at, in the room's space.
			room.transform.Find("OriginalPoint").position = new Vector3(4, 0, 4);
			room.transform.Find("CameraTargetPoint").position = new Vector3(0, 0, -5);
			// Tagged like the toys, so the robot is picked by the same "ObjectRoom" tag.
			room.transform.Find("Robot").tag = "ObjectRoom";
			// The room's own camera, not the UI camera, drives the room interaction.
			room.AddComponent<SpaceRoomInteraction>().CameraInteraction = cam;
			room.AddComponent<RoomManager>();
			SceneKit.Wire(room);

			// Made outside the room and registered under "Others/blockObjectRoom", so it can be
			// loaded by that path.
			GameObject block = EngineHost.NewPrefab("blockObjectRoom");
			block.AddComponent<FloatingScript>();
			block.AddComponent<LookAtObjectBlockRoom>();
			EngineHost.RegisterPrefab("Others/blockObjectRoom", block);
			return room;
		}
	}
}
