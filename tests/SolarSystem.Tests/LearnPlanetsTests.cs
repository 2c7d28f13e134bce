using System.Linq;
using SolarSystem.Host;
using UnityEngine;

/// <summary>
/// Learn jobs J16 to J21: the planets list and visor, satellites, galactic map, planets comparator, body
/// interaction and motion, through the screens and prefabs the app scene holds (LearnScenes).
/// </summary>
public class LearnPlanetsTests : AppTest
{
	/// <summary>The bodies the planets menu preloads (Saturn and Uranus with their rings, each with "planet/misc").</summary>
	internal static void PlanetPrefabs()
	{
		foreach (string name in new[] { "Earth", "Earth_comp", "Earth_with_moon", "Jupiter", "Mars", "Mercury", "moon", "Neptune", "Sun", "Venus" })
			LearnScenes.Body("SolarSystem/Planets/" + name, "planet/misc");
		LearnScenes.Body("SolarSystem/Planets/Saturn", "planet/misc", "planet/ringSaturn");
		LearnScenes.Body("SolarSystem/Planets/Uranus", "planet/misc", "planet/ringUranus");
	}

	/// <summary>The main menu's Planets button preloads the bodies and shows the section menu; its Planets option opens the list.</summary>
	static MenuPlanetsGUI OpenPlanetsList(GameObject ui)
	{
		MenuPlanetsActivity.instance.PreloadObjects();
		EngineHost.Frames(30);
		Assert.True(UICamera.Tap(Sections(ui).PlanetsOption.gameObject));
		return ui.GetComponentInChildren<MenuPlanetsGUI>(true);
	}

	static MenuOptionsSectionsGUI Sections(GameObject ui) => ui.GetComponentInChildren<MenuOptionsSectionsGUI>(true);
	static string Label(Component parent, string path) => parent.transform.Find(path).GetComponent<UILabel>().text;
	static bool Shown(Object o) => (o as GameObject ?? ((Component)o).gameObject).activeInHierarchy;
	static bool Tap(Object o) => UICamera.Tap(o as GameObject ?? ((Component)o).gameObject);

	/// <summary>Title and text of the open InfoGUI (null when closed).</summary>
	static (string, string)? Info(GameObject ui)
	{
		InfoGUI info = ui.GetComponentInChildren<InfoGUI>(true);
		return info.isShow ? (Label(info, "descrip_panel/titleLabel"), Label(info, "scroll_view_panel/descLabel")) : null;
	}

	static (string, string)? SmallInfo(GameObject ui)
	{
		SmallInfoGUI info = ui.GetComponentInChildren<SmallInfoGUI>(true);
		return info.isShow ? (Label(info, "descrip_panel/titleLabel"), Label(info, "descrip_panel/descLabel")) : null;
	}

	static void NoErrors() => Assert.DoesNotContain(EngineHost.Log, e => e.Type == LogType.Error || e.Type == LogType.Exception);

