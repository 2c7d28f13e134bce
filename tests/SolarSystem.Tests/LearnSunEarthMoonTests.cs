using System.Linq;
using SolarSystem.Host;
using UnityEngine;

// J11 to J16: the Sun, Earth, Moon and Planets learn sections, opened from their section menu as a user does.
public class LearnSunEarthMoonTests : AppTest
{
	// ---- taps and what the user sees ----

	static GameObject Ui(string path) => GameObject.Find("/UI Root/Camera/" + path);
	static string Text(string path) => Ui(path).GetComponent<UILabel>().text;
	static void Tap(string path) => Tap(Ui(path));
	static new void Tap(GameObject button) { AppTest.Tap(button); EngineHost.Frame(); }
	static bool Shown(string path) => Ui(path) != null;
	static Transform Planet(string clone) => GameObject.Find(clone).transform.Find("planet");
	static float Spin(Transform t, int frames) { Quaternion r = t.rotation; EngineHost.Frames(frames); return Quaternion.Angle(r, t.rotation); }
	static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
	// The body's spin axis leans by its axial tilt (it spins about that axis, so the axis stays put).
	static void Tilted(float tilt, Transform planet) => Near(Quaternion.Euler(0, 0, -tilt) * Vector3.up, planet.up);
	static string InfoTitle => Text("InfoGUI/descrip_panel/titleLabel");
	static string InfoText => Text("InfoGUI/scroll_view_panel/descLabel");

	static void OpenSection(MenuOptionSectionsActivity.TYPESECTION section)
	{
		MenuOptionSectionsActivity.instance.InitMenu(section);
		EngineHost.Frame();
	}

	// ---- the learn screens' own objects ----

	static string[] Specs(string[] buttons, params string[] others) => buttons.Select(LearnScenes.Button).Concat(others).ToArray();
	static readonly string[] Title = { "TitleSection/LabelTitleSection:UILabel", "TitleSection/SpriteTitleSection:UISprite" };
	static readonly string[] Bars = { "BarRa1/infoBar1", "BarRa1/tipBar1", "BarRa1/raBar1", "BarRa2/infoBar2", "BarRa2/tipBar2",
		"BarRa3/infoBar3", "BarRa3/tipBar3", "BarRa3/raBar3" };

	internal static MenuSunGUI SunScreen(GameObject ui)
	{
		MenuSunGUI gui = LearnScenes.Screen<MenuSunGUI>(ui, "MenuSun", Specs(Bars.Append("BackBarButton").Append("TraslationSliderGroup/PlayTraslationButton").ToArray(),
			Title.Concat(new[] { "TraslationSliderGroup/titleTranslation:UILabel", "TraslationSliderGroup/valueTranslation:UILabel",
				"TraslationSliderGroup/SliderGroup:UISlider,BoxCollider", "TraslationSliderGroup/PlayTraslationButton/SpriteControlButton:UISprite" }).ToArray()));
		// What the inspector wires: the slider's change, press and release go to the screen.
		EventDelegate.Add(gui.SliderGroup.GetComponent<UISlider>().onChange, gui.onChangeSliderValue);
		foreach (var (method, trigger) in new[] { ("onPressSystemSlider", UIButtonMessage.Trigger.OnPress), ("onReleaseSystemSlider", UIButtonMessage.Trigger.OnRelease) })
		{
			UIButtonMessage m = gui.SliderGroup.AddComponent<UIButtonMessage>();
			(m.target, m.functionName, m.trigger) = (gui.gameObject, method, trigger);
		}
		return gui;
	}

