/*
 * Tests the app's UI widgets through a host that steps frames, sets the platform and records
 * opened links, quit requests and log entries. Each test either starts the app and taps its
 * buttons by name, or builds a small object tree with SceneKit from "path:Components" specs. It
 * then checks label texts, widget depths, anchor offsets and the messages a recording target
 * receives. Inbox is that target, and Button, Text and NewInbox are shared shorthands for building
 * and reading widgets.
 */
using System.Collections.Generic;
using System.Linq;
using SolarSystem.Host;
using UnityEngine;

// Launcher variant views, buttons, Arabic wrapping, TweenAnchor, labels.
// (The menu templates have no subclass in src: they only compile.)
public class WidgetTests : AppTest
{
	/// <summary>What a button's target would run: it records the messages it gets (the launcher's controllers are not in src).</summary>
	public class Inbox : MonoBehaviour
	{
		/// <summary>
		/// Holds one entry per message received, in arrival order, so asserts can compare whole
		/// sequences; tests clear it between phases.
		/// </summary>
		public readonly List<string> got = new List<string>();
		/// <summary>
		/// These methods are private and nothing here calls them directly: buttons reach them by
		/// message name, so renaming one breaks the asserts that expect it.
		/// </summary>
		void Got() => got.Add("Got");
		/// <summary>
		/// Appends the value after a space, so a parameter of 7 is recorded as "GotValue 7".
		/// </summary>
		void GotValue(object v) => got.Add("GotValue " + v);
		void login() => got.Add("login");
		void demo() => got.Add("demo");
		void getCode() => got.Add("getCode");
		void checkInternetConnectivity() => got.Add("checkInternetConnectivity");
		void enterCode() => got.Add("enterCode");
		void buyCode() => got.Add("buyCode");
		void acceptCode() => got.Add("acceptCode");
	}

	/// <summary>
	/// For example, Button("EnterButton") gives
	/// "EnterButton:ButtonSendMessage,UISprite,BoxCollider": one object with those three
	/// components.
	/// </summary>
	static string Button(string path) => path + ":ButtonSendMessage,UISprite,BoxCollider";
	/// <summary>
	/// Reads the UILabel on the named child of c, such as a button's "Label".
	/// </summary>
	static string Text(Component c, string name) => Child(c, name).GetComponent<UILabel>().text;
	/// <summary>
	/// Builds a new object on each call, so every test's inbox starts with no messages.
	/// </summary>
	static Inbox NewInbox() => new GameObject("Inbox").AddComponent<Inbox>();

	[Theory]
	[InlineData(RuntimePlatform.Android, "https://play.example/store/apps/solarsystem", true)]
	[InlineData(RuntimePlatform.IPhonePlayer, "https://apps.example/app/solarsystem", true)]
	[InlineData(RuntimePlatform.WindowsPlayer, "https://apps.example/artist/store-publisher/id0000000000?l=es", false)]
	public void Update_prompt_opens_the_platform_store_and_quits_or_goes_on_through_the_loader_to_the_main_menu(RuntimePlatform platform, string url, bool join)
	{
		// The platform is set before the app starts so that the update prompt picks the store link
		// from it.
		EngineHost.Platform = platform;
		StartApp(updateLauncher: true);
		Assert.Equal(new[] { "Update", "A new version is available.", "V 1.0", "Update", "Continue" }, ShownTexts());
		// Optional update: Join drawn over the window, Quit pushed behind it.
		int Depth(string widget) => GameObject.Find(widget).GetComponent<UIWidget>().depth;
		// On an optional update, Join and its label sit above the window (depths 5 and 6) and Quit
		// and its label sit behind it (-15).
		Assert.Equal((5, 6, -15, -15), (Depth("JoinButton"), Depth("joinLabel"), Depth("QuitButton"), Depth("quitLabel")));
		Do("UpdateButton");
		// Exactly one link is opened, and it is the link for this row's platform.
		Assert.Equal(new[] { url }, EngineHost.OpenedURLs);
		// Only the WindowsPlayer row takes the Quit path; the Android and iPhone rows go on
		// through Join.
		if (!join)
		{
			Do("QuitButton");
			Assert.True(EngineHost.QuitRequested);
			return;
		}
		// Join shows the loading window in the frame it loads the loader scene, then the app starts.
		string connecting = null;
		// The label is read inside the same frame as the tap, because the check is that the
		// loading window shows in the frame the loader scene loads.
		EngineHost.RunInFrame(() => { Tap(GameObject.Find("JoinButton")); connecting = Text(GameObject.Find("connectingLabel")); });
		Assert.Equal("Connecting...", connecting);
		Assert.Equal(1, Application.loadedLevel);
		// Three seconds of frames give the loader time to reach the main menu.
		EngineHost.RunFor(3f);
		Assert.Contains("Space station", ShownTexts());
	}