	[Fact]
	public void J16_PlanetsList_OpensAPlanetThatSpinsWithItsDescription_AndHighlightsItsOrbit()
	{
		GameObject ui = LearnScenes.Base();
		PlanetPrefabs();
		LearnScenes.SolarSystemPrefab();
		MenuPlanetsGUI gui = OpenPlanetsList(ui);

		Assert.Equal(LearnScenes.Planets, LearnScenes.Planets.Select(p => Label(gui, "PlanetsPanel/" + p + "Button/label")));
		Assert.Equal("PLANETS", gui.LabelTitleSection.text);
		Assert.True(Shown(gui.BarRa4) && !Shown(gui.BarRa2) && !Shown(gui.PlanetTitle));
		// Info in the list says what a planet is (InfoGUI.show asks the list state: no body to block).
		Assert.True(Tap(gui.infoBar4));
		Assert.Equal(("Planet", Language.Get("planetdef", "Definitions")), Info(ui));
		Assert.True(PlayerPrefs.HasKey("planet"));
		NoErrors();
		Assert.True(Tap(gui.BackBarButton));
		Assert.Null(Info(ui));

		// Mercury: the body with its name; the first visit explains the buttons before the bar shows.
		Assert.True(Tap(gui.MercuryButton));
		EngineHost.Frame();
		Transform planet = GameObject.Find("Mercury(Clone)").transform.Find("planet");
		Assert.False(Shown(gui.PlanetsPanel));
		Assert.Equal("MERCURY", gui.LabelPlanetTitle.text);
		Assert.Equal("Orbits", gui.labelInfoButtonsOrbits.text);
		Assert.True(Shown(gui.InfoPlanetsButtons) && !Shown(gui.BarRa2));
		Assert.True(Tap(gui.InfoPlanetsBackButton));
		Assert.True(!Shown(gui.InfoPlanetsButtons) && Shown(gui.BarRa2) && Shown(gui.PlanetTitle));
		// It spins about its own tilted axis, 0.002 rad a frame.
		Quaternion start = planet.localRotation;
		EngineHost.Frames(30);
		Assert.InRange(Quaternion.Angle(start, planet.localRotation), 3.3f, 3.6f);
		Assert.True((planet.up - SolarSystemData.GetCelestByID("mercury").OriginalRotation * Vector3.up).magnitude < 1e-3f);
		// Its info: name and description, remembered as read.
		Assert.True(Tap(gui.infoBar2));
		Assert.Equal(("Mercury", Language.Get("mercurydesc", "Planets_Menu")), Info(ui));
		Assert.True(PlayerPrefs.HasKey("mercury"));
		Assert.True(Tap(gui.BackBarButton));

		// Orbits: the solar system with Mercury's orbit and halo lit, no other.
		Assert.True(Tap(gui.orbitspBar2));
		EngineHost.Frame();
		Assert.Null(GameObject.Find("Mercury(Clone)"));
		Transform ss = GameObject.Find("/Systems/SolarSystem(Clone)").transform;
		SolarSystemController controller = ss.GetComponent<SolarSystemController>();
		Material Ring(string id) => ss.Find("Elipses/planetOrbitsMesh/orbit_ring_" + id).GetComponent<Renderer>().sharedMaterial;
		bool Halo(string id) => ((Behaviour)ss.Find(id + "Orbit").GetComponent("Halo")).enabled;
		Assert.Same(controller.selectedOrbitMat, Ring("mercury"));
		Assert.Same(controller.defaultOrbitMat, Ring("venus"));
		Assert.True(Halo("mercury") && !Halo("venus"));
		Assert.Equal("ORBITS", gui.LabelTitleSection.text);
		Assert.True(!Shown(gui.PlanetTitle) && !Shown(gui.BarRa2));

		// Back: the planet again, then the list.
		Assert.True(Tap(gui.BackBarButton));
		EngineHost.Frame();
		Assert.Null(GameObject.Find("/Systems/SolarSystem(Clone)"));
		Assert.NotNull(GameObject.Find("Mercury(Clone)"));
		Assert.True(Shown(gui.PlanetTitle) && Shown(gui.BarRa2));
		Assert.True(Tap(gui.BackBarButton));
		EngineHost.Frame();
		Assert.Null(GameObject.Find("Mercury(Clone)"));
		Assert.True(Shown(gui.PlanetsPanel) && Shown(gui.BarRa4));
		// Venus's orbits next light only Venus's.
		Assert.True(Tap(gui.VenusButton) && Tap(gui.orbitspBar2));
		ss = GameObject.Find("/Systems/SolarSystem(Clone)").transform;
		Assert.Same(controller.selectedOrbitMat, Ring("venus"));
		Assert.Same(controller.defaultOrbitMat, Ring("mercury"));
		Assert.True(Halo("venus") && !Halo("mercury"));
		NoErrors();
	}