	static MenuEarthGUI EarthScreen(GameObject ui)
	{
		MenuEarthGUI gui = LearnScenes.Screen<MenuEarthGUI>(ui, "MenuEarth", Specs(Bars.Concat(new[] { "BackBarButton",
			"InfoEarthButtons/InfoEarthButtonButton", "PanelEarthSeasons/infoSeason/PopupInfoSeason" }).ToArray(), Title.Concat(new[] {
			"InfoEarthButtons/labelInfoButtonsInfo:UILabel", "InfoEarthButtons/labelInfoButtonsCuriosities:UILabel", "InfoEarthButtons/RA/labelInfoButtonsRA:UILabel",
			"InfoEarthButtons/InfoBarRA1", "InfoEarthButtons/InfoBarRA2", "PanelEarthSeasons/VisorEarthSeasons",
			"PanelEarthSeasons/visorEarthSeasons/hemisphereNorthlabel:UILabel", "PanelEarthSeasons/visorEarthSeasons/hemisphereSouthlabel:UILabel",
			"PanelEarthSeasons/infoSeason/titleInfoSeason:UILabel", "PanelEarthSeasons/infoSeason/descInfoSeason:UILabel",
			"PanelEarthSeasons/infoSeason/titleAcceptSeason:UILabel", "PanelEarthSeasons/infoSeason/nextLabel:UILabel" }).ToArray()));
		// The inspector's layer label prefab: a SelectableLabelGUI whose box is the button.
		GameObject label = EngineHost.NewPrefab("InteriorLabel");
		SceneKit.Make(label, "lineSpriteHorizontal:UISprite", "lineSpriteDiagonal:UISprite", LearnScenes.Button("boxSprite") + ",UISprite", "label:UILabel", "pointTransform");
		label.AddComponent<SelectableLabelGUI>().buttonSendMessage = label.transform.Find("boxSprite").GetComponent<ButtonSendMessage>();
		SceneKit.Wire(label);
		gui.InteriorLabel = label;
		LearnScenes.Body("SolarSystem/Planets/Earth", "lights/dayNightLight:Light", "lights/ownerLight:Light");
		LearnScenes.Body("SolarSystem/Planets/Earth_interior", "nucleousPoint", "mantlePoint", "crustPoint");
		LearnScenes.Body("SolarSystem/Planets/Sun");
		SeasonSystem("21March", "21June", null, null);
		return gui;
	}

	/// <summary>
	/// /Systems/ObjectSeasonSystem (inactive until the Seasons section): SeasonSystem with the Sun, the Earth on its
	/// orbit (a closed spline through four points 10 from the Sun, 10 units a second) carrying the season detector,
	/// and the month markers at the given points of that orbit.
	/// </summary>
	static void SeasonSystem(params string[] markers)
	{
		GameObject obj = SceneKit.Make(GameObject.Find("/Systems"), "ObjectSeasonSystem");
		obj.SetActive(false);
		SceneKit.Make(obj, "SeasonSystem:SeasonController", "SeasonSystem/Sun/Halo", "SeasonSystem/Sun/Point light:Light",
			"SeasonSystem/Sun/sunRay/SeasoMiniCamera:Camera", "SeasonSystem/SeasonMainCamera:Camera");
		GameObject spline = SceneKit.Make(obj, "SeasonSystem/Orbit:BezierSplineComponent");
		OrbitMovement orbit = SceneKit.Make(obj, "SeasonSystem/EarthOrbit:OrbitMovement").GetComponent<OrbitMovement>();
		(orbit.m_spline, orbit.orbitSpeed) = (spline.GetComponent<BezierSplineComponent>(), 10);
		GameObject earth = SceneKit.Make(orbit.gameObject, "Earth:planetSeasonsMovements,seasonDetector,SphereCollider");
		earth.GetComponent<SphereCollider>().isTrigger = true;
		earth.GetComponent<seasonDetector>().seasonController = obj.GetComponentInChildren<SeasonController>(true);
		for (int k = 0; k < markers.Length; k++)
		{
			Vector3 p = Quaternion.Euler(0, 90 * k, 0) * new Vector3(10, 0, 0);
			SceneKit.Make(spline, "p" + k).transform.localPosition = p;
			if (markers[k] == null) continue;
			GameObject marker = SceneKit.Make(obj, "SeasonSystem/Markers/" + markers[k] + ":BoxCollider");
			(marker.transform.position, marker.GetComponent<BoxCollider>().size, marker.GetComponent<BoxCollider>().isTrigger) = (p, Vector3.one * 2, true);
		}
	}

