using System.Collections.Generic;
using UnityEngine;

namespace SolarSystem.Host
{
	/// <summary>
	/// The three scenes the code loads, built with only the objects it looks up there: 0 the launcher,
	/// 1 the loader, "AppScene" the whole app.
	/// </summary>
	public static class AppScenes
	{
		/// <summary>The scenes by index and name; updateLauncher: scene 0 is the update-prompt launcher.</summary>
		public static void Register(bool updateLauncher = false)
		{
			EngineHost.RegisterScene(0, "Launcher", updateLauncher ? UpdateLauncher : Launcher);
			EngineHost.RegisterScene(1, "Loader", Loader);
			EngineHost.RegisterScene(2, "AppScene", App);
		}

		/// <summary>The loading panel first, so its Awake has set the instance when ConnectionLauncher's Awake shows it.</summary>
		public static void Launcher()
		{
			SceneKit.BuildScreen<LoadingScreenAppGUI>(SceneKit.UiCamera(), "LoadingScreenAppGUI:UIPanel");
			SceneKit.Make(null, "ConnectionLauncher:ConnectionLauncher");
		}

		/// <summary>
		/// The update-prompt launcher: the build's CommonData, the loading window (its children off, as the scene holds it)
		/// and its controller, the prompt, then LightUpdateWindowActivity, which shows the prompt and wires its buttons.
		/// </summary>
		public static void UpdateLauncher()
		{
			BuildSettings();
			GameObject ui = SceneKit.UiCamera();
			SceneKit.BuildScreen<LoadingWindowGUI>(ui, "LoadingWindowGUI", "connectingLabel:UILabel", "Spinner:UISprite").hide();
			SceneKit.Make(null, "LightLauncherGUIController:LightLauncherGUIController");
			SceneKit.BuildScreen<UpdateWindowGUI>(ui, "UpdateWindowGUI:UIPanel", "TitleLabel:UILabel", "SubTitleLabel:UILabel", "versionLabel:UILabel",
				SceneKit.Button("UpdateButton") + ",UISprite", "UpdateButton/updateLabel:UILabel", SceneKit.Button("JoinButton") + ",UISprite", "JoinButton/joinLabel:UILabel",
				SceneKit.Button("QuitButton") + ",UISprite", "QuitButton/quitLabel:UILabel");
			SceneKit.Make(null, "LightUpdateWindowActivity:LightUpdateWindowActivity");
		}

		public static void Loader()
		{
			BuildSettings();
			SceneKit.Make(null, "GAv3", "LoadMainScene:LoadMainScene");
		}

		/// <summary>CommonData, the settings of the build for the platform the host runs as, with its store addresses.</summary>
		static void BuildSettings()
		{
			GameObject go = SceneKit.Make(null, "CommonData");
			go.SetActive(false);
			CommonData data = go.AddComponent<CommonData>();
			data.availableLanguages = new[] { AppPlayerPrefs.Languages.ES, AppPlayerPrefs.Languages.EN, AppPlayerPrefs.Languages.AR };
			data.platform = Application.platform switch
			{
				RuntimePlatform.Android => CommonData.platform_Types.ANDROID,
				RuntimePlatform.IPhonePlayer => CommonData.platform_Types.IOS,
				_ => CommonData.platform_Types.STANDALONE,
			};
			(data.androidStore_URL, data.androidStoreSchool_URL) = ("https://play.example/store/apps/solarsystem", "https://play.example/store/apps/solarsystem-school");
			(data.appStore_URL, data.windowsStore_URL) = ("https://apps.example/app/solarsystem", "https://windows.example/store/apps/solarsystem");
			go.SetActive(true);
		}

		/// <summary>
		/// The app scene: the plain orthographic camera (/noARCamera, Camera.main), /Systems, and under "UI Root/Camera"
		/// every screen a section opens; the AR objects; the prefabs the sections load; then Main, which starts it all.
		/// </summary>
		public static void App()
		{
			Camera ortho = SceneKit.Make(null, "noARCamera:Camera").GetComponent<Camera>();
			(ortho.orthographic, ortho.tag) = (true, "MainCamera");
			SceneKit.Make(null, "Systems");
			GameObject ui = SceneKit.UiCamera();
			MainMenu(ui);
			Options(ui);
			Popup(ui);
			Sections(ui);
			ShellScreens.Build(ui);
			PlanetScreens.Build(ui);
			SunEarthMoonScreens.Build(ui);
			PracticeScreens.Build(ui);
			ExerciseScreens.Build(ui);
			ARScreens.Build(ui);
			SceneKit.Make(null, "Main:Main");
		}