	internal static MenuSatellitesGUI SatellitesScreen(GameObject ui)
	{
		(string button, string title)[] kinds = { ("NaturalSatellite", "NaturalSatellite"), ("ArtificialSatellite", "ArtificialSatellite"),
			("Comet", "Comet"), ("Asteroid", "Asteroid"), ("Meteroid", "Meteoroid") };
		MenuSatellitesGUI gui = LearnScenes.Screen<MenuSatellitesGUI>(ui, "MenusSatellites", kinds.SelectMany(k => new[] {
				LearnScenes.Button("SatellitesMenu/" + k.button + "Button"), LearnScenes.Button("SatellitesMenu/" + k.button + "Button/Title" + k.title),
				"SatellitesMenu/" + k.button + "Button/Title" + k.title + "/LabelTitle" + k.title + ":UILabel" })
			.Concat(new[] { LearnScenes.Button("BarMenu/BackBarButton"), LearnScenes.Button("BarMenu/TipBarButton") }).ToArray());
		foreach (var k in kinds)
			typeof(MenuSatellitesGUI).GetField(k.button + "Title").SetValue(gui,
				gui.transform.Find("SatellitesMenu/" + k.button + "Button/Title" + k.title).gameObject);
		return gui;
	}

	[Fact]
	public void J17_Satellites_FiveKindsOfSmallBodies_EachOpensItsInfo()
	{
		GameObject ui = LearnScenes.Base();
		MenuSatellitesGUI gui = SatellitesScreen(ui);
		MenuSatellitesActivity.instance.init();   // the main menu's satellites button

		Assert.True(Shown(gui.BackBarButton) && !Shown(gui.TipBarButton));
		var kinds = new[] {
			(gui.NaturalSatelliteButton, "TitleNaturalSatellite", "Natural satellites", "satnat", "naturalsatellite"),
			(gui.ArtificialSatelliteButton, "TitleArtificialSatellite", "Artificial satellites", "satart", "artificial"),
			(gui.CometButton, "TitleComet", "Comets", "comet", "comet"),
			(gui.AsteroidButton, "TitleAsteroid", "Asteroids", "asteroid", "asteroid"),
			(gui.MeteroidButton, "TitleMeteoroid", "Meteoroids", "meteoroid", "meteroid") };
		foreach (var (button, title, name, key, progress) in kinds)
		{
			Assert.Equal(name, Label(button.transform, title + "/Label" + title));
			Assert.True(Tap(button));
			Assert.Equal((name, Language.Get(key + "def", "Satellits")), SmallInfo(ui));
			Assert.True(PlayerPrefs.HasKey(progress));
			Assert.True(Tap(gui.BackBarButton));
			Assert.Null(SmallInfo(ui));
		}
		// The titles are buttons too.
		Assert.True(Tap(gui.CometTitle));
		Assert.Equal("Comets", SmallInfo(ui)?.Item1);
		NoErrors();
	}

	static readonly string[] places = { "Earth", "Universe", "MilkyWay", "SolarSystem" };

	/// <summary>The galactic map: a button per place with its title label, back, and the section title.</summary>
	internal static GalacticMapGUI GalacticMapScreen(GameObject ui) => LearnScenes.Screen<GalacticMapGUI>(ui, "GalacticMapPanel", places.SelectMany(p => new[] {
			LearnScenes.Button(p + "Button"), p + "Button/Title" + p + "/LabelTitle" + p + ":UILabel" })
		.Concat(new[] { LearnScenes.Button("BackButton"), "TitleSection:UILabel" }).ToArray());

