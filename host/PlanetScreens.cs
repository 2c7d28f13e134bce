using System.Linq;
using UnityEngine;

namespace SolarSystem.Host
{
	/// <summary>
	/// The planets part of the app scene: the planets list and visor (MenuPlanets), the satellites menu, the galactic
	/// map and the planets comparator under "UI Root/Camera", and the prefabs they load: the bodies and the solar system.
	/// </summary>
	public static class PlanetScreens
	{
		public static readonly string[] Planets = { "Mercury", "Venus", "Earth", "Mars", "Jupiter", "Saturn", "Uranus", "Neptune" };

		public static void Build(GameObject ui)
		{
			MenuPlanets(ui);
			PlanetPrefabs();
			SolarSystemPrefab();
			SatellitesScreen(ui);
			GalacticMapScreen(ui);
			ComparatorScreen(ui);
		}

		/// <summary>The planets list and visor, MenuPlanets (MenuPlanetsActivity finds it with the other shared screens).</summary>
		public static MenuPlanetsGUI MenuPlanets(GameObject ui)
		{
			string[] bars = { "BarRa1/orbitsBar1", "BarRa1/infoBar1", "BarRa1/tipBar1", "BarRa1/raBar1", "BarRa2/orbitspBar2", "BarRa2/infoBar2",
				"BarRa2/tipBar2", "BarRa3/infoBar3", "BarRa3/tipBar3", "BarRa3/raBar3", "BarRa4/infoBar4", "BackBarButton",
				"InfoPlanetsButtons/InfoPlanetsBackButton" };
			return SceneKit.Screen<MenuPlanetsGUI>(ui, "MenuPlanets", bars.Select(SceneKit.Button)
				.Concat(Planets.SelectMany(p => new[] { SceneKit.Button("PlanetsPanel/" + p + "Button"), "PlanetsPanel/" + p + "Button/label:UILabel" }))
				.Concat(new[] { "PlanetTitle/LabelPlanetTitle:UILabel", "TitleSection/LabelTitleSection:UILabel", "TitleSection/SpriteTitleSection:UISprite",
					"InfoPlanetsButtons/labelInfoButtonsOrbits:UILabel", "InfoPlanetsButtons/labelInfoButtonsInfo:UILabel",
					"InfoPlanetsButtons/labelInfoButtonsCuriosities:UILabel", "InfoPlanetsButtons/RA/labelInfoButtonsRA:UILabel",
					"InfoPlanetsButtons/InfoPlanetsBarAR1", "InfoPlanetsButtons/InfoPlanetsBarAR2" }).ToArray());
		}

		/// <summary>
		/// The bodies the learn menus load (each with "planet/misc"): Saturn and Uranus with their rings, the Earth with its
		/// day/night and own lights, the Sun with its surface.
		/// </summary>
		public static void PlanetPrefabs()
		{
			foreach (string name in new[] { "Earth_comp", "Earth_with_moon", "Jupiter", "Mars", "Mercury", "Moon", "Neptune", "Venus" })
				SceneKit.Body("SolarSystem/Planets/" + name, "planet/misc");
			SceneKit.Body("SolarSystem/Planets/Saturn", "planet/misc", "planet/ringSaturn");
			SceneKit.Body("SolarSystem/Planets/Uranus", "planet/misc", "planet/ringUranus");
			SceneKit.Body("SolarSystem/Planets/Earth", "planet/misc", "lights/dayNightLight:Light", "lights/ownerLight:Light");
			SceneKit.Body("SolarSystem/Planets/Sun", "planet/misc", "planet/surface:MeshRenderer");
		}

		/// <summary>
		/// Registers "SolarSystem/SolarSystem": SolarSystemController (orbit materials "orbit" and "selectedOrbit") and
		/// PichZoomInteraction (camera "SystemCamera" aimed at the sun) on the root; "sun" with a Halo and "Point light";
		/// "Directional light"; for each planet id a parent "&lt;id&gt;Orbit" with OrbitMovement along the closed spline
		/// "Splines/&lt;id&gt;" (four points on a circle of radius 5 + 4 i round the sun) and a Halo, off, and under it the
		/// planet "&lt;id&gt;" with planetSystemMovements; the rings "Elipses/planetOrbitsMesh/orbit_ring_&lt;id&gt;"; the
		/// backdrop nothing in the code looks up: two comets under "Comets" (CometController), the "Stars" moving with the
		/// device's tilt (SolarSystemParallaxEmulator) and the "Nebula" with its attitude (ParallaxEffect).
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
			SceneKit.Make(ss, "Comets:CometController").GetComponent<CometController>().cometss =
				new[] { "comet1", "comet2" }.Select(c => new CometController.comet { cometObject = SceneKit.Make(ss, "Comets/" + c) }).ToArray();
			SceneKit.Make(ss, "Stars:SolarSystemParallaxEmulator", "Nebula:ParallaxEffect");
			EngineHost.RegisterPrefab("SolarSystem/SolarSystem", ss);
			return ss;
		}