	[Fact]
	public void Licence_window_and_launcher_panels_show_their_texts_and_send_to_the_target_given()
	{
		// Nothing in src opens them: their small screens on the launcher scene (its CommonData), then their calls.
		Language.SwitchLanguage(LanguageCode.ES);
		StartApp(updateLauncher: true);
		Inbox inbox = NewInbox();
		GameObject root = GameObject.Find("/UI Root/Camera");

		// Each spec names a child path under the new screen and its components; a path with "/"
		// nests under the earlier part.
		KeyCodeWindowGUI key = SceneKit.Screen<KeyCodeWindowGUI>(root, "KeyCodeWindowGUI", "titleGame:UILabel", "uitexture:UITexture",
			"languageLabel:UILabel", "keyCodeInput:UIInput", "keyCodeInput/Password:UILabel", "licenseTextDesc:UILabel,ArabianThingie",
			Button("EnterButton"), "EnterButton/enterButtonLabel:UILabel", Button("buttonContactUs"), "buttonContactUs/labelLink:UILabel",
			Button("PopUpSprite/PopUpButtonSprite"));
		LightLoadingScreenAppGUI loading = SceneKit.Screen<LightLoadingScreenAppGUI>(root, "LightLoadingScreenAppGUI", "loading_text:UILabel");
		string[] mainPage = { "loginButton", "getCodeButton", "demoButton", "contactButton" };
		// SelectMany gives two specs per main-page button, the button itself and its Label child,
		// so eight specs come before the panel's other widgets.
		LauncherGUI launcher = SceneKit.Screen<LauncherGUI>(root, "LauncherGUI", mainPage.SelectMany(b => new[] { "MainPanel/" + b + ":UIButton,ButtonSendMessage,BoxCollider", "MainPanel/" + b + "/Label:UILabel" })
			.Concat(new[] { "MainPanel/CodeInput:UIInput", "MainPanel/CodeInput/Label:UILabel", "MainPanel/wellcomeText:UILabel", "MainPanel/loginErrorText1:UILabel",
				"MainPanel/separatorLine:UISprite", "MainPanel/demoText:UILabel", "MainPanel/daysLeftText:UILabel", "MainPanel/webCodeContactText:UILabel",
				"MainPanel/webContactText:UILabel", "GeneralErrorPanel/generalPurposeText:UILabel", "GeneralErrorPanel/generalBtn:UIButton,ButtonSendMessage,BoxCollider",
				"GeneralErrorPanel/generalBtn/Label:UILabel", "PaimentPanel/startButton:UIButton,ButtonSendMessage", "PaimentPanel/givenCodeText:UILabel",
				"LoadingPanel/loadingText:UILabel" }).ToArray());
		// One frame is run before any of the screens is shown or read.
		EngineHost.Frame();

		// The licence-key window.
		key.show();
		// The input's value and its Password child both hold the same placeholder text until a
		// code is typed.
		Assert.Equal(("SOLAR SYSTEM", "Idioma", "Código de licencia", "Código de licencia", "Entrar", "Haz clic aquí"),
			(key.titleGame.text, key.languageLabel.text, key.keyCodeInput.value, Text(key, "Password"), key.enterButtonLabel.text, key.labelLink.text));
		Assert.Equal(Language.Get("keyCodePCMAC_description_txt", "Cloud"), key.licenseTextDesc.text);
		// The three names map in order to Enter, contact and the popup button, as the tap order in
		// the loop below shows.
		key.initButtons(inbox.gameObject, "enterCode", "buyCode", "acceptCode");
		key.keyCodeInput.value = "ABCD-1234";	// a code typed, then Enter
		foreach (string b in new[] { "EnterButton", "buttonContactUs", "PopUpButtonSprite" })
			Tap(Child(key, b));
		Assert.Equal(new[] { "enterCode", "buyCode", "acceptCode" }, inbox.got);

		// The code/demo launcher panels.
		Assert.Equal(("Cargando el Sistema Solar...", "Empezar", "Conseguir un código", "Probar la demo", "Contacta con nosotros si necesitas ayuda.", "Introduce tu código", "¡Bienvenido!"),
			(launcher.loadingText.text, Text(launcher.loginButton, "Label"), Text(launcher.getCodeButton, "Label"), Text(launcher.demoButton, "Label"),
				Text(launcher.contactButton, "Label"), Text(launcher.CodeInput, "Label"), launcher.wellcomeText.text));
		// The inbox is cleared so the next assert counts only the launcher's messages.
		inbox.got.Clear();
		launcher.setMyActivity(inbox.gameObject);
		launcher.setStaticBtnFunctions(inbox.gameObject, "demo", "login", "getCode");
		foreach (string b in mainPage)
			Tap(Child(launcher, b));
		// The taps go login, getCode, demo, contact, and they yield login, getCode, demo, getCode:
		// the contact button also sends getCode.
		Assert.Equal(new[] { "login", "getCode", "demo", "getCode" }, inbox.got);
		// Showing the error hides the main panel and puts the general panel's text and its Retry
		// button in its place.
		launcher.activeError601Panel();
		Assert.False(launcher.MainPanel.activeSelf);
		Assert.Equal(("Error 601: el código no es válido.", "Reintentar"), (launcher.generalPurposeText.text, Text(launcher.generalBtn, "Label")));
		Tap(launcher.generalBtn.gameObject);
		// Retry sends checkInternetConnectivity to the activity object given through
		// setMyActivity.
		Assert.Equal("checkInternetConnectivity", inbox.got.Last());
		// The trial-expiry panel reuses generalBtn and only relabels it.
		launcher.activeTrialExpirePanel();
		Assert.Equal("Volver", Text(launcher.generalBtn, "Label"));
		Tap(launcher.generalBtn.gameObject);
		// Going back brings the main panel back, closes the general panel and leaves the contact
		// button hidden.
		Assert.True(launcher.MainPanel.activeSelf && !launcher.GeneralErrorPanel.activeSelf && !launcher.contactButton.gameObject.activeSelf);

		// The launcher's plain loading screen: hidden until shown, then with its text.
		Assert.False(loading.loading_text.gameObject.activeSelf);
		// The screen is shown through its static instance, which is the same object as loading, as
		// the next assert confirms.
		LightLoadingScreenAppGUI.instance.show();
		Assert.True(loading.loading_text.gameObject.activeSelf);
		Assert.Equal(("Cargando...", 1f), (loading.loading_text.text, loading.GetComponent<UIPanel>().alpha));
	}