	[Fact]
	public void J18_GalacticMap_FourPlacesEachWithItsDescription_BackToTheEarthMenu()
	{
		GameObject ui = LearnScenes.Base();
		GalacticMapGUI gui = GalacticMapScreen(ui);
		MenuOptionSectionsActivity.instance.InitMenu(MenuOptionSectionsActivity.TYPESECTION.EARTH_MENU);
		Assert.True(Tap(Sections(ui).GalacticMapOption));

		Assert.False(Shown(Sections(ui).MenuEarthOptions));
		Assert.Equal("GALACTIC MAP", gui.TitleSection.text);
		var map = new[] { (gui.EarthButton, "Earth", "earthmapdesc"), (gui.UniverseButton, "Universe", "universedesc"),
			(gui.MilkyWayButton, "Milky Way", "galaxydesc"), (gui.SolarSystemButton, "Solar System", "solarsystemdesc") };
		for (int i = 0; i < map.Length; i++)
		{
			var (button, name, desc) = map[i];
			Assert.Equal(name, Label(button.transform, "Title" + places[i] + "/LabelTitle" + places[i]));
			Assert.True(Tap(button));
			Assert.Equal((name, Language.Get(desc, "Earth_Menu")), Info(ui));
			Assert.True(Tap(gui.BackButton));
			Assert.Null(Info(ui));
		}
		// Back with no description open leaves for the Earth menu.
		Assert.True(Tap(gui.BackButton));
		Assert.True(!Shown(gui.EarthButton) && Shown(Sections(ui).MenuEarthOptions));
		NoErrors();
	}

	/// <summary>Records the image of what is dragged over a drop target (UICamera's generic event handler).</summary>
	class DragWatch : MonoBehaviour
	{
		public string sprite;
		void OnDragOver(GameObject dragged) { sprite = dragged.GetComponent<UISprite>().spriteName; }
	}

	/// <summary>
	/// The comparator panel: a drawer item per body (its key from its name), the two 300 x 300 surfaces at x = -256 and
	/// 256 with their drag kids (kid 1 the planet image, kid 2 the Sun's, both dragged as copies), the title and back.
	/// </summary>
	static PlanetsComparatorGUI ComparatorScreen(GameObject ui)
	{
		string[] items = LearnScenes.Planets.Select((p, i) => (i < 4 ? "InteriorPlanetsPanel/" : "OutsidePlanetsPanel/") + p).Append("Sun").ToArray();
		string[] kids = { "ItemLeftDragKid1", "ItemLeftDragKid2", "ItemRightDragKid1", "ItemRightDragKid2" };
		PlanetsComparatorGUI gui = LearnScenes.Screen<PlanetsComparatorGUI>(ui, "PlanetsComparatorPanel", items.SelectMany(i => new[] {
				i + "Item:SolarSystemDragDropItem,UIAnchor,UISprite,BoxCollider", i + "Item/labelTitle" + i.Substring(i.IndexOf('/') + 1) + ":UILabel" })
			.Concat(kids.Select(k => k + ":DragDropKidSurface,UIAnchor,UISprite,BoxCollider"))
			.Concat(new[] { "surfaceLeft:DragDropComparatorSurface,UIWidget,BoxCollider", "surfaceLeft/labelTitleSurfaceLeft:UILabel",
				"surfaceRigth:DragDropComparatorSurface,UIWidget,BoxCollider", "surfaceRigth/labelTitleSurfaceRigth:UILabel",
				LearnScenes.Button("BackButton"), "labeTitle:UILabel" }).ToArray());
		foreach (SolarSystemDragDropItem item in gui.GetComponentsInChildren<SolarSystemDragDropItem>(true))
			item.KeyDragItem = item.name.Replace("Item", "").ToLower();
		foreach (DragDropKidSurface kid in gui.GetComponentsInChildren<DragDropKidSurface>(true))
		{
			kid.cloneOnDrag = true;
			kid.GetComponent<UISprite>().spriteName = kid.name.EndsWith("2") ? "sol" : "";
		}
		DragDropComparatorSurface Surface(UIWidget w, GameObject kid1, GameObject kid2, float x)
		{
			DragDropComparatorSurface s = w.GetComponent<DragDropComparatorSurface>();
			s.NameSurface = w.name;
			s.DragDropKidItem1 = kid1.GetComponent<DragDropKidSurface>();
			s.DragDropKidItem2 = kid2.GetComponent<DragDropKidSurface>();
			w.width = w.height = 300;
			w.transform.localPosition = new Vector3(x, 0, 0);
			return s;
		}
		gui.DragDropLeftComparatorSurface = Surface(gui.surfaceLeft, gui.ItemLeftDragKid1, gui.ItemLeftDragKid2, -256);
		gui.DragDropRightComparatorSurface = Surface(gui.surfaceRigth, gui.ItemRightDragKid1, gui.ItemRightDragKid2, 256);

		GameObject plane = EngineHost.NewPrefab("planeComparator"), light = EngineHost.NewPrefab("ligthComparator");
		plane.AddComponent<MeshRenderer>();
		light.AddComponent<Light>();
		EngineHost.RegisterPrefab("Others/planeComparator", plane);
		EngineHost.RegisterPrefab("Others/ligthComparator", light);
		return gui;
	}

