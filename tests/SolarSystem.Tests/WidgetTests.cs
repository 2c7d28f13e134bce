using System.Collections.Generic;
using System.Linq;
using SolarSystem.Host;
using UnityEngine;

// J32 launcher variant views, J40 buttons, J41 Arabic wrapping, J42 TweenAnchor, J43 labels.
// (J44's menu templates have no subclass in src: they only compile.)
public class WidgetTests : AppTest
{
	/// <summary>What a button's target would run: it records the messages it gets (the launcher's controllers are not in src).</summary>
	public class Inbox : MonoBehaviour
	{
		public readonly List<string> got = new List<string>();
		void Got() => got.Add("Got");
		void GotValue(object v) => got.Add("GotValue " + v);
		void login() => got.Add("login");
		void demo() => got.Add("demo");
		void getCode() => got.Add("getCode");
		void checkInternetConnectivity() => got.Add("checkInternetConnectivity");
		void enterCode() => got.Add("enterCode");
		void buyCode() => got.Add("buyCode");
		void acceptCode() => got.Add("acceptCode");
	}

	/// <summary>Runs its action once, from its Update.</summary>
	public class Finger : MonoBehaviour
	{
		public System.Action act;
		void Update() { act?.Invoke(); act = null; }
	}

	static string Button(string path) => path + ":ButtonSendMessage,UISprite,BoxCollider";
	static string Text(Component c, string name) => Child(c, name).GetComponent<UILabel>().text;
	static Inbox NewInbox() => new GameObject("Inbox").AddComponent<Inbox>();

	/// <summary>Runs act during the next frame's Update, where NGUI delivers taps.</summary>
	static void InFrame(System.Action act)
	{
		new GameObject("Finger").AddComponent<Finger>().act = act;
		EngineHost.Frame();
	}

	/// <summary>The loading window the launcher controller hands to CommonData, hidden as the scene holds it.</summary>
	static LoadingWindowGUI LoadingWindow()
	{
		LoadingWindowGUI window = SceneKit.BuildScreen<LoadingWindowGUI>(null, "LoadingWindowGUI", "connectingLabel:UILabel", "Spinner:UISprite");
		window.hide();
		return window;
	}

	static bool Shown(LoadingWindowGUI w) => Child(w, "Spinner").activeSelf && Child(w, "connectingLabel").activeSelf;