	static MenuMoonGUI MoonScreen(GameObject ui)
	{
		videoTextGUI videos = LearnScenes.Screen<videoTextGUI>(ui, "VideosGUI", "text/label:UILabel", "text/nextLabel:UILabel",
			LearnScenes.Button("text/continueButton"), "button/replayLabel:UILabel");
		videos.transform.Find("text/continueButton").GetComponent<ButtonSendMessage>().Set(videos.gameObject, "continueVideo");
		MenuMoonGUI gui = LearnScenes.Screen<MenuMoonGUI>(ui, "MenuMoon", Specs(Bars.Concat(new[] { "BackButton", "BarRa1/tripBar1", "BarRa2/tripBar2",
			"InfoMoonButtons/InfoMoonButtonButton" }).ToArray(), Title.Concat(new[] { "DescriptionPanel/labelPhasesMoonName:UILabel",
			"InfoMoonButtons/labelInfoButtonsVideo:UILabel", "InfoMoonButtons/labelInfoButtonsInfo:UILabel", "InfoMoonButtons/labelInfoButtonsCuriosities:UILabel",
			"InfoMoonButtons/RA/labelInfoButtonsRA:UILabel", "InfoMoonButtons/InfoMoonBarAR1", "InfoMoonButtons/InfoMoonBarAR2", "FeedbackDrag" }).ToArray()));
		// The practice screen, closed: the moon triggers ask it whether it is open.
		GameObject practice = SceneKit.Make(null, "Activities/InteractiveExerciseActivity");
		practice.SetActive(false);
		practice.AddComponent<InteractiveExerciseActivity>();
		gui.PhasesVideoObject = Video("TMYK_moon_phases", TriggerVideoAnims.VideosEnum.PHASES);
		gui.EclipsesVideoObject = Video("TMYK_Eclipses", TriggerVideoAnims.VideosEnum.ECLIPSES);
		gui.TidesVideoObject = Video("TMYK_Tides", TriggerVideoAnims.VideosEnum.TIDES);
		// Phase zone i lies at 45·i degrees round the Earth, from the full moon (id 0, the brightest) to the waxing gibbous.
		PhasesMoonInteraction phasesMoon = MoonSystem("MoonPhase");
		for (int i = 0; i < LearnScenes.MoonPhases.Length; i++)
		{
			TriggerPhasesMoon zone = Zone<TriggerPhasesMoon>(phasesMoon, 45 * i);
			(zone.IdMoonPhase, zone.keyMoonPhase) = (i, LearnScenes.MoonPhases[i]);
		}
		PhasesMoonInteraction eclipses = MoonSystem("Eclipses", "lightMoonEclipses:Light", "RedLight:Light");
		eclipses.transform.Find("RedLight").gameObject.SetActive(false);
		TriggerEclipsesMoon lunar = Zone<TriggerEclipsesMoon>(eclipses, 180);
		(lunar.idEclipse, lunar.TypeEclipse) = (4, "moonEclipse");
		MoonSystem("TidesMoon");
		LearnScenes.Body("SolarSystem/Planets/Moon");
		return gui;
	}

	// A trip video under /Systems, off until played: its TriggerVideoAnims and Animator.
	static GameObject Video(string name, TriggerVideoAnims.VideosEnum video)
	{
		GameObject go = SceneKit.Make(GameObject.Find("/Systems"), name);
		go.SetActive(false);
		go.AddComponent<Animator>();
		go.AddComponent<TriggerVideoAnims>().Video = video;
		return go;
	}

	/// <summary>
	/// A moon system under /Systems (off until its section opens): PhasesMoonInteraction turning MoonGroup, 8.5 above
	/// the Earth, whose Moon (tag CelestBody, box 2, light MoonLight) sits 10 away; the orbit points; a top-down
	/// orthographic camera; the other children of specs.
	/// </summary>
	static PhasesMoonInteraction MoonSystem(string name, params string[] specs)
	{
		GameObject sys = SceneKit.Make(GameObject.Find("/Systems"), name);
		sys.SetActive(false);
		SceneKit.Make(sys, "MoonGroup/innerMoonPlanet:BoxCollider", "MoonGroup/innerMoonPlanet/MoonLight:Light", "VisorCamera:Camera", "SystemCamera:Camera");
		SceneKit.Make(sys, Enumerable.Range(0, 8).Select(i => "OrbitPoints/p" + i + ":MeshRenderer").Concat(specs).ToArray());
		sys.transform.Find("MoonGroup").localPosition = new Vector3(0, 8.5f, 0);
		GameObject moon = sys.transform.Find("MoonGroup/innerMoonPlanet").gameObject;
		(moon.tag, moon.GetComponent<BoxCollider>().size) = ("CelestBody", Vector3.one * 2);
		Camera cam = sys.transform.Find("SystemCamera").GetComponent<Camera>();
		(cam.orthographic, cam.orthographicSize, cam.transform.position, cam.transform.rotation) = (true, 15, new Vector3(0, 50, 0), Quaternion.Euler(90, 0, 0));
		PhasesMoonInteraction m = sys.AddComponent<PhasesMoonInteraction>();
		(m.MoonGroup, m.innerMoonPlanet, m.ColliderMoon, m.CameraInteraction) = (moon.transform.parent.gameObject, moon, moon.GetComponent<BoxCollider>(), cam);
		(m.VisorCamera, m.OrbitPoints) = (sys.transform.Find("VisorCamera").GetComponent<Camera>(), sys.transform.Find("OrbitPoints").gameObject);
		return m;
	}