	[Fact]
	public void J19_Comparator_TwoBodiesShownAtTheirRadiusRatio_OneDraggedOffIsRemoved()
	{
		GameObject ui = LearnScenes.Base();
		PlanetPrefabs();
		PlanetsComparatorGUI gui = ComparatorScreen(ui);
		MenuPlanetsActivity.instance.PreloadObjects();
		EngineHost.Frames(30);
		Assert.True(Tap(Sections(ui).CompareOption));
		EngineHost.Frames(5);

		Assert.Equal("COMPARE", gui.labeTitle.text);
		Assert.Equal("Sun", Label(gui, "SunItem/labelTitleSun"));
		Assert.Equal("Neptune", Label(gui, "OutsidePlanetsPanel/NeptuneItem/labelTitleNeptune"));
		Assert.Equal(3, GameObject.Find("comparatorObject").transform.childCount);   // two stands and their light

		// The Earth on the left, the Sun on the right: the bigger at the surface's size, the other by the radius ratio.
		Assert.True(UICamera.Drag(gui.transform.Find("InteriorPlanetsPanel/EarthItem").gameObject, gui.surfaceLeft.gameObject));
		Assert.True(UICamera.Drag(gui.transform.Find("SunItem").gameObject, gui.surfaceRigth.gameObject));
		EngineHost.Frame();
		Transform earth = GameObject.Find("Earth_comp(Clone)").transform, sun = GameObject.Find("Sun(Clone)").transform;
		float size = 300 / 424f;
		Assert.Equal(size, sun.localScale.x, 4);
		Assert.Equal(size / 109.2f, earth.localScale.x, 5);
		Assert.True(earth.position.x < -1 && sun.position.x > 1);
		Assert.Equal("Earth", Label(gui.surfaceLeft, "labelTitleSurfaceLeft"));
		Assert.Equal("Sun", Label(gui.surfaceRigth, "labelTitleSurfaceRigth"));
		Assert.False(earth.Find("lights").gameObject.activeSelf || earth.Find("planet/misc").gameObject.activeSelf);

		// The Sun lifted off its surface shows the Sun's image; put back, it stays.
		DragWatch watch = new GameObject("watch").AddComponent<DragWatch>();
		UICamera.genericEventHandler = watch.gameObject;
		Assert.True(UICamera.Drag(gui.surfaceRigth.gameObject, gui.surfaceRigth.gameObject));
		Assert.Equal("sol", watch.sprite);
		EngineHost.Frame();
		Assert.True(sun.gameObject.activeInHierarchy);
		Assert.Equal("Sun", Label(gui.surfaceRigth, "labelTitleSurfaceRigth"));
		// The Earth lifted (its planet image) and dropped elsewhere goes, with its name; the Sun keeps its size.
		Assert.True(UICamera.Drag(gui.surfaceLeft.gameObject, gui.surfaceRigth.gameObject));
		Assert.Equal("earth", watch.sprite);
		EngineHost.Frame();
		Assert.Null(GameObject.Find("Earth_comp(Clone)"));
		Assert.Equal("", Label(gui.surfaceLeft, "labelTitleSurfaceLeft"));
		Assert.Equal(size, sun.localScale.x, 4);

		// Back: the comparator closes, frozen, and the planets section menu shows.
		Assert.True(Tap(gui.BackButton));
		EngineHost.Frame();
		Assert.Null(GameObject.Find("Sun(Clone)"));
		Assert.Null(GameObject.Find("comparatorObject"));
		Assert.True(Shown(Sections(ui).MenuPlanetsOptions));
		Assert.False(PlanetsComparatorActivity.instance.enabled);
		NoErrors();
	}

