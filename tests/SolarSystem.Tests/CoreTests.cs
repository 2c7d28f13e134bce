using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ArabicSupport;
using SolarSystem.Host;
using UnityEngine;

// Start and shell (J01 to J10) and preferences (J34): the host's own scenes, taps and the back key as a user
// gives them, and what then shows.
public class CoreTests : AppTest
{
	// ---- the app as the host runs it ----

	static void StartApp()
	{
		AppScenes.Register();
		EngineHost.LoadScene(0);
		EngineHost.RunFor(3f);
	}

	// A next start: the prefs saved as quitting saves them, everything else fresh.
	static void Restart()
	{
		string folder = EngineHost.DataFolder;
		PlayerPrefs.Save();
		TestKit.Reset();
		EngineHost.DataFolder = folder;
	}

	static void Tap(string button)
	{
		Assert.True(UICamera.Tap(Program.Button(button)), "no button " + button);
		EngineHost.Frames(3);
	}

	static void Back()
	{
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frames(3);
	}

	static string[] Shown() => Object.FindObjectsOfType<UILabel>().Where(l => l.isVisible && l.text != "").Select(l => l.text).ToArray();

	static string Label(string name) => GameObject.Find(name).GetComponent<UILabel>().text;

	static string[] MenuTitles() => new[] { "LabelTitleStars", "LabelTitleEarth", "LabelTitleMoon", "LabelTitlePlanets", "LabelTitleAchivements", "LabelTitleSatellites" }
		.Select(n => GameObject.Find(n)).Where(g => g != null).Select(g => g.GetComponent<UILabel>()).Where(l => l.isVisible).Select(l => l.text).ToArray();

	static readonly string[] EnglishTitles = { "Stars", "Earth", "Moon", "Planets", "Space station", "Celestial bodies" };

	// ---- screens the shell opens, as small as their code lets them be ----