		public static MenuSatellitesGUI SatellitesScreen(GameObject ui)
		{
			(string button, string title)[] kinds = { ("NaturalSatellite", "NaturalSatellite"), ("ArtificialSatellite", "ArtificialSatellite"),
				("Comet", "Comet"), ("Asteroid", "Asteroid"), ("Meteroid", "Meteoroid") };
			MenuSatellitesGUI gui = SceneKit.Screen<MenuSatellitesGUI>(ui, "MenusSatellites", kinds.SelectMany(k => new[] {
					SceneKit.Button("SatellitesMenu/" + k.button + "Button"), SceneKit.Button("SatellitesMenu/" + k.button + "Button/Title" + k.title),
					"SatellitesMenu/" + k.button + "Button/Title" + k.title + "/LabelTitle" + k.title + ":UILabel" })
				.Concat(new[] { SceneKit.Button("BarMenu/BackBarButton"), SceneKit.Button("BarMenu/TipBarButton") }).ToArray());
			foreach (var k in kinds)
				typeof(MenuSatellitesGUI).GetField(k.button + "Title").SetValue(gui,
					gui.transform.Find("SatellitesMenu/" + k.button + "Button/Title" + k.title).gameObject);
			// MenuSatellitesGUI does not hide itself in Awake (the other screens do): the scene holds it hidden, as hide() leaves it.
			return SceneKit.Hidden(gui);
		}

		static readonly string[] places = { "Earth", "Universe", "MilkyWay", "SolarSystem" };

		/// <summary>The galactic map: a button per place with its title label, back, and the section title.</summary>
		public static GalacticMapGUI GalacticMapScreen(GameObject ui) => SceneKit.Screen<GalacticMapGUI>(ui, "GalacticMapPanel", places.SelectMany(p => new[] {
				SceneKit.Button(p + "Button"), p + "Button/Title" + p + "/LabelTitle" + p + ":UILabel" })
			.Concat(new[] { SceneKit.Button("BackButton"), "TitleSection:UILabel" }).ToArray());

		/// <summary>
		/// The comparator panel: a drawer item per body (its key from its name), the two 300 x 300 surfaces at x = -256 and
		/// 256 with their drag kids (kid 1 the planet image, kid 2 the Sun's, both dragged as copies), the title and back;
		/// the prefabs of the stands and their light.
		/// </summary>
		public static PlanetsComparatorGUI ComparatorScreen(GameObject ui)
		{
			string[] items = Planets.Select((p, i) => (i < 4 ? "InteriorPlanetsPanel/" : "OutsidePlanetsPanel/") + p).Append("Sun").ToArray();
			string[] kids = { "ItemLeftDragKid1", "ItemLeftDragKid2", "ItemRightDragKid1", "ItemRightDragKid2" };
			PlanetsComparatorGUI gui = SceneKit.Screen<PlanetsComparatorGUI>(ui, "PlanetsComparatorPanel", items.SelectMany(i => new[] {
					i + "Item:SolarSystemDragDropItem,UIAnchor,UISprite,BoxCollider", i + "Item/labelTitle" + i.Substring(i.IndexOf('/') + 1) + ":UILabel" })
				.Concat(kids.Select(k => k + ":DragDropKidSurface,UIAnchor,UISprite,BoxCollider"))
				.Concat(new[] { "surfaceLeft:DragDropComparatorSurface,UIWidget,BoxCollider", "surfaceLeft/labelTitleSurfaceLeft:UILabel",
					"surfaceRigth:DragDropComparatorSurface,UIWidget,BoxCollider", "surfaceRigth/labelTitleSurfaceRigth:UILabel",
					SceneKit.Button("BackButton"), "labeTitle:UILabel" }).ToArray());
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
	}
}