	// Where the Moon of a moon system is at that angle of its orbit (degrees about the Earth from +z).
	static Vector3 MoonAt(float angle) => new Vector3(0, 8.5f, 0) + Quaternion.Euler(0, angle, 0) * new Vector3(0, 0, 10);

	// The trigger zone of a moon system at that angle of the Moon's orbit, flat
	// enough that a press from above meets the Moon first.
	static T Zone<T>(PhasesMoonInteraction sys, float angle) where T : Component
	{
		GameObject zone = SceneKit.Make(sys.gameObject, "Zones/" + angle + ":BoxCollider");
		zone.transform.position = MoonAt(angle);
		(zone.GetComponent<BoxCollider>().size, zone.GetComponent<BoxCollider>().isTrigger) = (new Vector3(3, 1, 3), true);
		return zone.AddComponent<T>();
	}

	// Presses on the Moon of the system and drags it round through the given angles, then lets go.
	static void DragMoon(string system, params float[] angles)
	{
		PhasesMoonInteraction m = GameObject.Find("/Systems/" + system).GetComponent<PhasesMoonInteraction>();
		Vector3 Screen(Vector3 world) { Vector3 s = m.CameraInteraction.WorldToScreenPoint(world); s.z = 0; return s; }
		EngineHost.MousePosition = Screen(m.innerMoonPlanet.transform.position);
		EngineHost.MouseDown();
		EngineHost.Frame();
		foreach (float a in angles)
		{
			EngineHost.MousePosition = Screen(MoonAt(a));
			EngineHost.Frames(2);
		}
		EngineHost.MouseUp();
		EngineHost.Frames(2);
	}

	// ---- the jobs ----