		// Labels that ArabianThingie turns right to left are laid out left to right in the editor.
		static T LeftAligned<T>(T screen) where T : Component
		{
			foreach (ArabianThingie a in screen.GetComponentsInChildren<ArabianThingie>(true))
				a.GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
			return screen;
		}

		public static MainMenuSolarSystemGUI MainMenu(GameObject ui)
		{
			return LeftAligned(SceneKit.BuildScreen<MainMenuSolarSystemGUI>(ui, "MainMenuSolarSystem:UIPanel",
				SceneKit.Button("SunButton"), "SunTitle/LabelTitleStars:UILabel,ArabianThingie",
				SceneKit.Button("EarthButton"), "EarthTitle/LabelTitleEarth:UILabel,ArabianThingie",
				SceneKit.Button("MoonButton"), "MoonTitle/LabelTitleMoon:UILabel,ArabianThingie",
				SceneKit.Button("PlanetsButton"), "PlanetsTitle/LabelTitlePlanets:UILabel,ArabianThingie",
				SceneKit.Button("AchivementsButton"), "AchivementsTitle/LabelTitleAchivements:UILabel,ArabianThingie",
				SceneKit.Button("SatellitesButton"), "SatellitesTitle/LabelTitleSatellites:UILabel,ArabianThingie",
				SceneKit.Button("OptionsButton"), SceneKit.Button("ExitButton")));
		}

		public static SolarSystemOptionsGUI Options(GameObject ui)
		{
			const string lang = "descrip_panel/LanguageMenu/", sound = "descrip_panel/SoundMenu/";
			return SceneKit.BuildScreen<SolarSystemOptionsGUI>(ui, "SolarSystemOptionsGUI:UIPanel",
				SceneKit.Button("black_panel"), "descrip_panel:TweenScale,ButtonSendMessage,BoxCollider", lang + "LanguageLabel:UILabel",
				SceneKit.Button(lang + "SpanishButton"), lang + "SpanishButton/labelTitleSpanishButton:UILabel", lang + "SpanishButtonSelected:UISprite",
				SceneKit.Button(lang + "EnglishButton"), lang + "EnglishButton/labelTitleEnglishButton:UILabel", lang + "EnglishButtonSelected:UISprite",
				SceneKit.Button(lang + "ArabianButton"), lang + "ArabianButton/labelTitleArabianButton:UILabel", lang + "ArabianButtonSelected:UISprite",
				sound + "SoundLabel:UILabel", sound + "SoundOnButton:UISprite,ButtonSendMessage,BoxCollider", sound + "SoundOnButton/labelTitleSoundOnButton:UILabel",
				sound + "SoundOffButton:UISprite,ButtonSendMessage,BoxCollider", sound + "SoundOffButton/labelTitleSoundOffButton:UILabel",
				SceneKit.Button("descrip_panel/ButtonResetData"), "descrip_panel/ButtonResetData/LabelResetData:UILabel");
		}

		public static PopupGUI Popup(GameObject ui)
		{
			return LeftAligned(SceneKit.BuildScreen<PopupGUI>(ui, "PopupGUI:UIPanel",
				SceneKit.Button("BackgroundButton"), "TextLabel:UILabel,ArabianThingie",
				"OneButtonPopup:UIWidget", SceneKit.Button("OneButtonPopup/OkButton"), "OneButtonPopup/OkButton/OkButtonLabel:UILabel",
				"TwoButtonPopup:UIWidget", SceneKit.Button("TwoButtonPopup/YesButton"), "TwoButtonPopup/YesButton/YesButtonLabel:UILabel",
				SceneKit.Button("TwoButtonPopup/NoButton"), "TwoButtonPopup/NoButton/NoButtonLabel:UILabel"));
		}

		public static MenuOptionsSectionsGUI Sections(GameObject ui)
		{
			string[] options = {
				"MenuEarthOptions/EarthOption", "MenuEarthOptions/LayersOption", "MenuEarthOptions/DayNightOption", "MenuEarthOptions/SeasonsOption", "MenuEarthOptions/GalacticMapOption",
				"MenuMoonOptions/MoonOption", "MenuMoonOptions/PhasesOption", "MenuMoonOptions/TidesOption", "MenuMoonOptions/EclipsesOption",
				"MenuStarsOptions/SunOption", "MenuStarsOptions/OrbitsOption", "MenuPlanetsOptions/PlanetsOption", "MenuPlanetsOptions/CompareOption" };
			var specs = new List<string> { SceneKit.Button("BackButton") };
			foreach (string option in options)
			{
				specs.Add(SceneKit.Button(option));
				specs.Add(option + "/Label:UILabel");
			}
			return SceneKit.BuildScreen<MenuOptionsSectionsGUI>(ui, "MenuOptionsSectionsGUI:UIPanel", specs.ToArray());
		}
	}
}
