using System.Linq;
using SolarSystem.Host;
using UnityEngine;

/// <summary>
/// Builds the learn part of the app scene as the learn screens find it: the cached body data, Main's orthographic
/// camera (/noARCamera, also Camera.main), /Systems, and under "UI Root/Camera" the shared screens (InfoGUI,
/// SmallInfoGUI, LoadingScreenGUI, AchievementGUI, the section menu MenuOptionsSectionsGUI, and MenuPlanets, which
/// InfoGUI.show reaches through MenuPlanetsActivity). The UI stands aside (x = 5000) so the 3-D cameras' rays never
/// meet its colliders; a UI unit is a screen pixel. Also the prefabs the learn code loads: a body and the solar system.
/// </summary>
public static class LearnScenes
{
	public static readonly string[] Planets = { "Mercury", "Venus", "Earth", "Mars", "Jupiter", "Saturn", "Uranus", "Neptune" };

	/// <summary>The keys of the Moon's phases, from the full moon round its orbit (the phase zones' order).</summary>
	public static readonly string[] MoonPhases = { "fullMoonKey", "waningGibbousKey", "thirdQuarterKey", "waningCrescentKey", "newMoonKey", "waxingCrescentKey", "firstQuarterKey", "waxingGibbousKey" };

	/// <summary>A tappable button: its NGUI collider and the ButtonSendMessage the GUIs configure.</summary>
	public static string Button(string path) => path + ":ButtonSendMessage,BoxCollider";

	/// <summary>A screen under the UI camera: a UIPanel root carrying T (SceneKit.BuildScreen), placed with the UI.</summary>
	public static T Screen<T>(GameObject ui, string name, params string[] specs) where T : Component
	{
		SceneKit.Make(ui, name + ":UIPanel");
		T screen = SceneKit.BuildScreen<T>(ui, name, specs);
		screen.transform.localPosition = Vector3.zero;
		return screen;
	}

	/// <summary>The shared learn scene (see the class); returns "UI Root/Camera".</summary>
	public static GameObject Base()
	{
		SolarSystemData.CacheDataAndInstantiation("Celest_data");
		SolarSystemPlayerPrefs.checkFirstInit();
		Camera ortho = SceneKit.Make(null, "noARCamera:Camera").GetComponent<Camera>();
		ortho.orthographic = true;
		ortho.tag = "MainCamera";
		Main.MainCameraOrthographic = ortho;
		SceneKit.Make(null, "Systems");

		GameObject ui = UiCamera();
		ui.transform.parent.position = new Vector3(5000, 0, 0);

		Info(ui);
		SmallInfo(ui);
		Screen<LoadingScreenGUI>(ui, "LoadingScreenGUI", "RotateObject", "labelLoading:UILabel");
		AchievementPopup(ui);
		AppScenes.Sections(ui).transform.localPosition = Vector3.zero;
		MenuPlanets(ui);
		return ui;
	}

	/// <summary>"UI Root/Camera", its camera orthographic with a UI unit a screen pixel.</summary>
	public static GameObject UiCamera()
	{
		GameObject ui = SceneKit.UiCamera();
		ui.transform.parent.position = Vector3.zero;
		return ui;
	}

	public static InfoGUI Info(GameObject ui) => Screen<InfoGUI>(ui, "InfoGUI", "background", "descrip_panel:TweenScale", "descrip_panel/titleLabel:UILabel",
		"scroll_view_panel:UIPanel", "scroll_view_panel/descLabel:UILabel,BoxCollider", "container:UIWidget", "_scrollBar", "cam");

	public static SmallInfoGUI SmallInfo(GameObject ui) => Screen<SmallInfoGUI>(ui, "SmallInfoGUI", "descrip_panel:TweenScale", "descrip_panel/titleLabel:UILabel",
		"descrip_panel/descLabel:UILabel", "descrip_panel/separator", "container:UIWidget");

	/// <summary>The achievement popup, then AchieveManager's initializer, which finds it.</summary>
	public static AchivementGUI AchievementPopup(GameObject ui)
	{
		AchivementGUI popup = Screen<AchivementGUI>(ui, "AchievementGUI", "achievement_panel:TweenPosition,TweenAlpha", "RobotSprite:UISprite", "achivement_label:UILabel");
		TestKit.InitStatics(typeof(AchieveManager));
		return popup;
	}