	/// <summary>A returning user (no first-visit panel) opens a planet in the list, then its orbit view (prefabs registered).</summary>
	static Transform OpenOrbits(GameObject ui, string planet)
	{
		SolarSystemPlayerPrefs.firstShowInfoPlanets = false;
		MenuPlanetsGUI gui = OpenPlanetsList(ui);
		Assert.True(Tap(gui.transform.Find("PlanetsPanel/" + planet + "Button")));
		Assert.True(Tap(Platform.AR() ? gui.orbitsBar1 : gui.orbitspBar2));
		return GameObject.Find("/Systems/SolarSystem(Clone)").transform;
	}

	[Fact]
	public void J20_PlanetVisor_DragTurnsTheBody_WheelZoomsWithinLimits_ReleaseTurnsItBack()
	{
		GameObject ui = LearnScenes.Base();
		PlanetPrefabs();
		Resources.Load<GameObject>("SolarSystem/Planets/Jupiter").GetComponent<CelestInteraction>().AllowResetRotation = true;
		SolarSystemPlayerPrefs.firstShowInfoPlanets = false;
		Assert.True(Tap(OpenPlanetsList(ui).JupiterButton));
		EngineHost.Frame();
		Transform planet = GameObject.Find("Jupiter(Clone)").transform.Find("planet");
		Camera cam = Main.MainCameraOrthographic;

		// Pressed on the body and dragged 40 px right: it turns 20 degrees about the screen's vertical.
		EngineHost.MousePosition = cam.WorldToScreenPoint(planet.position);
		EngineHost.MouseDown();
		EngineHost.Frame();
		Quaternion pressed = planet.rotation;
		EngineHost.MousePosition += new Vector3(40, 0, 0);
		EngineHost.Frame();
		Quaternion turn = planet.rotation * Quaternion.Inverse(pressed);
		Assert.InRange(Quaternion.Angle(pressed, planet.rotation), 19.9f, 20.1f);
		Assert.True((turn * Vector3.up - Vector3.up).magnitude < 1e-3f);
		// The wheel zooms out 3 at a time up to 15 and in down to 4.
		float[] sizes = new[] { -1f, -1f, -1f, 1f, 1f, 1f, 1f, 1f }.Select(s => { EngineHost.Scroll(s); EngineHost.Frame(); return cam.orthographicSize; }).ToArray();
		Assert.Equal(new[] { 11f, 14f, 15f, 12f, 9f, 6f, 4f, 4f }, sizes);
		// Released, it turns back to its own tilt.
		EngineHost.MouseUp();
		EngineHost.Frames(10);
		Assert.InRange(Quaternion.Angle(SolarSystemData.GetCelestByID("jupiter").OriginalRotation, planet.localRotation), 0f, 1f);
		NoErrors();
	}

	[Fact]
	public void J20_OrbitView_DragTurnsTheCameraRoundTheSun_WheelDolliesWithinLimits()
	{
		GameObject ui = LearnScenes.Base();
		PlanetPrefabs();
		LearnScenes.SolarSystemPrefab();
		Transform ss = OpenOrbits(ui, "Earth");
		EngineHost.Frame();
		Transform cam = ss.Find("SystemCamera"), sun = ss.Find("sun");
		Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);
		float Distance() => Vector3.Distance(cam.position, sun.position);
		Assert.InRange(Vector3.Angle(cam.forward, sun.position - cam.position), 0f, 0.1f);
		Vector3 from = cam.position - sun.position;
		float d0 = Distance();

