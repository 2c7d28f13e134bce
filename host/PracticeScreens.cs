using System;
using System.Linq;
using UnityEngine;

namespace SolarSystem.Host
{
	/// <summary>
	/// The Earth and Moon practice: its screen (InteractiveExercise) under "UI Root/Camera" and the prefabs it loads, the
	/// season system with the Earth dragged round the Sun and the day/night Earth. (The Moon practice uses the Moon's
	/// systems under /Systems.)
	/// </summary>
	public static class PracticeScreens
	{
		public static readonly string[] Periods = { "21June", "21December", "21March", "23September" };
		// The markers' angles round the Sun: March where the Earth starts, behind the group's forward.
		public static readonly float[] PeriodAngles = { 270, 90, 180, 0 };
		public static readonly Material Plain = new Material((Shader)null) { name = "orbitPoint" }, Lit = new Material((Shader)null) { name = "orbitPointSelected" };

		public static void Build(GameObject ui)
		{
			SceneKit.BuildScreen<InteractiveExerciseGUI>(ui, "InteractiveExercise:UIPanel", new[] { "BackButton", "CorrectExerciseButton", "ObjectResultPopup/ButtonNewExercise",
				"ObjectResultPopup/ButtonRetryExercise" }.Select(SceneKit.Button).Concat(("CorrectExerciseButton/LabelCorrectExerciseButton " +
				"ControlObject/LabelNumberQuestions ControlObject/LabelTime DescExercise/LabelDescExercise CorrectAnswer/LabelCorrectAnswer IncorrectAnswer/LabelIncorrectAnswer " +
				"ObjectTimeOutPopup/labelTimeOutPopup TimePanel").Split(' ').Concat(("titleResultPopup titleCorrectAnswer descCorrectAnswer titleWrongAnswer descWrongAnswer " +
				"titleTimer descTimer ButtonNewExercise/titleButtonNewExercise ButtonRetryExercise/titleButtonRetryExercise").Split(' ').Select(n => "ObjectResultPopup/" + n))).ToArray());

			GameObject seasons = EngineHost.NewPrefab("ExerciseSeasonSystem");
			// The interaction's camera first: the host reads the system's screen points through it.
			SceneKit.Make(seasons, "CameraInteraction", "CenterReferenceObject", "VisorCamera:Camera");
			DragRoundPlanet drag = Orbit<DragRoundPlanet, TriggerSeasonDetector>(seasons, "GroupDragObject/DragObject", "ColliderDrag", PeriodAngles,
				(d, t, i) => (t.DragPlanet, t.keyPeriodSeason) = (d, Periods[i]));
			(drag.OrbitPointMaterial, drag.OrbitPointSelectMaterial) = (Plain, Lit);
			EngineHost.RegisterPrefab("SolarSystem/ExerciseSeasonSystem", seasons);
			// The day/night Earth, seen by its own camera away from the UI's colliders.
			GameObject dayNight = EngineHost.NewPrefab("ExerciseDayNightSystem");
			SceneKit.Make(dayNight, "Earth:CelestInteraction", "Earth/planet:BoxCollider").tag = "Planet";
			SceneKit.Make(dayNight, "CameraInteraction:Camera").transform.position = new Vector3(0, 0, -20);
			dayNight.transform.position = new Vector3(0, -100, 0);
			SceneKit.Wire(dayNight);
			EngineHost.RegisterPrefab("SolarSystem/ExerciseDayNightSystem", dayNight);
		}

		public static Vector3 OnOrbit(float deg) => 10 * new Vector3(Mathf.Sin(deg * Mathf.Deg2Rad), 0, Mathf.Cos(deg * Mathf.Deg2Rad));

		// A body on an orbit of radius 10 behind its group's forward (DragRoundPlanet turns the group toward the touch
		// mirrored through the centre, so the body follows the finger), tagged as its triggers expect; trigger zones just
		// under it at the angles given (children 1..n of OrbitPoints, with their markers), and the interaction's camera looking down.
		static T Orbit<T, Z>(GameObject root, string body, string tag, float[] angles, Action<T, Z, int> set) where T : BaseInteraction where Z : Component
		{
			GameObject b = SceneKit.Make(root, body + ":BoxCollider");
			(b.tag, b.transform.localPosition, b.GetComponent<BoxCollider>().size) = (tag, new Vector3(0, 0, -10), 2 * Vector3.one);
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
	}
}