	[Fact]
	public void J11_sun_spins_and_the_orbits_run_at_the_slider_speed_with_play_pause_info_and_tip()
	{
		GameObject ui = LearnScenes.Base();
		MenuSunGUI gui = SunScreen(ui);
		LearnScenes.Body("SolarSystem/Planets/Sun");
		LearnScenes.SolarSystemPrefab();
		OpenSection(MenuOptionSectionsActivity.TYPESECTION.STARS_MENU);
		Assert.Equal(("SUN", "ORBITS"), (Text("MenuOptionsSectionsGUI/MenuStarsOptions/SunOption/Label"), Text("MenuOptionsSectionsGUI/MenuStarsOptions/OrbitsOption/Label")));

		Tap("MenuOptionsSectionsGUI/MenuStarsOptions/SunOption");
		Assert.Equal("SUN", Text("MenuSun/TitleSection/LabelTitleSection"));
		Assert.True(Shown("MenuSun/BarRa2/infoBar2") && !Shown("MenuSun/BarRa1") && !Shown("MenuSun/TraslationSliderGroup"));
		Assert.Equal(8f, Main.MainCameraOrthographic.orthographicSize);
		Assert.True(Spin(Planet("Sun(Clone)"), 10) > 0.5f);

		Tap("MenuSun/BackBarButton");
		Assert.Null(GameObject.Find("Sun(Clone)"));
		Tap("MenuOptionsSectionsGUI/MenuStarsOptions/OrbitsOption");
		Assert.Equal("ORBITS", Text("MenuSun/TitleSection/LabelTitleSection"));
		Assert.Equal(("Speed", "x 0 times faster"), (Text("MenuSun/TraslationSliderGroup/titleTranslation"), Text("MenuSun/TraslationSliderGroup/valueTranslation")));
		SolarSystemController system = GameObject.Find("/Systems/SolarSystem(Clone)").GetComponent<SolarSystemController>();
		GameObject earth = system._planetObjects[2];
		Vector3 before = earth.transform.position;
		EngineHost.Frames(5);
		Assert.Equal(before, earth.transform.position);

		// The user slides to the middle: x25, speed 25,000,000, shifted right by 8 into the planets' multiplier.
		UICamera.Notify(gui.SliderGroup, "OnPress", true);
		gui.SliderGroup.GetComponent<UISlider>().value = 0.5f;
		Assert.Equal("x 25 times faster", Text("MenuSun/TraslationSliderGroup/valueTranslation"));
		UICamera.Notify(gui.SliderGroup, "OnPress", false);
		EngineHost.Frame();
		float m = 25000000 >> 8;
		float L = earth.transform.parent.GetComponent<OrbitMovement>().m_spline.Spline.Length;
		Assert.Equal(L / (365 * 337) * m, earth.transform.parent.GetComponent<OrbitMovement>().orbitSpeed, 3);
		// Every spin reaches the 800 degrees a second cap; Venus turns the other way.
		Assert.Equal((-800f, 800f), (earth.GetComponent<planetSystemMovements>().relRotSpeed, system._planetObjects[1].GetComponent<planetSystemMovements>().relRotSpeed));
		EngineHost.Frames(5);
		Assert.NotEqual(before, earth.transform.position);

		Tap("MenuSun/TraslationSliderGroup/PlayTraslationButton");
		Assert.Equal("play", gui.PlayTraslationButton.transform.Find("SpriteControlButton").GetComponent<UISprite>().spriteName);
		Assert.Equal((0f, 0f), (earth.transform.parent.GetComponent<OrbitMovement>().orbitSpeed, earth.GetComponent<planetSystemMovements>().relRotSpeed));
		Tap("MenuSun/TraslationSliderGroup/PlayTraslationButton");
		Assert.Equal("pausa", gui.PlayTraslationButton.transform.Find("SpriteControlButton").GetComponent<UISprite>().spriteName);
		Assert.Equal(-800f, earth.GetComponent<planetSystemMovements>().relRotSpeed);

		Tap("MenuSun/BarRa2/infoBar2");
		Assert.Equal(("Orbits", Language.Get("orbitsdesc", "Stars_Menu")), (InfoTitle, InfoText));
		Assert.True(system.GetComponent<PichZoomInteraction>().BlockInteraction);
		Tap("MenuSun/BackBarButton");
		Assert.False(Ui("InfoGUI").GetComponent<InfoGUI>().isShow || system.GetComponent<PichZoomInteraction>().BlockInteraction);
		Tap("MenuSun/BarRa2/tipBar2");
		Assert.Equal("Did you know?", Text("SmallInfoGUI/descrip_panel/titleLabel"));
		Assert.Contains(Text("SmallInfoGUI/descrip_panel/descLabel"), Enumerable.Range(1, 10).Select(i => Language.Get("orbitstip" + i, "Tips")));
	}