	// BuildScreen, with a plain child for each inspector field of T that specs do not make (Wire adds its component).
	static T Screen<T>(GameObject ui, string name, params string[] specs) where T : Component
	{
		var all = specs.ToList();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
			if ((f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType)) && !specs.Any(s => s.Split(':')[0].Split('/').Contains(f.Name)))
				all.Add(f.Name);
		return SceneKit.BuildScreen<T>(ui, name + (name.Contains(':') ? ",UIPanel" : ":UIPanel"), all.ToArray());
	}

	// What the Earth section's preload and its screen look up; the season system waits inactive as in the scene.
	static void EarthScreens()
	{
		GameObject ui = SceneKit.UiCamera();
		Screen<LoadingScreenGUI>(ui, "LoadingScreenGUI");
		LearnScenes.Info(ui);
		LearnScenes.SmallInfo(ui);
		Screen<MenuEarthGUI>(ui, "MenuEarth", "BackBarButton:ButtonSendMessage,BoxCollider,UISprite",
			"PanelEarthSeasons/visorEarthSeasons/hemisphereNorthlabel:UILabel", "PanelEarthSeasons/visorEarthSeasons/hemisphereSouthlabel:UILabel");
		GameObject season = SceneKit.Make(null, "Systems/ObjectSeasonSystem");
		season.SetActive(false);
		SceneKit.Make(season, "SeasonSystem:SeasonController");
		EngineHost.RegisterPrefab("SolarSystem/Planets/Earth", EngineHost.NewPrefab("Earth"));
		EngineHost.RegisterPrefab("SolarSystem/Planets/Earth_interior", EngineHost.NewPrefab("Earth_interior"));
	}

	class Receiver : MonoBehaviour
	{
		public readonly List<string> calls = new List<string>();
		void Ok() => calls.Add("Ok");
		void Yes() => calls.Add("Yes");
		void No() => calls.Add("No");
	}

	// ---- J01 start ----

	[Fact]
	public void J01_start_goes_from_the_launcher_through_the_loader_to_the_main_menu()
	{
		AppScenes.Register();
		EngineHost.LoadScene(0);
		EngineHost.Frame();
		Assert.Equal(1f, LoadingScreenAppGUI.instance.GetComponent<UIPanel>().alpha);
		Assert.Empty(MenuTitles());

		EngineHost.RunFor(3f);
		Assert.Equal(EnglishTitles, MenuTitles());
		Assert.True(GameObject.Find("CommonData") && GameObject.Find("GAv3"));
		Assert.Null(GameObject.Find("ConnectionLauncher"));
		Assert.Same(GameObject.Find("/noARCamera").GetComponent<Camera>(), Main.MainCameraOrthographic);
		Assert.Equal("Earth", SolarSystemData.GetCelestByID("earth").NameCelestBody);
		Assert.NotEmpty(ExerciseData.ListTestExercises);
		Assert.NotEmpty(ExerciseData.ListTrueFalseExercise);
		Assert.Equal((1, 1, "EN"), (PlayerPrefs.GetInt("firstInitBase"), PlayerPrefs.GetInt("firstSolarSystemInit"), PlayerPrefs.GetString("lang")));
		Assert.All(new Activity[] { SoundManagerActivity.instance, MainActivity.instance, DebugActivity.instance, MainMenuSolarSystemActivity.instance },
			a => Assert.Equal(Activity.State.OPENED, a.state));
		Assert.False(EngineHost.Log.Any(e => e.Type == LogType.Exception || e.Type == LogType.Error), string.Join("\n", EngineHost.Log));
	}

	// ---- J02 back key ----

	[Fact]
	public void J02_back_at_the_main_menu_asks_to_exit_no_closes_and_yes_quits()
	{
		StartApp();
		Back();
		Assert.Equal(new[] { "Do you want to exit the app?", "YES", "NO" }, Shown().Intersect(new[] { "Do you want to exit the app?", "YES", "NO", "ACCEPT" }));
		Tap("NoButton");
		Assert.DoesNotContain("Do you want to exit the app?", Shown());
		Assert.False(EngineHost.QuitRequested);

		Tap("ExitButton");
		Tap("YesButton");
		Assert.True(EngineHost.QuitRequested);
	}

	[Theory]
	[InlineData(RuntimePlatform.WindowsPlayer, true)]
	[InlineData(RuntimePlatform.Android, true)]
	[InlineData(RuntimePlatform.IPhonePlayer, false)]
	public void Exit_asks_to_leave_on_every_platform_but_the_iPhone(RuntimePlatform platform, bool asks)
	{
		EngineHost.Platform = platform;
		GameObject ui = SceneKit.UiCamera();
		AppScenes.MainMenu(ui);
		AppScenes.Options(ui);
		AppScenes.Popup(ui);
		MainMenuSolarSystemActivity.instance.init();
		Tap("ExitButton");
		Assert.Equal(asks, Shown().Contains("Do you want to exit the app?"));
	}

	// ---- J03 main menu ----

	[Fact]
	public void J03_main_menu_buttons_open_the_section_menus_closing_the_menu_but_not_the_overlays()
	{
		StartApp();
		EarthScreens();
		Tap("SunButton");
		Assert.Equal(new[] { "SUN", "ORBITS" }, Shown());
		Assert.Equal(Activity.State.CLOSED, MainMenuSolarSystemActivity.instance.state);
		Assert.Equal(Activity.State.OPENED, DebugActivity.instance.state);
		Tap("BackButton");
		Assert.Equal(EnglishTitles, MenuTitles());

		Tap("MoonButton");
		Assert.Equal(new[] { "MOON", "PHASES OF THE MOON", "TIDES", "ECLIPSES" }, Shown());
		Tap("BackButton");

		// Each from the main menu: the menu closes, the Debug overlay stays; back returns to the menu.
		void Shows(string back, params string[] seen)
		{
			Assert.Equal(seen, Shown());
			Assert.Equal((Activity.State.CLOSED, Activity.State.OPENED), (MainMenuSolarSystemActivity.instance.state, DebugActivity.instance.state));
			Tap(back);
			Assert.Equal(EnglishTitles, MenuTitles());
		}
		GameObject ui = SceneKit.UiCamera();
		LearnScenes.MenuPlanets(ui);
		LearnPlanetsTests.PlanetPrefabs();
		UICamera.Tap(Program.Button("PlanetsButton"));
		Assert.Equal(new[] { "Loading..." }, Shown());
		EngineHost.Frames(30);
		Assert.All(typeof(MenuPlanetsActivity).GetFields().Where(f => f.Name.Contains("Resource")), f => Assert.NotNull(f.GetValue(MenuPlanetsActivity.instance)));
		Shows("BackButton", "PLANETS", "COMPARE");

		ExerciseScene.BuildHub(ui);
		Tap("AchivementsButton");
		Shows("BackButton", "My room", "Exercises");
		LearnPlanetsTests.SatellitesScreen(ui);
		Tap("SatellitesButton");
		Shows("BackBarButton", "Natural satellites", "Artificial satellites", "Comets", "Asteroids", "Meteoroids");

		UICamera.Tap(Program.Button("EarthButton"));
		Assert.Equal(new[] { "Loading..." }, Shown());
		EngineHost.Frames(5);
		Assert.Equal(new[] { "EARTH", "LAYERS OF THE EARTH", "DAY AND NIGHT", "SEASONS", "GALACTIC MAP" }, Shown());
	}

	// ---- J04 options ----

	[Fact]
	public void J04_options_switch_language_and_sound_and_keep_them_for_the_next_start()
	{
		StartApp();
		Tap("OptionsButton");
		Assert.Equal(new[] { "LANGUAGE", "Español", "English", "Arabic", "SOUND", "RESET PROGRESS" }, Shown().Except(EnglishTitles));
		Tap("SpanishButton");
		Tap("SoundOffButton");
		Assert.True(GameObject.Find("SpanishButtonSelected") && !GameObject.Find("EnglishButtonSelected"));
		Tap("black_panel");
		Assert.Equal(new[] { "Estrellas", "Tierra", "Luna", "Planetas", "Estación espacial", "Cuerpos celestes" }, MenuTitles());
		Assert.DoesNotContain("SONIDO", Shown());
		Assert.Equal(0f, AudioListener.volume);

		Restart();
		StartApp();
		Assert.Equal("Estrellas", MenuTitles()[0]);
		Tap("OptionsButton");
		Assert.Empty(EngineHost.SoundsPlayed);
		Tap("ArabianButton");
		Tap("SoundOnButton");
		Tap("descrip_panel");
		Assert.Equal(ArabicFixer.Fix("النجوم"), MenuTitles()[0]);
		Tap("OptionsButton");
		Assert.EndsWith("change_menu", EngineHost.SoundsPlayed.Single());
		Tap("black_panel");

		Restart();
		StartApp();
		UILabel stars = GameObject.Find("LabelTitleStars").GetComponent<UILabel>();
		Assert.EndsWith(ArabicFixer.Fix("النجوم"), stars.text);
		Assert.Equal(NGUIText.Alignment.Right, stars.alignment);
	}

	// ---- J05 reset data ----

	[Fact]
	public void J05_reset_asks_first_no_keeps_the_data_yes_deletes_it_and_quits()
	{
		StartApp();
		Tap("OptionsButton");
		Tap("ButtonResetData");
		Assert.Contains("Do you want to delete all your progress?", Shown());
		Tap("NoButton");
		Assert.DoesNotContain("Do you want to delete all your progress?", Shown());
		Assert.Equal(1, PlayerPrefs.GetInt("firstInitBase"));

		Tap("ButtonResetData");
		Tap("YesButton");
		Assert.False(PlayerPrefs.HasKey("firstInitBase") || PlayerPrefs.HasKey("lang"));
		Assert.True(EngineHost.QuitRequested);
	}

	// ---- J06 section menus ----

	[Fact]
	public void J06_a_section_option_opens_its_screen_and_back_returns_to_the_section_then_the_main_menu()
	{
		StartApp();
		EarthScreens();
		LearnPlanetsTests.GalacticMapScreen(SceneKit.UiCamera());
		Tap("EarthButton");
		EngineHost.Frames(5);
		Tap("GalacticMapOption");
		Assert.Equal(Activity.State.OPENED, GalacticMapActivity.instance.state);
		Assert.Equal(Activity.State.CLOSED, MenuOptionSectionsActivity.instance.state);
		Assert.Contains("GALACTIC MAP", Shown());
		Assert.DoesNotContain("LAYERS OF THE EARTH", Shown());

		Back();
		Assert.Equal(Activity.State.CLOSED, GalacticMapActivity.instance.state);
		Assert.Contains("LAYERS OF THE EARTH", Shown());
		Back();
		Assert.Equal(EnglishTitles, MenuTitles());
	}

	// ---- J07 popups and toast ----

	[Fact]
	public void J07_popups_call_their_receivers_or_close_and_the_toast_fades_after_its_time()
	{
		GameObject ui = SceneKit.UiCamera();
		AppScenes.Popup(ui);
		Screen<PopupBlockGUI>(ui, "PopupBlockGUI", "TextLabel:UILabel", "Background:BoxCollider", "NoButtonPopup:UIWidget");
		ToastGUI toastGUI = Screen<ToastGUI>(ui, "ToastGUI:TweenAlpha");
		toastGUI.GetComponent<TweenAlpha>().enabled = false;
		toastGUI.GetComponent<UIPanel>().alpha = 0;
		Receiver r = SceneKit.Make(null, "Receiver").AddComponent<Receiver>();
		PopupActivity popup = PopupActivity.instance;

		popup.ShowPopupTwoButtons("Sure?", r.gameObject, "Yes", false, r.gameObject, "No");
		Assert.Equal(new[] { "Sure?", "YES", "NO" }, Shown());
		Tap("NoButton");
		Tap("YesButton");
		Assert.Equal(new[] { "No", "Yes" }, r.calls);
		popup.ShowPopupOneButton("Saved", r.gameObject, "Ok");
		Assert.Equal(new[] { "Saved", "ACCEPT" }, Shown());
		Tap("OkButton");
		Assert.Equal("Ok", r.calls.Last());
		Tap("BackgroundButton");
		Assert.Empty(Shown());
		popup.ShowPopupOneButton("Closes itself", null, null, true);
		Assert.False(UICamera.Tap(GameObject.Find("BackgroundButton")));
		Tap("OkButton");
		Assert.Empty(Shown());

		PopupBlockActivity.instance.ShowPopup("Wait");
		Assert.Equal(new[] { "Wait" }, Shown());
		Assert.False(UICamera.Tap(GameObject.Find("Background")));
		PopupBlockActivity.instance.ClosePopup();
		Assert.Empty(Shown());

		ToastActivity toast = ToastActivity.getInstance();
		toast.text = "Hello";
		toast.init();
		EngineHost.RunFor(0.5f);
		Assert.Equal(new[] { "Hello" }, Shown());
		EngineHost.Frames(100);
		Assert.Empty(Shown());
		Assert.Equal(Activity.State.CLOSED, toast.state);
	}

	// ---- J08 info and tips ----

	[Fact]
	public void J08_info_panels_show_title_and_text_and_tips_come_in_turn_saving_progress_every_tenth()
	{
		GameObject ui = SceneKit.UiCamera();
		InfoGUI info = LearnScenes.Info(ui);
		SmallInfoGUI small = LearnScenes.SmallInfo(ui);
		LearnScenes.AchievementPopup(ui);

		info.showDescription(true);
		info.setInfo("Sun", "Our star");
		EngineHost.Frames(2);
		Assert.Equal(new[] { "Sun", "Our star" }, Shown());
		info.hide();
		small.showDescription();
		small.setInfo("Tip", "Read me", false);
		Assert.Equal(new[] { "Tip", "Read me" }, Shown());
		Assert.Null(GameObject.Find("separator"));
		small.hide();

		TipsManager tips = TipsManager.GetInstance();
		tips.InitTipsSection(TipsManager.SectionTip.Sun_Section);
		Assert.Equal("suntip", tips.GetTitleTip());
		var read = Enumerable.Range(0, 9).Select(i => tips.GetTip()).ToList();
		Assert.Empty(Shown());
		read.Add(tips.GetTip());
		Assert.Equal(new[] { "You unlocked the pictures!" }, Shown());
		Assert.Equal("firstShow", PlayerPrefs.GetString("Pictures"));
		read.AddRange(Enumerable.Range(0, 12).Select(i => tips.GetTip()));
		var all = Enumerable.Range(1, 22).Select(i => Language.Get("suntip" + i, "Tips")).OrderBy(t => t);
		Assert.Equal(all, read.OrderBy(t => t));
		Assert.Equal(read[0], tips.GetTip());
		Assert.Equal(22, PlayerPrefs.GetInt("totalTips"));
	}

	// ---- J09 intro and help ----

	[Fact]
	public void J09_intro_fades_out_then_finishes_and_help_shows_the_app_name_until_its_button()
	{
		GameObject ui = SceneKit.UiCamera();
		IntroGUI intro = SceneKit.BuildScreen<IntroGUI>(ui, "IntroGUI:UIPanel,BoxCollider,TweenAlpha", "Logo:UISprite");
		TweenAlpha fade = intro.GetComponent<TweenAlpha>();
		(fade.from, fade.to, fade.duration, fade.enabled) = (1f, 0f, 1f, false);
		bool introDone = false;
		IntroActivity.instance.OnFinish = () => introDone = true;
		IntroActivity.instance.init();
		EngineHost.RunFor(1.5f);
		Assert.True(intro.GetComponent<BoxCollider>().enabled);
		Assert.InRange(intro.GetComponent<UIPanel>().alpha, 0.2f, 0.8f);
		EngineHost.RunFor(1f);
		Assert.True(introDone);
		Assert.Equal(Activity.State.CLOSED, IntroActivity.instance.state);
		Assert.False(intro.GetComponent<BoxCollider>().enabled);

		SceneKit.Make(null, "CommonData:CommonData").GetComponent<CommonData>().ApplicationName = "Solar System";
		Screen<HelpGUI>(ui, "HelpGUI", "Button:UIButtonMessage,BoxCollider", "Button/Button_label:UILabel");
		bool helpDone = false;
		HelpActivity help = HelpActivity.getInstance();
		help.setFunctionOnFinish(() => helpDone = true);
		help.init();
		Assert.Contains("Welcome to Solar System", Shown());
		Assert.Contains("START", Shown());
		Tap("Button");
		Assert.True(helpDone);
		Assert.Empty(Shown());
	}

	// ---- J10 debug ----

	[Fact]
	public void J10_debug_panel_lines_show_their_text_and_errors_go_to_the_log_files()
	{
		Main.IsDebugMode = true;
		StartApp();
		Debug.LogError("broken");
		Assert.StartsWith("[ LOG WELLELOR ] broken[ LOG trace ]", File.ReadAllText(Path.Combine(Application.dataPath, "logErrors.txt")));
		Assert.False(GameObject.Find("Background1"));
		DebugActivity.instance.Log1("fps 30");
		Assert.Equal("fps 30", Label("LabelDebug1"));
		Assert.True(GameObject.Find("Background1") && !GameObject.Find("Background0"));

		SceneKit.Make(null, "DebugApp:DebugApp");
		Debug.LogWarning("low memory");
		Debug.Log("plain");
		Assert.Equal(new[] { "[ LOG WELLELOR ] low memory" }, File.ReadAllLines(Path.Combine(Application.persistentDataPath, "logErrors.txt")));
	}

	// ---- J34 preferences ----

	[Fact]
	public void J34_first_run_defaults_stay_at_later_starts_and_the_language_setter_keeps_only_available_languages()
	{
		SceneKit.Make(null, "CommonData:CommonData").GetComponent<CommonData>().availableLanguages = new[] { AppPlayerPrefs.Languages.EN, AppPlayerPrefs.Languages.AR };
		AppPlayerPrefs.checkFirstInit();
		SolarSystemPlayerPrefs.checkFirstInit();
		Assert.True(AppPlayerPrefs.sound && AppPlayerPrefs.checkConnectionAR && SolarSystemPlayerPrefs.firstShowRobot && SolarSystemPlayerPrefs.firstShowInfoEarth);
		Assert.Equal(("EN", TextAlignment.Left, 1, 0f), (AppPlayerPrefs.language, AppPlayerPrefs.textAlignment, AppPlayerPrefs.background, SolarSystemPlayerPrefs.PercentQuiz));

		AppPlayerPrefs.sound = false;
		SolarSystemPlayerPrefs.PercentQuiz = 60;
		AppPlayerPrefs.iOSARPermision = 2;
		AppPlayerPrefs.checkFirstInit();
		SolarSystemPlayerPrefs.checkFirstInit();
		Assert.Equal((false, 60f, (int)IOSCameraPermissionStatus.NOT_ASKED), (AppPlayerPrefs.sound, SolarSystemPlayerPrefs.PercentQuiz, AppPlayerPrefs.iOSARPermision));

		AppPlayerPrefs.language = "AR";
		Assert.Equal(("AR", TextAlignment.Right, LanguageCode.AR), (AppPlayerPrefs.language, AppPlayerPrefs.textAlignment, Language.CurrentLanguage()));
		AppPlayerPrefs.language = "ES";
		Assert.Equal(LanguageCode.EN, Language.CurrentLanguage());

		Launcher_PlayerPrefsManager.SetMac("00:11");
		Launcher_PlayerPrefsManager.SaveDevice("00:11");
		Assert.True(Launcher_PlayerPrefsManager.IsSavedDevice());
		Launcher_PlayerPrefsManager.SetMac("00:12");
		Assert.False(Launcher_PlayerPrefsManager.IsSavedDevice());
		Assert.False(Launcher_PlayerPrefsManager.HasKeyCodeHash());
		Launcher_PlayerPrefsManager.SetKeyCodeHash("abc");
		Assert.True(Launcher_PlayerPrefsManager.HasKeyCodeHash());
		Launcher_PlayerPrefsManager.SetConfigCountExercises(7, (Launcher_PreloadAd.CampaignState)2);
		Assert.Equal((Launcher_PreloadAd.CampaignState)2, Launcher_PlayerPrefsManager.GetCampaignState(7));
		Assert.Equal((Launcher_PreloadAd.CampaignState)0, Launcher_PlayerPrefsManager.GetCampaignState(8));
	}

	// The launcher restores the language the app saved ("lang") once the app has run before ("firstInitBase").
	[Fact]
	public void A_later_start_restores_the_saved_language_at_the_launcher()
	{
		PlayerPrefs.SetInt("firstInitBase", 1);
		PlayerPrefs.SetString("lang", "ES");
		Restart();
		StartApp();
		Assert.Equal(LanguageCode.ES, Language.CurrentLanguage());
		Assert.Equal("Estrellas", MenuTitles()[0]);
	}
}