	/// <summary>The planets list and visor, MenuPlanets (MenuPlanetsActivity finds it with the other shared screens).</summary>
	public static MenuPlanetsGUI MenuPlanets(GameObject ui)
	{
		string[] bars = { "BarRa1/orbitsBar1", "BarRa1/infoBar1", "BarRa1/tipBar1", "BarRa1/raBar1", "BarRa2/orbitspBar2", "BarRa2/infoBar2",
			"BarRa2/tipBar2", "BarRa3/infoBar3", "BarRa3/tipBar3", "BarRa3/raBar3", "BarRa4/infoBar4", "BackBarButton",
			"InfoPlanetsButtons/InfoPlanetsBackButton" };
		return Screen<MenuPlanetsGUI>(ui, "MenuPlanets", bars.Select(Button)
			.Concat(Planets.SelectMany(p => new[] { Button("PlanetsPanel/" + p + "Button"), "PlanetsPanel/" + p + "Button/label:UILabel" }))
			.Concat(new[] { "PlanetTitle/LabelPlanetTitle:UILabel", "TitleSection/LabelTitleSection:UILabel", "TitleSection/SpriteTitleSection:UISprite",
				"InfoPlanetsButtons/labelInfoButtonsOrbits:UILabel", "InfoPlanetsButtons/labelInfoButtonsInfo:UILabel",
				"InfoPlanetsButtons/labelInfoButtonsCuriosities:UILabel", "InfoPlanetsButtons/RA/labelInfoButtonsRA:UILabel",
				"InfoPlanetsButtons/InfoPlanetsBarAR1", "InfoPlanetsButtons/InfoPlanetsBarAR2" }).ToArray());
	}

	/// <summary>
	/// Registers a body prefab under its Resources path (named by its last part): CelestInteraction on the root, the
	/// child "planet" that turns (tag CelestBody, a collider), the child "lights", and the children of specs.
	/// </summary>
	public static GameObject Body(string path, params string[] specs)
	{
		GameObject body = EngineHost.NewPrefab(path.Substring(path.LastIndexOf('/') + 1));
		body.AddComponent<CelestInteraction>();
		SceneKit.Make(body, "planet:SphereCollider", "lights");
		body.transform.Find("planet").tag = "CelestBody";
		SceneKit.Make(body, specs);
		EngineHost.RegisterPrefab(path, body);
		return body;
	}

	/// <summary>
	/// Registers "SolarSystem/SolarSystem": SolarSystemController (orbit materials "orbit" and "selectedOrbit") and
	/// PichZoomInteraction (camera "SystemCamera" aimed at the sun) on the root; "sun" with a Halo and "Point light";
	/// "Directional light"; for each planet id a parent "&lt;id&gt;Orbit" with OrbitMovement along the closed spline
	/// "Splines/&lt;id&gt;" (four points on a circle of radius 5 + 4 i round the sun) and a Halo, off, and under it the
	/// planet "&lt;id&gt;" with planetSystemMovements; the rings "Elipses/planetOrbitsMesh/orbit_ring_&lt;id&gt;".
	/// </summary>
	public static GameObject SolarSystemPrefab()
	{
		GameObject ss = EngineHost.NewPrefab("SolarSystem");
		SceneKit.Make(ss, "sun:Halo", "sun/Point light:Light", "Directional light:Light");
		Camera cam = SceneKit.Make(ss, "SystemCamera:Camera").GetComponent<Camera>();
		cam.transform.position = new Vector3(0, 30, -60);
		SolarSystemController controller = ss.AddComponent<SolarSystemController>();
		controller.defaultOrbitMat = new Material((Shader)null) { name = "orbit" };
		controller.selectedOrbitMat = new Material((Shader)null) { name = "selectedOrbit" };
		for (int i = 0; i < Planets.Length; i++)
		{
			string id = Planets[i].ToLower();
			float r = 5 + 4 * i;
			GameObject spline = SceneKit.Make(ss, "Splines/" + id + ":BezierSplineComponent");
			for (int k = 0; k < 4; k++)
				SceneKit.Make(spline, "p" + k).transform.localPosition = Quaternion.Euler(0, 90 * k, 0) * new Vector3(r, 0, 0);
			GameObject orbit = SceneKit.Make(ss, id + "Orbit:OrbitMovement,Halo");
			orbit.GetComponent<OrbitMovement>().m_spline = spline.GetComponent<BezierSplineComponent>();
			orbit.GetComponent<Halo>().enabled = false;
			controller._planetObjects[i] = SceneKit.Make(orbit, id + ":planetSystemMovements");
			SceneKit.Make(ss, "Elipses/planetOrbitsMesh/orbit_ring_" + id + ":MeshRenderer").GetComponent<Renderer>().material = controller.defaultOrbitMat;
		}
		PichZoomInteraction zoom = ss.AddComponent<PichZoomInteraction>();
		zoom.CameraInteraction = cam;
		zoom.ReferenceObject = ss.transform.Find("sun").gameObject;
		EngineHost.RegisterPrefab("SolarSystem/SolarSystem", ss);
		return ss;
	}
}