	[Fact]
	public void J12_earth_turns_and_zooms_and_its_layers_open_core_mantle_and_crust()
	{
		GameObject ui = LearnScenes.Base();
		EarthScreen(ui);
		MenuEarthActivity.instance.PreloadObjects();
		EngineHost.Frames(3);
		Assert.Equal(("EARTH", "LAYERS OF THE EARTH"), (Text("MenuOptionsSectionsGUI/MenuEarthOptions/EarthOption/Label"), Text("MenuOptionsSectionsGUI/MenuEarthOptions/LayersOption/Label")));

		// The first visit explains the bar's buttons; its button gives the bar back.
		Tap("MenuOptionsSectionsGUI/MenuEarthOptions/EarthOption");
		Assert.Equal("Definitions", Text("MenuEarth/InfoEarthButtons/labelInfoButtonsInfo"));
		Assert.False(Shown("MenuEarth/BarRa2") || Shown("MenuEarth/TitleSection"));
		Tap("MenuEarth/InfoEarthButtons/InfoEarthButtonButton");
		Assert.Equal("EARTH", Text("MenuEarth/TitleSection/LabelTitleSection"));
		Assert.True(Shown("MenuEarth/BarRa2") && !Shown("MenuEarth/InfoEarthButtons"));

		GameObject earth = GameObject.Find("Earth(Clone)");
		Near(new Vector3(0, -2.5f, 0), earth.transform.position);
		Assert.True(earth.transform.Find("lights/ownerLight").gameObject.activeSelf && !earth.transform.Find("lights/dayNightLight").gameObject.activeSelf);
		Tilted(23.44f, earth.transform.Find("planet"));
		Assert.True(Spin(earth.transform.Find("planet"), 10) > 0.5f);
		EngineHost.Scroll(-1);
		EngineHost.Frame();
		Assert.Equal(11f, Main.MainCameraOrthographic.orthographicSize);

		Tap("MenuEarth/BackBarButton");
		Tap("MenuOptionsSectionsGUI/MenuEarthOptions/LayersOption");
		EngineHost.Frame();
		Assert.Equal("LAYERS OF THE EARTH", Text("MenuEarth/TitleSection/LabelTitleSection"));
		string[] labels = { "coreButtonMethod", "mantleButtonMethod", "crustButtonMethod" };
		Assert.Equal(new[] { "Core", "Mantle", "Crust" }, labels.Select(l => GameObject.Find(l + "SelectableLabel(Clone)").transform.Find("label").GetComponent<UILabel>().text));
		Tap(GameObject.Find("coreButtonMethodSelectableLabel(Clone)").transform.Find("boxSprite").gameObject);
		Assert.Equal(("Core", Language.Get("coreDesc", "Earth_Menu")), (InfoTitle, InfoText));
	}

	[Fact]
	public void Layer_labels_hide_while_the_interior_is_touched_and_come_back_when_a_popup_closes()
	{
		GameObject ui = LearnScenes.Base();
		EarthScreen(ui);
		SolarSystemPlayerPrefs.firstShowInfoEarth = false;
		MenuEarthActivity.instance.PreloadObjects();
		EngineHost.Frames(3);
		Tap("MenuOptionsSectionsGUI/MenuEarthOptions/LayersOption");
		EngineHost.Frame();
		GameObject core = GameObject.Find("coreButtonMethodSelectableLabel(Clone)");

		Vector3 press = Main.MainCameraOrthographic.WorldToScreenPoint(Planet("Earth_interior(Clone)").position);
		EngineHost.MousePosition = new Vector3(press.x, press.y, 0);
		EngineHost.MouseDown();
		EngineHost.Frame();
		EngineHost.MouseUp();
		EngineHost.Frames(3);
		Assert.False(core.activeSelf);

		Tap("MenuEarth/BarRa2/infoBar2");
		Assert.Equal(string.Join("\n\n", new[] { "layersdesc", "crustDesc", "mantleDesc", "coreDesc" }.Select(k => Language.Get(k, "Earth_Menu"))), InfoText);
		Tap("MenuEarth/BackBarButton");
		Assert.True(core.activeSelf && !Ui("InfoGUI").GetComponent<InfoGUI>().isShow);
	}

