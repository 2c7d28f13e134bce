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
				"UpdateButton" + Button + ",UISprite", "UpdateButton/updateLabel:UILabel", "JoinButton" + Button + ",UISprite", "JoinButton/joinLabel:UILabel",
				"QuitButton" + Button + ",UISprite", "QuitButton/quitLabel:UILabel");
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

		const string Button = ":ButtonSendMessage,BoxCollider";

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
				"SunButton" + Button, "SunTitle/LabelTitleStars:UILabel,ArabianThingie",
				"EarthButton" + Button, "EarthTitle/LabelTitleEarth:UILabel,ArabianThingie",
				"MoonButton" + Button, "MoonTitle/LabelTitleMoon:UILabel,ArabianThingie",
				"PlanetsButton" + Button, "PlanetsTitle/LabelTitlePlanets:UILabel,ArabianThingie",
				"AchivementsButton" + Button, "AchivementsTitle/LabelTitleAchivements:UILabel,ArabianThingie",
				"SatellitesButton" + Button, "SatellitesTitle/LabelTitleSatellites:UILabel,ArabianThingie",
				"OptionsButton" + Button, "ExitButton" + Button));
		}

		public static SolarSystemOptionsGUI Options(GameObject ui)
		{
			const string lang = "descrip_panel/LanguageMenu/", sound = "descrip_panel/SoundMenu/";
			return SceneKit.BuildScreen<SolarSystemOptionsGUI>(ui, "SolarSystemOptionsGUI:UIPanel",
				"black_panel" + Button, "descrip_panel:TweenScale,ButtonSendMessage,BoxCollider", lang + "LanguageLabel:UILabel",
				lang + "SpanishButton" + Button, lang + "SpanishButton/labelTitleSpanishButton:UILabel", lang + "SpanishButtonSelected:UISprite",
				lang + "EnglishButton" + Button, lang + "EnglishButton/labelTitleEnglishButton:UILabel", lang + "EnglishButtonSelected:UISprite",
				lang + "ArabianButton" + Button, lang + "ArabianButton/labelTitleArabianButton:UILabel", lang + "ArabianButtonSelected:UISprite",
				sound + "SoundLabel:UILabel", sound + "SoundOnButton:UISprite,ButtonSendMessage,BoxCollider", sound + "SoundOnButton/labelTitleSoundOnButton:UILabel",
				sound + "SoundOffButton:UISprite,ButtonSendMessage,BoxCollider", sound + "SoundOffButton/labelTitleSoundOffButton:UILabel",
				"descrip_panel/ButtonResetData" + Button, "descrip_panel/ButtonResetData/LabelResetData:UILabel");
		}

		public static PopupGUI Popup(GameObject ui)
		{
			return LeftAligned(SceneKit.BuildScreen<PopupGUI>(ui, "PopupGUI:UIPanel",
				"BackgroundButton" + Button, "TextLabel:UILabel,ArabianThingie",
				"OneButtonPopup:UIWidget", "OneButtonPopup/OkButton" + Button, "OneButtonPopup/OkButton/OkButtonLabel:UILabel",
				"TwoButtonPopup:UIWidget", "TwoButtonPopup/YesButton" + Button, "TwoButtonPopup/YesButton/YesButtonLabel:UILabel",
				"TwoButtonPopup/NoButton" + Button, "TwoButtonPopup/NoButton/NoButtonLabel:UILabel"));
		}

		public static MenuOptionsSectionsGUI Sections(GameObject ui)
		{
			string[] options = {
				"MenuEarthOptions/EarthOption", "MenuEarthOptions/LayersOption", "MenuEarthOptions/DayNightOption", "MenuEarthOptions/SeasonsOption", "MenuEarthOptions/GalacticMapOption",
				"MenuMoonOptions/MoonOption", "MenuMoonOptions/PhasesOption", "MenuMoonOptions/TidesOption", "MenuMoonOptions/EclipsesOption",
				"MenuStarsOptions/SunOption", "MenuStarsOptions/OrbitsOption", "MenuPlanetsOptions/PlanetsOption", "MenuPlanetsOptions/CompareOption" };
			var specs = new List<string> { "BackButton" + Button };
			foreach (string option in options)
			{
				specs.Add(option + Button);
				specs.Add(option + "/Label:UILabel");
			}
			return SceneKit.BuildScreen<MenuOptionsSectionsGUI>(ui, "MenuOptionsSectionsGUI:UIPanel", specs.ToArray());
		}
	}
}