	// Nothing in the app's scenes holds a BarButton, a UIButtonActivate or a LinkURL: the smallest buttons.
	[Fact]
	public void Buttons_send_their_message_toggle_lock_activate_their_target_and_open_their_link()
	{
		Inbox inbox = NewInbox();
		GameObject buttons = SceneKit.Make(null, "Buttons");
		// ShowBar has an icon and two children that it toggles; CloseButton deactivates its
		// target; Link is a plain label that gets a LinkURL below.
		SceneKit.Make(buttons, "ShowBar:BarButton,BoxCollider", "ShowBar/Icon:UISprite", "ShowBar/Background", "ShowBar/Shadow",
			"CloseButton:UIButtonActivate,BoxCollider", "Link:UILabel");
		GameObject G(string name) => Child(buttons.transform, name);
		BarButton bar = G("ShowBar").GetComponent<BarButton>();
		(bar.target, bar.message, bar.toggle) = (inbox.gameObject, "Got", true);
		SceneKit.Wire(G("ShowBar"));
		// Both children start hidden, so the first tap must show them.
		G("Background").SetActive(false);
		G("Shadow").SetActive(false);
		UIButtonActivate close = G("CloseButton").GetComponent<UIButtonActivate>();
		(close.target, close.state) = (inbox.gameObject, false);
		G("Link").AddComponent<LinkURL>().URL = "https://example.org/solar";

		Tap(G("ShowBar"));
		Assert.True(G("Background").activeSelf && G("Shadow").activeSelf);
		Tap(G("ShowBar"));
		Assert.False(G("Background").activeSelf || G("Shadow").activeSelf);
		// Each unlocked tap sends the message exactly once.
		Assert.Equal(new[] { "Got", "Got" }, inbox.got);
		bar.locked = true;
		Tap(G("ShowBar"));
		// While locked, a tap neither sends a message nor toggles the children.
		Assert.False(inbox.got.Count > 2 || G("Background").activeSelf);
		// The icon takes a fixed tint while locked and goes back to white once unlocked.
		Assert.Equal((Color)new Color32(34, 6, 59, 255), G("Icon").GetComponent<UISprite>().color);
		bar.locked = false;
		Assert.Equal(Color.white, G("Icon").GetComponent<UISprite>().color);

		Tap(G("CloseButton"));
		// state is false, so the tap deactivates the target rather than activating it.
		Assert.False(inbox.gameObject.activeSelf);
		Tap(G("Link"));
		Assert.Equal(new[] { "https://example.org/solar" }, EngineHost.OpenedURLs);
	}