	[Fact]
	public void J13_day_and_night_lights_the_earth_and_each_month_marker_sets_both_hemispheres_seasons()
	{
		GameObject ui = LearnScenes.Base();
		EarthScreen(ui);
		Transform earth = GameObject.Find("/Systems").transform.FindChildByName("Earth");
		SolarSystemPlayerPrefs.firstShowInfoEarth = false;
		MenuEarthActivity.instance.PreloadObjects();
		EngineHost.Frames(3);

		Tap("MenuOptionsSectionsGUI/MenuEarthOptions/DayNightOption");
		Assert.Equal("DAY AND NIGHT", Text("MenuEarth/TitleSection/LabelTitleSection"));
		GameObject dayNight = GameObject.Find("Earth(Clone)");
		Near(new Vector3(3.5f, -2.5f, 0), dayNight.transform.position);
		Assert.True(dayNight.transform.Find("lights/dayNightLight").gameObject.activeSelf && !dayNight.transform.Find("lights/ownerLight").gameObject.activeSelf);
		Transform sun = GameObject.Find("Sun(Clone)").transform;
		Near(new Vector3(-33, -2.7f, 0), sun.position);
		Near(new Vector3(3.5f, 3.5f, 3.4f), sun.localScale);
		Assert.Equal(10f, Main.MainCameraOrthographic.orthographicSize);

		Tap("MenuEarth/BackBarButton");
		Assert.Null(GameObject.Find("Sun(Clone)"));
		Tap("MenuOptionsSectionsGUI/MenuEarthOptions/SeasonsOption");
		Assert.Equal("SEASONS", Text("MenuEarth/TitleSection/LabelTitleSection"));
		Assert.False(Main.MainCameraOrthographic.gameObject.activeSelf);
		OrbitMovement orbit = earth.parent.GetComponent<OrbitMovement>();

		// The Earth reaches the March marker: spring in the north, autumn in the south; it stops until accepted.
		EngineHost.RunFor(0.5f);
		Assert.Equal(("SPRING", "AUTUMN"), (Text("MenuEarth/PanelEarthSeasons/visorEarthSeasons/hemisphereNorthlabel"), Text("MenuEarth/PanelEarthSeasons/visorEarthSeasons/hemisphereSouthlabel")));
		Assert.Equal(("21 March", Language.Get("21MarchText", "Earth_Menu")), (Text("MenuEarth/PanelEarthSeasons/infoSeason/titleInfoSeason"), Text("MenuEarth/PanelEarthSeasons/infoSeason/descInfoSeason")));
		Vector3 stopped = earth.position;
		EngineHost.RunFor(0.5f);
		Assert.Equal((0f, stopped), (orbit.orbitSpeed, earth.position));

		Tap("MenuEarth/PanelEarthSeasons/infoSeason/PopupInfoSeason");
		Assert.False(Shown("MenuEarth/PanelEarthSeasons/infoSeason"));
		Assert.Equal(10f, orbit.orbitSpeed);
		EngineHost.RunFor(2.5f);
		Assert.Equal(("SUMMER", "WINTER"), (Text("MenuEarth/PanelEarthSeasons/visorEarthSeasons/hemisphereNorthlabel"), Text("MenuEarth/PanelEarthSeasons/visorEarthSeasons/hemisphereSouthlabel")));
		Assert.Equal("21 June", Text("MenuEarth/PanelEarthSeasons/infoSeason/titleInfoSeason"));
		Assert.Equal(0f, orbit.orbitSpeed);
	}

	[Fact]
	public void J14_moon_spins_its_phase_follows_the_drag_and_an_eclipse_shows_its_light()
	{
		GameObject ui = LearnScenes.Base();
		MoonScreen(ui);
		SolarSystemPlayerPrefs.firstShowInfoMoon = false;
		OpenSection(MenuOptionSectionsActivity.TYPESECTION.MOON_MENU);

		Tap("MenuOptionsSectionsGUI/MenuMoonOptions/MoonOption");
		Assert.Equal("MOON", Text("MenuMoon/TitleSection/LabelTitleSection"));
		Assert.True(Shown("MenuMoon/BarRa2/infoBar2") && !Shown("MenuMoon/BarRa2/tripBar2"));
		Tilted(6.68f, Planet("Moon(Clone)"));
		Assert.True(Spin(Planet("Moon(Clone)"), 10) > 0.5f);

		Tap("MenuMoon/BackButton");
		Tap("MenuOptionsSectionsGUI/MenuMoonOptions/PhasesOption");
		Assert.Equal(("PHASES OF THE MOON", "Waning gibbous"), (Text("MenuMoon/TitleSection/LabelTitleSection"), Text("MenuMoon/DescriptionPanel/labelPhasesMoonName")));
		Assert.True(Shown("MenuMoon/FeedbackDrag") && !GameObject.Find("Moon(Clone)"));
		Light moonLight = GameObject.Find("/Systems/MoonPhase/MoonGroup/innerMoonPlanet/MoonLight").GetComponent<Light>();
		DragMoon("MoonPhase", 90);
		Assert.Equal(("Third quarter", 0.4f), (Text("MenuMoon/DescriptionPanel/labelPhasesMoonName"), moonLight.intensity));
		Assert.False(Shown("MenuMoon/FeedbackDrag"));
		DragMoon("MoonPhase", 135, 180);
		Assert.Equal(("New moon", 0.1f), (Text("MenuMoon/DescriptionPanel/labelPhasesMoonName"), moonLight.intensity));

		Tap("MenuMoon/BackButton");
		Tap("MenuOptionsSectionsGUI/MenuMoonOptions/EclipsesOption");
		Assert.Equal("ECLIPSES", Text("MenuMoon/TitleSection/LabelTitleSection"));
		Assert.False(GameObject.Find("/Systems/MoonPhase"));
		DragMoon("Eclipses", 135, 180);
		Assert.Equal("Lunar eclipse", Text("MenuMoon/DescriptionPanel/labelPhasesMoonName"));
		Assert.Equal(0.25f, GameObject.Find("/Systems/Eclipses/lightMoonEclipses").GetComponent<Light>().intensity);
		Assert.NotNull(GameObject.Find("/Systems/Eclipses/RedLight"));
		DragMoon("Eclipses", 90);
		Assert.Null(GameObject.Find("/Systems/Eclipses/RedLight"));
	}