	[Theory]
	[InlineData(CommonData.platform_Types.ANDROID, false, "store://android")]
	[InlineData(CommonData.platform_Types.ANDROID, true, "store://android-school")]
	[InlineData(CommonData.platform_Types.IOS, false, "store://ios")]
	[InlineData(CommonData.platform_Types.WINDOWS_STORE, false, "store://windows")]
	[InlineData(CommonData.platform_Types.STANDALONE, false, "https://apps.example/artist/store-publisher/id0000000000?l=es")]
	public void J32_update_prompt_opens_the_platform_store_quits_or_goes_on_to_the_loader_behind_the_loading_window(
		CommonData.platform_Types platform, bool school, string url)
	{
		EngineHost.RegisterScene(1, "Loader", () => SceneKit.Make(null, "LoaderScene"));
		CommonData data = SceneKit.Make(null, "CommonData:CommonData").GetComponent<CommonData>();
		(data.platform, data.IsSchoolVersion, data.CurrentVersion) = (platform, school, "2.4");
		(data.androidStore_URL, data.androidStoreSchool_URL, data.appStore_URL, data.windowsStore_URL) =
			("store://android", "store://android-school", "store://ios", "store://windows");
		LoadingWindowGUI loading = LoadingWindow();
		SceneKit.Make(null, "LightLauncher:LightLauncherGUIController");
		UpdateWindowGUI gui = LearnScenes.Screen<UpdateWindowGUI>(SceneKit.UiCamera(), "UpdateWindowGUI", Button("QuitButton"), Button("UpdateButton"), Button("JoinButton"),
			"QuitButton/quitLabel:UILabel", "UpdateButton/updateLabel:UILabel", "JoinButton/joinLabel:UILabel",
			"TitleLabel:UILabel", "SubTitleLabel:UILabel", "versionLabel:UILabel");
		SceneKit.Make(null, "LightUpdateWindowActivity:LightUpdateWindowActivity");
		EngineHost.Frame();

		Assert.Equal(("V 2.4", "Update", "A new version is available.", "Update", "Continue", ""),
			(gui.versionLabel.text, gui.TitleLabel.text, gui.SubTitleLabel.text, gui.updateLabel.text, gui.joinLabel.text, gui.quitLabel.text));
		// Optional update: Join drawn over the window, Quit pushed behind it.
		Assert.Equal((5, 6, -15, -15), (Child(gui, "JoinButton").GetComponent<UISprite>().depth, gui.joinLabel.depth,
			Child(gui, "QuitButton").GetComponent<UISprite>().depth, gui.quitLabel.depth));
		Assert.False(Shown(loading));

		Tap(Child(gui, "UpdateButton"));
		Assert.Equal(new[] { url }, EngineHost.OpenedURLs);
		Tap(Child(gui, "QuitButton"));
		Assert.True(EngineHost.QuitRequested);
		// Join loads the loader scene: tapped inside a frame as NGUI delivers taps, the load waits for the frame's end.
		(bool, string, bool, float) seen = default;
		InFrame(() =>
		{
			Tap(Child(gui, "JoinButton"));
			seen = (Shown(loading), loading.connectingLabel.text, Child(gui, "JoinButton").activeSelf, gui.GetComponent<UIPanel>().alpha);
		});
		Assert.Equal((true, "Connecting...", false, 0f), seen);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("LoaderScene"));
	}

	[Fact]
	public void J32_licence_window_and_launcher_panels_show_their_texts_send_to_the_target_given_and_no_key_is_made()
	{
		Language.SwitchLanguage(LanguageCode.ES);
		SceneKit.Make(null, "CommonData:CommonData");
		Inbox inbox = NewInbox();
		GameObject root = SceneKit.Make(null, "UI Root:UIRoot");

		KeyCodeWindowGUI key = LearnScenes.Screen<KeyCodeWindowGUI>(root, "KeyCodeWindowGUI", "titleGame:UILabel", "uitexture:UITexture",
			"languageLabel:UILabel", "keyCodeInput:UIInput", "keyCodeInput/Password:UILabel", "licenseTextDesc:UILabel,ArabianThingie",
			Button("EnterButton"), "EnterButton/enterButtonLabel:UILabel", Button("buttonContactUs"), "buttonContactUs/labelLink:UILabel",
			Button("PopUpSprite/PopUpButtonSprite"));
		LightLoadingScreenAppGUI loading = LearnScenes.Screen<LightLoadingScreenAppGUI>(root, "LightLoadingScreenAppGUI", "loading_text:UILabel");
		string[] mainPage = { "loginButton", "getCodeButton", "demoButton", "contactButton" };
		LauncherGUI launcher = LearnScenes.Screen<LauncherGUI>(root, "LauncherGUI", mainPage.SelectMany(b => new[] { "MainPanel/" + b + ":UIButton,ButtonSendMessage,BoxCollider", "MainPanel/" + b + "/Label:UILabel" })
			.Concat(new[] { "MainPanel/CodeInput:UIInput", "MainPanel/CodeInput/Label:UILabel", "MainPanel/wellcomeText:UILabel", "MainPanel/loginErrorText1:UILabel",
				"MainPanel/separatorLine:UISprite", "MainPanel/demoText:UILabel", "MainPanel/daysLeftText:UILabel", "MainPanel/webCodeContactText:UILabel",
				"MainPanel/webContactText:UILabel", "GeneralErrorPanel/generalPurposeText:UILabel", "GeneralErrorPanel/generalBtn:UIButton,ButtonSendMessage,BoxCollider",
				"GeneralErrorPanel/generalBtn/Label:UILabel", "PaimentPanel/startButton:UIButton,ButtonSendMessage", "PaimentPanel/givenCodeText:UILabel",
				"LoadingPanel/loadingText:UILabel" }).ToArray());
		EngineHost.Frame();

		// The licence-key window.
		key.show();
		Assert.Equal(("SOLAR SYSTEM", "Idioma", "Código de licencia", "Código de licencia", "Entrar", "Haz clic aquí"),
			(key.titleGame.text, key.languageLabel.text, key.keyCodeInput.value, Text(key, "Password"), key.enterButtonLabel.text, key.labelLink.text));
		Assert.Equal(Language.Get("keyCodePCMAC_description_txt", "Cloud"), key.licenseTextDesc.text);
		key.initButtons(inbox.gameObject, "enterCode", "buyCode", "acceptCode");
		key.keyCodeInput.value = "ABCD-1234";	// a code typed, then Enter
		foreach (string b in new[] { "EnterButton", "buttonContactUs", "PopUpButtonSprite" })
			Tap(Child(key, b));
		Assert.Equal(new[] { "enterCode", "buyCode", "acceptCode" }, inbox.got);
		// The licence service is not rebuilt: nothing makes or keeps a licence key.
		Assert.False(Launcher_PlayerPrefsManager.HasKeyCode() || Launcher_PlayerPrefsManager.HasKeyCodeHash());

		// The code/demo launcher panels.
		Assert.Equal(("Cargando el Sistema Solar...", "Empezar", "Conseguir un código", "Probar la demo", "Contacta con nosotros si necesitas ayuda.", "Introduce tu código", "¡Bienvenido!"),
			(launcher.loadingText.text, Text(launcher.loginButton, "Label"), Text(launcher.getCodeButton, "Label"), Text(launcher.demoButton, "Label"),
				Text(launcher.contactButton, "Label"), Text(launcher.CodeInput, "Label"), launcher.wellcomeText.text));
		inbox.got.Clear();
		launcher.setMyActivity(inbox.gameObject);
		launcher.setStaticBtnFunctions(inbox.gameObject, "demo", "login", "getCode");
		foreach (string b in mainPage)
			Tap(Child(launcher, b));
		Assert.Equal(new[] { "login", "getCode", "demo", "getCode" }, inbox.got);
		launcher.activeError601Panel();
		Assert.False(launcher.MainPanel.activeSelf);
		Assert.Equal(("Error 601: el código no es válido.", "Reintentar"), (launcher.generalPurposeText.text, Text(launcher.generalBtn, "Label")));
		Tap(launcher.generalBtn.gameObject);
		Assert.Equal("checkInternetConnectivity", inbox.got.Last());
		launcher.activeTrialExpirePanel();
		Assert.Equal("Volver", Text(launcher.generalBtn, "Label"));
		Tap(launcher.generalBtn.gameObject);
		Assert.True(launcher.MainPanel.activeSelf && !launcher.GeneralErrorPanel.activeSelf && !launcher.contactButton.gameObject.activeSelf);

		// The launcher's plain loading screen: hidden until shown, then with its text.
		Assert.False(loading.loading_text.gameObject.activeSelf);
		LightLoadingScreenAppGUI.instance.show();
		Assert.True(loading.loading_text.gameObject.activeSelf);
		Assert.Equal(("Cargando...", 1f), (loading.loading_text.text, loading.GetComponent<UIPanel>().alpha));
	}

	[Fact]
	public void J40_buttons_send_their_message_toggle_lock_activate_their_target_and_open_their_link()
	{
		LoadingWindowGUI window = LoadingWindow();
		GameObject buttons = SceneKit.Make(null, "Buttons");
		SceneKit.Make(buttons, Button("HideButton"), "ShowBar:BarButton,BoxCollider", "ShowBar/Icon:UISprite", "ShowBar/Background:UISprite",
			"ShowBar/Shadow:UISprite", "CloseButton:UIButtonActivate,BoxCollider", "Link:UILabel");
		GameObject G(string name) => Child(buttons.transform, name);
		G("HideButton").GetComponent<ButtonSendMessage>().Set(window.gameObject, "hide");
		BarButton show = G("ShowBar").GetComponent<BarButton>();
		(show.target, show.message, show.toggle) = (window.gameObject, "show", true);
		SceneKit.Wire(G("ShowBar"));
		G("Background").SetActive(false);
		G("Shadow").SetActive(false);
		UIButtonActivate close = G("CloseButton").GetComponent<UIButtonActivate>();
		(close.target, close.state) = (window.gameObject, false);
		G("Link").AddComponent<LinkURL>().URL = "https://example.org/solar";

		Tap(G("ShowBar"));
		Assert.True(Shown(window) && G("Background").activeSelf && G("Shadow").activeSelf);
		Tap(G("HideButton"));
		Assert.False(Shown(window));
		Tap(G("ShowBar"));
		Assert.True(Shown(window));
		Assert.False(G("Background").activeSelf || G("Shadow").activeSelf);
		window.hide();
		show.locked = true;
		Tap(G("ShowBar"));
		Assert.False(Shown(window) || G("Background").activeSelf);
		Assert.Equal((Color)new Color32(34, 6, 59, 255), G("Icon").GetComponent<UISprite>().color);
		show.locked = false;
		Assert.Equal(Color.white, G("Icon").GetComponent<UISprite>().color);

		Tap(G("CloseButton"));
		Assert.False(window.gameObject.activeSelf);
		Tap(G("Link"));
		Assert.Equal(new[] { "https://example.org/solar" }, EngineHost.OpenedURLs);
	}

	[Theory]
	[InlineData(true, "GotValue", "7", "", "GotValue 7")]
	[InlineData(true, "GotValue", null, "Sun", "GotValue Sun")]
	[InlineData(true, "Got", null, "", "Got")]
	[InlineData(false, "Got", null, "", null)]
	[InlineData(true, "", null, "", null)]
	public void ButtonSendMessage_sends_its_parameter_else_its_value_else_nothing_and_logs_a_missing_target_or_message(
		bool hasTarget, string message, string parameter, string value, string received)
	{
		Inbox inbox = NewInbox();
		ButtonSendMessage button = SceneKit.Make(null, Button("Button")).GetComponent<ButtonSendMessage>();
		button.Set(hasTarget ? inbox.gameObject : null, message, parameter);
		button.valueMessage = value;
		Tap(button.gameObject);
		Assert.Equal(received == null ? new string[0] : new[] { received }, inbox.got);
		Assert.Equal(received == null, EngineHost.Log.Any(e => e.Type == LogType.Error && e.Message.StartsWith("Button: Button")));
	}

	[Fact]
	public void J41_an_arabic_label_is_wrapped_to_its_width_in_display_order_and_right_aligned_once()
	{
		Language.SwitchLanguage(LanguageCode.AR);
		string text = Language.Get("update_subtitle_mandatory_txt", "Cloud");
		UILabel label = SceneKit.Make(null, "Subtitle:UILabel").GetComponent<UILabel>();
		(label.text, label.width, label.fontSize, label.alignment) = (text, 100, 16, NGUIText.Alignment.Left);
		label.gameObject.AddComponent<ArabianThingie>();
		Assert.Equal(text, label.text);
		EngineHost.Frame();

		// A span of round(100 * 2.3 / (16 / 1.333)) = 19 letters: the text is cut at spaces from its end,
		// and its display-order lines are stacked from the last, so the line read first is on top.
		string[] w = text.Split(' ');
		Assert.Equal("[b][/b]" + " " + w[2] + " " + w[3] + " " + w[4] + "\n" + w[0] + " " + w[1], label.text);
		Assert.Equal(NGUIText.Alignment.Right, label.alignment);
		string wrapped = label.text;
		label.gameObject.SetActive(false);
		label.gameObject.SetActive(true);
		EngineHost.Frame();
		Assert.Equal(wrapped, label.text);
	}

	[Fact]
	public void J42_tween_anchor_slides_a_widget_out_and_back_without_passing_its_ends()
	{
		UISprite widget = SceneKit.Make(null, "Drawer:UISprite").GetComponent<UISprite>();
		widget.rightAnchor.absolute = 50;
		TweenAnchor tween = widget.gameObject.AddComponent<TweenAnchor>();
		(tween.from, tween.to, tween.step, tween.inYAxis) = (0, 100, 32, false);
		int began = 0, ended = 0;
		tween.OnBeginTween = () => began++;
		tween.OnFinishTween = () => ended++;
		EngineHost.Frame(0.125f);
		Assert.Equal((0, 50, true), (widget.leftAnchor.absolute, widget.rightAnchor.absolute, tween.isOnFrom));

		// 32 units a second at 1/8 s a frame: 4 a frame, 25 frames each way (the last one snaps).
		List<int> Run(int frames) => Enumerable.Range(0, frames).Select(_ => { EngineHost.Frame(0.125f); return widget.leftAnchor.absolute; }).ToList();
		tween.Play();
		List<int> outward = Run(25);
		Assert.Equal((100, 150, true, 1, 1), (widget.leftAnchor.absolute, widget.rightAnchor.absolute, tween.isOnTo, began, ended));
		Assert.Equal(96, outward[23]);
		tween.PlayReverse();
		List<int> back = Run(25);
		Assert.Equal((0, 50, true, false, 2, 2), (widget.leftAnchor.absolute, widget.rightAnchor.absolute, tween.isOnFrom, tween.isOnTo, began, ended));
		Assert.True(back.Min() >= 0, "passed from: " + back.Min());
		Assert.Equal(4, back[23]);
	}

	/// <summary>A world camera (Camera.main, orthographic, 5 units half-height) and the UI camera where a UI unit is a screen pixel.</summary>
	static (Camera world, Camera ui) Cameras()
	{
		Camera world = SceneKit.Make(null, "WorldCamera:Camera").GetComponent<Camera>();
		(world.orthographic, world.tag) = (true, "MainCamera");
		return (world, LearnScenes.UiCamera().GetComponent<Camera>());
	}

	static void Near(float x, float y, Vector3 actual) => Assert.True(Mathf.Abs(actual.x - x) < 0.01f && Mathf.Abs(actual.y - y) < 0.01f, x + "," + y + " != " + actual);

	[Fact]
	public void J43_floating_labels_stand_in_their_column_and_point_at_their_object_as_it_moves()
	{
		(Camera world, _) = Cameras();
		GameObject moon = SceneKit.Make(null, "Moon");
		moon.transform.position = new Vector3(2, 1, 10);
		GameObject prefab = EngineHost.NewPrefab("FloatingLabel");
		prefab.AddComponent<UISprite>();
		prefab.AddComponent<FloatingLabel>();
		SceneKit.Make(prefab, "lineStartLeft:UISprite", "lineStartRight:UISprite", "lineEnd:UISprite", "textLabel:UILabel", "lineRenderer:LineRenderer");
		SceneKit.Wire(prefab);
		EngineHost.RegisterPrefab("FloatingLabel", prefab);

		LabelActivity labels = LabelActivity.getInstance();
		labels.init();
		labels.newLabel(LabelActivity.labelAligment.RIGHT, Color.white, Color.red, "Moon", moon, world);
		labels.newLabel(LabelActivity.labelAligment.RIGHT, Color.white, Color.red, "Moon again", moon, world);
		labels.newLabel(LabelActivity.labelAligment.LEFT, Color.white, Color.blue, "Moon left", moon, world);
		EngineHost.Frame();
		FloatingLabel[] shown = GameObject.Find("UI Root/Camera").GetComponentsInChildren<FloatingLabel>();
		// 1024x768 screen: columns 15% in from the sides, rows 20% apart from 20% below the top.
		Assert.Equal(new[] { ("[1]FloatingLabel_Moon", "Moon", new Vector3(359, 231, 1)), ("[2]FloatingLabel_Moon", "Moon again", new Vector3(359, 78, 1)),
			("[3]FloatingLabel_Moon", "Moon left", new Vector3(-359, 231, 1)) },
			shown.Select(f => (f.name, f.textLabel.text, f.transform.localPosition)));
		Assert.True(shown[0].lineStartLeft.activeSelf && !shown[0].lineStartRight.activeSelf && shown[2].lineStartRight.activeSelf);
		Assert.Equal((Color)Color.red, shown[0].GetComponent<UISprite>().color);
		Near(153.6f, 76.8f, shown[0].lineEnd.transform.position);
		moon.transform.position = new Vector3(-2, -1, 10);
		EngineHost.Frame();
		Near(-153.6f, -76.8f, shown[2].lineEnd.transform.position);

		labels.setActiveAll(false);
		Assert.DoesNotContain(shown, f => f.gameObject.activeSelf);
		labels.finish();
		EngineHost.Frame();
		Assert.Empty(GameObject.Find("UI Root/Camera").GetComponentsInChildren<FloatingLabel>(true));
	}

	[Fact]
	public void J43_selectable_label_follows_its_object_through_the_camera_stays_on_screen_and_sends_its_key_when_tapped()
	{
		(Camera world, Camera ui) = Cameras();
		Inbox inbox = NewInbox();
		Transform moon = SceneKit.Make(null, "Moon_pointer").transform;
		moon.position = new Vector3(2, 1, 10);
		SelectableLabelGUI label = SceneKit.BuildScreen<SelectableLabelGUI>(ui.gameObject, "MoonLabel", "lineSpriteHorizontal:UISprite",
			"lineSpriteDiagonal:UISprite", Button("boxSprite"), "label:UILabel", "pointTransform");
		label.buttonSendMessage = label.boxSprite.GetComponent<ButtonSendMessage>();
		label.InitializeSelectableLabels(world, moon, true, Vector3.zero, false, 0, 0, "Moon", inbox.gameObject, "Got");
		EngineHost.Frame();

		Assert.Equal(("GotSelectableLabel(Clone)", "Moon"), (label.name, label.label.text));
		// (2, 1) in a 10-unit-high view of 4:3 lands at (665.6, 460.8) on the 1024x768 screen.
		Near(153.6f, 76.8f, label.transform.position);
		Near(153.6f, 76.8f, label.pointTransform.position);
		Near(253.6f, 76.8f, label.boxSprite.transform.position);
		moon.position = new Vector3(6, -1, 10);
		EngineHost.Frames(2);
		Near(460.8f, -76.8f, label.transform.position);
		// The box would leave the screen: it is held 2 px past a box width from the right edge (the check
		// runs before the label moves, so a frame late).
		Near(414f, -76.8f, label.boxSprite.transform.position);

		Tap(label.boxSprite.gameObject);
		Assert.Equal(new[] { "Got" }, inbox.got);
	}
}