	/// <summary>
	/// Rows: a parameter wins over the value; a null parameter falls back to the value; no target,
	/// or an empty message, sends nothing and logs an error.
	/// </summary>
	[Theory]
	[InlineData(true, "GotValue", "7", "", "GotValue 7")]
	[InlineData(true, "GotValue", null, "Sun", "GotValue Sun")]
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
		// An error that names the button object ("Button") is logged exactly when nothing was
		// received.
		Assert.Equal(received == null, EngineHost.Log.Any(e => e.Type == LogType.Error && e.Message.StartsWith("Button: Button")));
	}

	[Fact]
	public void An_arabic_label_is_wrapped_to_its_width_in_display_order_and_right_aligned_once()
	{
		StartApp();
		// The taps go through options into the Arabic language and then open the exit popup.
		Do("OptionsButton", "ArabianButton", "black_panel", "ExitButton");
		UILabel label = GameObject.Find("PopupGUI/TextLabel").GetComponent<UILabel>();

		// The popup's text label (100 wide, font 16): a span of round(100 * 2.3 / (16 / 1.333)) = 19 letters. The text
		// is cut at a space from its end, and its display-order lines are stacked from the last, so the line read first
		// is on top; shown and fixed again at once, it is fixed once.
		string[] w = Language.Get("exit_message", "General").Split(' ');
		// The expected text is derived from the language entry, not written out: an empty bold
		// tag, every word but the first on the top line, and the first word alone below it.
		Assert.Equal("[b][/b] " + string.Join(" ", w.Skip(1)) + "\n" + w[0], label.text);
		Assert.Equal(NGUIText.Alignment.Right, label.alignment);
	}

	[Fact]
	public void Tween_anchor_slides_a_widget_out_and_back_on_either_axis_and_resets_keeping_its_size()
	{
		UISprite widget = SceneKit.Make(null, "Drawer:UISprite").GetComponent<UISprite>();
		// The left anchor stays at 0, so the widget is 50 wide, and every check that follows
		// expects that width to be kept.
		widget.rightAnchor.absolute = 50;
		TweenAnchor tween = widget.gameObject.AddComponent<TweenAnchor>();
		(tween.from, tween.to, tween.step, tween.inYAxis) = (0, 100, 32, false);
		int began = 0, ended = 0;
		tween.OnBeginTween = () => began++;
		tween.OnFinishTween = () => ended++;
		// One frame before play settles it at from: left 0, right 50.
		EngineHost.Frame(0.125f);
		Assert.Equal((0, 50, true), (widget.leftAnchor.absolute, widget.rightAnchor.absolute, tween.isOnFrom));

		// 32 units a second at 1/8 s a frame: 4 a frame, 25 frames each way (the last one snaps).
		List<int> Run(int frames) => Enumerable.Range(0, frames).Select(_ => { EngineHost.Frame(0.125f); return widget.leftAnchor.absolute; }).ToList();
		tween.Play();
		List<int> outward = Run(25);
		// Each of OnBeginTween and OnFinishTween ran exactly once on the way out.
		Assert.Equal((100, 150, true, 1, 1), (widget.leftAnchor.absolute, widget.rightAnchor.absolute, tween.isOnTo, began, ended));
		// After 24 frames the left anchor is at 4 * 24 = 96; the 25th frame snaps it to 100.
		Assert.Equal(96, outward[23]);
		tween.PlayReverse();
		List<int> back = Run(25);
		Assert.Equal((0, 50, true, false, 2, 2), (widget.leftAnchor.absolute, widget.rightAnchor.absolute, tween.isOnFrom, tween.isOnTo, began, ended));
		// On the way back the left anchor never goes below from.
		Assert.True(back.Min() >= 0, "passed from: " + back.Min());
		// Mirrored on the way back: after 24 frames it is at 100 - 96 = 4.
		Assert.Equal(4, back[23]);
		// A reset on the way puts it back at from, its width kept.
		tween.Play();
		Run(5);
		tween.resetToStart();
		Assert.Equal((0, 50), (widget.leftAnchor.absolute, widget.rightAnchor.absolute));

		// Up the y axis: a 60-high bar travelling 150, 5 a frame.
		UISprite bar = SceneKit.Make(null, "Bar:UISprite").GetComponent<UISprite>();
		// The bottom anchor stays at 0 and the top is 60, so the bar is 60 high.
		bar.topAnchor.absolute = 60;
		TweenAnchor up = bar.gameObject.AddComponent<TweenAnchor>();
		(up.from, up.to, up.step) = (0, 150, 40);
		EngineHost.Frame(0.125f);
		up.Play();
		// At 40 a second and 1/8 s a frame, it moves 5 a frame, so 150 takes 30 frames.
		EngineHost.Frames(30, 0.125f);
		Assert.Equal((150, 210, true), (bar.bottomAnchor.absolute, bar.topAnchor.absolute, up.isOnTo));
		up.PlayReverse();
		EngineHost.Frames(2, 0.125f);
		// A reset after two frames of the reverse run also puts it back at from, keeping the 60
		// height.
		up.resetToStart();
		Assert.Equal((0, 60), (bar.bottomAnchor.absolute, bar.topAnchor.absolute));
		// At 100 frames a second its step is under 1 a frame: it still moves 1 a frame and arrives.
		up.Play();
		// At 0.01 s a frame the step is 0.4; moving 1 a frame, it needs 150 frames to cover 150.
		EngineHost.Frames(150, 0.01f);
		Assert.Equal((150, 210, true), (bar.bottomAnchor.absolute, bar.topAnchor.absolute, up.isOnTo));
	}

	/// <summary>
	/// Compares only x and y, each within 0.01; z is ignored.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) => Assert.True(Mathf.Abs(actual.x - expected.x) < 0.01f && Mathf.Abs(actual.y - expected.y) < 0.01f, expected + " != " + actual);

	// Earth > Layers: the layer labels (SelectableLabelGUI) point at their layers and tap; the floating labels
	// (LabelActivity, whose newLabel nothing in src calls) stand in their columns, point at their object and go with the screen.
	[Fact]
	public void Layer_labels_point_at_their_layer_and_tap_and_floating_labels_stand_in_their_columns_until_the_screen_closes()
	{
		StartApp();
		Do("EarthButton", "wait 0.5", "LayersOption", "InfoEarthButtonButton");
		Camera world = Main.MainCameraOrthographic, ui = GameObject.Find("/UI Root/Camera").GetComponent<Camera>();
		// Maps a world point to the screen through the world camera, then back into the UI
		// camera's space.
		Vector3 OnUi(Vector3 p) => ui.ScreenToWorldPoint(world.WorldToScreenPoint(p));
		SelectableLabelGUI mantle = GameObject.Find("mantleButtonMethodSelectableLabel(Clone)").GetComponent<SelectableLabelGUI>();
		Assert.Equal("Mantle", mantle.label.text);
		Near(OnUi(mantle.targetTransform.position), mantle.transform.position);
		Do("mantleButtonMethodSelectableLabel(Clone)/boxSprite");
		Assert.Contains(Language.Get("mantleDesc", "Earth_Menu"), ShownTexts());

		GameObject earth = GameObject.Find("Earth_interior(Clone)");
		LabelActivity labels = LabelActivity.getInstance();
		// init runs before any newLabel call.
		labels.init();
		labels.newLabel(LabelActivity.labelAligment.RIGHT, Color.white, Color.red, "Core", earth, world);
		labels.newLabel(LabelActivity.labelAligment.RIGHT, Color.white, Color.red, "Mantle", earth, world);
		labels.newLabel(LabelActivity.labelAligment.LEFT, Color.white, Color.blue, "Crust", earth, world);
		EngineHost.Frame();
		// The labels come back in creation order, and their names carry their index, [1] to [3].
		FloatingLabel[] shown = ui.GetComponentsInChildren<FloatingLabel>();
		// 1024x768 screen: columns 15% in from the sides, rows 20% apart from 20% below the top.
		Assert.Equal(new[] { ("[1]FloatingLabel_Earth_interior(Clone)", "Core", new Vector3(359, 231, 1)), ("[2]FloatingLabel_Earth_interior(Clone)", "Mantle", new Vector3(359, 78, 1)),
			("[3]FloatingLabel_Earth_interior(Clone)", "Crust", new Vector3(-359, 231, 1)) },
			shown.Select(f => (f.name, f.textLabel.text, f.transform.localPosition)));
		// A RIGHT label starts its line on its left side, and the LEFT label starts its line on
		// its right.
		Assert.True(shown[0].lineStartLeft.activeSelf && !shown[0].lineStartRight.activeSelf && shown[2].lineStartRight.activeSelf);
		Assert.Equal((Color)Color.red, shown[0].GetComponent<UISprite>().color);
		// The line's end sits at the Earth object's viewport position, carried into UI space.
		Near(ui.ViewportToWorldPoint(world.WorldToViewportPoint(earth.transform.position)), shown[2].lineEnd.transform.position);

		Do("back", "back");
		// Passing true also finds inactive objects, so the check shows the labels were removed and
		// not just hidden.
		Assert.Empty(ui.GetComponentsInChildren<FloatingLabel>(true));
		Assert.Null(GameObject.Find("mantleButtonMethodSelectableLabel(Clone)"));
	}
}