	[Fact]
	public void J15_tides_video_runs_its_animation_events_and_shows_its_text_until_continued()
	{
		GameObject ui = LearnScenes.Base();
		MenuMoonGUI gui = MoonScreen(ui);
		SolarSystemPlayerPrefs.firstShowInfoMoon = false;
		// The tides video: its clip's events start the tides animation's steps and stop on a text.
		GameObject video = gui.TidesVideoObject;
		video.AddComponent<TriggerTidesAnim>().tidesAnimatedObject = SceneKit.Make(video, "TidesAnimated:Animation,TidesAnimController");
		TidesAnimController tides = video.GetComponentInChildren<TidesAnimController>(true);
		tides.animations = Enumerable.Range(1, 5).Select(i => new AnimationClip { name = "tides" + i }).ToList();
		AnimationClip clip = new AnimationClip { name = "tidesVideo", length = 2 };
		clip.AddEvent(new AnimationEvent { time = 0.1f, functionName = "Aidle" });
		clip.AddEvent(new AnimationEvent { time = 0.2f, functionName = "Bmoonaproaching" });
		clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "stopAnimatiorAndText", stringParameter = "END" });
		video.AddComponent<Animation>().clip = clip;

		OpenSection(MenuOptionSectionsActivity.TYPESECTION.MOON_MENU);
		Tap("MenuOptionsSectionsGUI/MenuMoonOptions/TidesOption");
		Assert.Equal("TIDES", Text("MenuMoon/TitleSection/LabelTitleSection"));
		Assert.NotNull(GameObject.Find("/Systems/TidesMoon"));

		Tap("MenuMoon/BarRa2/tripBar2");
		Assert.True(video.activeInHierarchy && Shown("VideosGUI/text"));
		Assert.False(Shown("MenuMoon/BarRa2") || Shown("MenuMoon/TitleSection") || GameObject.Find("/Systems/TidesMoon"));
		Assert.Equal(1f, video.GetComponent<Animator>().speed);
		EngineHost.RunFor(1);
		Assert.Equal(new[] { "TidesAnimated:tides1", "TidesAnimated:tides2" }, EngineHost.AnimationsPlayed.Where(a => a.StartsWith("TidesAnimated")));
		Assert.Equal("The end. Well done!", Text("VideosGUI/text/label"));
		Assert.True(Shown("VideosGUI/button"));
		Assert.Equal((0f, 1f), (video.GetComponent<Animator>().speed, Ui("VideosGUI").GetComponent<UIPanel>().alpha));

		Tap("VideosGUI/text/continueButton");
		Assert.Equal((1f, 0f), (video.GetComponent<Animator>().speed, Ui("VideosGUI").GetComponent<UIPanel>().alpha));
		Tap("MenuMoon/BackButton");
		Assert.False(video.activeSelf);
		Assert.True(GameObject.Find("/Systems/TidesMoon") && Shown("MenuMoon/BarRa2/tripBar2"));
	}
}