		// Held 100 px right of the press for 30 frames: the camera goes on turning round the sun (2 degrees a frame
		// per screen width), at the same distance, still aimed at it.
		EngineHost.MousePosition = new Vector3(512, 384, 0);
		EngineHost.MouseDown();
		EngineHost.Frame();
		EngineHost.MousePosition = new Vector3(612, 384, 0);
		EngineHost.Frames(30);
		EngineHost.MouseUp();
		EngineHost.Frame();
		Assert.InRange(Vector3.Angle(Flat(from), Flat(cam.position - sun.position)), 31 * 200f / 1024 - 0.1f, 31 * 200f / 1024 + 0.1f);
		Assert.Equal(d0, Distance(), 2);
		Assert.InRange(Vector3.Angle(cam.forward, sun.position - cam.position), 0f, 0.1f);
		// The wheel dollies 500 units/s toward the sun and back, never to 15 or 300.
		for (int i = 0; i < 10; i++) { EngineHost.Scroll(1); EngineHost.Frame(); }
		Assert.InRange(Distance(), 15f, 15f + 500f / 30);
		for (int i = 0; i < 30; i++) { EngineHost.Scroll(-1); EngineHost.Frame(); }
		Assert.InRange(Distance(), 300f - 500f / 30, 300f);
		NoErrors();
	}

	[Fact]
	public void J20_RotateAndZoomInteraction_OnATablet_DragTurnsAboutY_PinchZoomsWithinLimits()
	{
		EngineHost.Platform = RuntimePlatform.Android;
		Camera cam = SceneKit.Make(null, "Camera:Camera").GetComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 8;
		cam.transform.position = new Vector3(0, 0, -27);
		GameObject body = SceneKit.Make(null, "Body:RotateCelestInteraction,ZoomInteraction");
		Transform planet = SceneKit.Make(body, "planet:SphereCollider").transform;
		planet.tag = "CelestBody";
		body.GetComponent<RotateCelestInteraction>().CameraInteraction = body.GetComponent<ZoomInteraction>().CameraInteraction = cam;
		EngineHost.Frame();

		// A finger dragged 20 px right turns the body about its own up by 0.05 rad a pixel.
		EngineHost.MousePosition = new Vector3(512, 384, 0);
		EngineHost.MouseDown();
		EngineHost.Frame();
		Quaternion pressed = planet.localRotation;
		EngineHost.MousePosition += new Vector3(20, 0, 0);
		EngineHost.Frame();
		Assert.InRange(Quaternion.Angle(pressed, planet.localRotation), Mathf.Rad2Deg - 0.1f, Mathf.Rad2Deg + 0.1f);
		Assert.True((planet.up - Vector3.up).magnitude < 1e-3f);
		EngineHost.MouseUp();
		EngineHost.Frame();
		// Two fingers spreading zoom in by 0.2 a frame down to 4, pinching zoom out up to 15.
		float Pinch(float spread, int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				EngineHost.SetTouches(EngineHost.MakeTouch(0, new Vector2(400, 384), TouchPhase.Moved, new Vector2(-spread, 0)),
					EngineHost.MakeTouch(1, new Vector2(624, 384), TouchPhase.Moved, new Vector2(spread, 0)));
				EngineHost.Frame();
			}
			return cam.orthographicSize;
		}
		Assert.Equal(7.8f, Pinch(10, 1), 3);
		Assert.Equal(4f, Pinch(10, 30), 3);
		Assert.Equal(15f, Pinch(-10, 80), 3);
		NoErrors();
	}

	[Fact]
	public void J21_OrbitView_PlanetsSpinAndGoRoundTheirOrbitsAtSpeedsFromTheData()
	{
		GameObject ui = LearnScenes.Base();
		PlanetPrefabs();
		LearnScenes.SolarSystemPrefab();
		Transform ss = OpenOrbits(ui, "Mars");   // the view's multiplier 5,000,000 is 19531 after >> 8
		// Orbit speed = spline length / (orbital days x 337) x 19531; spin = 360 / (rotation days x 14) x 19531 deg/s, at
		// most 800, Venus turning the other way.
		foreach (var (id, days) in new[] { ("mercury", 88), ("venus", 224), ("earth", 365), ("jupiter", 4331), ("neptune", 59800) })
		{
			OrbitMovement orbit = ss.Find(id + "Orbit").GetComponent<OrbitMovement>();
			Assert.Equal(orbit.m_spline.Spline.Length / (days * 337f) * 19531, orbit.orbitSpeed, 3);
			Assert.Equal(id == "venus" ? 800f : -800f, orbit.transform.Find(id).GetComponent<planetSystemMovements>().relRotSpeed);
		}

		// A year of the Earth takes 365 x 337 / 19531 s: it goes once round the sun and is back where it started.
		float year = 365 * 337f / 19531, dt = year / 189;
		Transform earthOrbit = ss.Find("earthOrbit"), earth = earthOrbit.Find("earth"), venus = ss.Find("venusOrbit/venus");
		EngineHost.Frame(dt);
		Assert.Equal(-800 * dt, Mathf.DeltaAngle(0, earth.localEulerAngles.y), 1);
		Assert.Equal(800 * dt, Mathf.DeltaAngle(0, venus.localEulerAngles.y), 1);
		Vector3 start = earthOrbit.position;
		float farthest = 0, nearSun = float.MaxValue, farSun = 0;
		for (int i = 0; i < 189; i++)
		{
			EngineHost.Frame(dt);
			farthest = Mathf.Max(farthest, Vector3.Distance(start, earthOrbit.position));
			nearSun = Mathf.Min(nearSun, earthOrbit.position.magnitude);
			farSun = Mathf.Max(farSun, earthOrbit.position.magnitude);
		}
		Assert.True(Vector3.Distance(start, earthOrbit.position) < 0.05f);
		Assert.True(farthest > 2 * 13 * 0.85f && nearSun > 13 * 0.85f && farSun < 13.01f);   // its orbit: radius 13
		NoErrors();
	}

	[Fact]
	public void J21_OrbitViewOnATablet_CometsComeAndGo_SkyFollowsTheDevice()
	{
		EngineHost.Platform = RuntimePlatform.Android;
		GameObject ui = LearnScenes.Base();
		PlanetPrefabs();
		GameObject prefab = LearnScenes.SolarSystemPrefab();
		CometController comets = SceneKit.Make(prefab, "Comets:CometController").GetComponent<CometController>();
		comets.cometss = new[] { "comet1", "comet2" }.Select(c => new CometController.comet { cometObject = SceneKit.Make(prefab, "Comets/" + c) }).ToArray();
		SceneKit.Make(prefab, "Stars:SolarSystemParallaxEmulator", "Nebula:ParallaxEffect");
		Transform ss = OpenOrbits(ui, "Saturn");
		Transform stars = ss.Find("Stars"), nebula = ss.Find("Nebula"), comet = ss.Find("Comets/comet1");

		// Each comet hides at once for 12 s, shows for 6 s, and so on.
		EngineHost.Acceleration = new Vector3(0.4f, -0.2f, 0.1f);
		Input.gyro.attitude = new Quaternion(0.1f, 0.2f, 0, 1);
		EngineHost.Frame();
		Assert.False(comet.gameObject.activeSelf);
		// The stars move by half the device's acceleration; the nebula by ten times its attitude's x and -y.
		Assert.True((stars.position - new Vector3(0.2f, -0.1f, 0.05f)).magnitude < 1e-4f);
		Assert.True((nebula.position - new Vector3(1, -2, 0)).magnitude < 1e-4f);
		EngineHost.RunFor(12.1f);
		Assert.True(comet.gameObject.activeSelf);
		EngineHost.RunFor(6);
		Assert.False(comet.gameObject.activeSelf);
		NoErrors();
	}
}
