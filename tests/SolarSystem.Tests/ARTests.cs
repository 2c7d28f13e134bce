using System.IO;
using System.Linq;
using SolarSystem.Host;
using UnityEngine;
using Vuforia;

// J29 to J31: augmented reality on a phone. The AR part of the app scene (the two cameras, the printed card marker2,
// the user-defined target builder, the marker-choice screen ClickPlayUserGUI and the popup) is built as the code finds
// it; the camera sees only what VuforiaHost puts in view.
public class ARTests : AppTest
{
	// ---- taps and what the user sees ----

	static GameObject Ui(string path) => GameObject.Find("/UI Root/Camera").transform.Find(path).gameObject;
	static GameObject CP(string name) => Child(Ui("ClickPlayUserGUI"), name);
	static bool Shown(GameObject go) => go.activeInHierarchy;
	static new void Tap(GameObject button) { AppTest.Tap(button); EngineHost.Frame(); }
	static bool Visible(GameObject content) => content.GetComponentsInChildren<Renderer>(true).All(r => r.enabled);
	static bool Hidden(GameObject content) => content.GetComponentsInChildren<Renderer>(true).All(r => !r.enabled);

	// ---- the AR part of the scene ----

	GameObject arCamera, plainCamera;

	/// <summary>A phone; the cameras (noARCamera as Main finds it), the markers, the target builder, the AR screens.</summary>
	GameObject Scene(GameObject ui = null)
	{
		EngineHost.Platform = RuntimePlatform.Android;
		Platform.detectPlatform();
		SceneKit.Make(null, "CommonData:CommonData");
		AppPlayerPrefs.checkFirstInit();
		if (ui == null)
		{
			Main.MainCameraOrthographic = SceneKit.Make(null, "noARCamera:Camera").GetComponent<Camera>();
			ui = SceneKit.UiCamera();
		}
		plainCamera = GameObject.Find("noARCamera");
		SceneKit.Make(plainCamera, "lights:Light");
		arCamera = SceneKit.Make(null, "ARCamera:Camera,Vuforia.QCARBehaviour");
		SceneKit.Make(arCamera, "lights:Light");
		SceneKit.Make(null, "TextureBufferCamera/TextureBufferMesh:MeshRenderer");
		SceneKit.Make(null, "marker2:Vuforia.ImageTargetBehaviour,MyTrackableEventHandler");
		// The target builder with its template target, and the manager that starts it (SceneViewManager, UDTAppManager).
		GameObject udt = SceneKit.Make(null, "UDT");
		udt.SetActive(false);
		MyUserDefinedTargetEventHandler builder = SceneKit.Make(udt, "UserDefinedTargetBuilder:Vuforia.UserDefinedTargetBuildingBehaviour,MyUserDefinedTargetEventHandler")
			.GetComponent<MyUserDefinedTargetEventHandler>();
		builder.imageTargetTemplate = SceneKit.Make(udt, "ImageTarget:Vuforia.ImageTargetBehaviour,MyTrackableEventHandler").GetComponent<ImageTargetBehaviour>();
		udt.AddComponent<SceneViewManager>().mAppManager = udt.AddComponent<UDTAppManager>();
		udt.SetActive(true);

		string[] labels = { "main/mainTitle", "main/mainSubtitle", "main/mainCardTitle", "main/mainCardSubtitle", "main/mainCPTitle", "main/mainCPSubtitle",
			"main/mainCardTip", "option0/option0Title", "option0/option0Subtitle", "option0/option0Text1", "option0/option0Text2", "option0/option0Text3",
			"option0/option0Button/option0ButtonLabel", "option0/saveCarButton/saveCarButtonLabel", "option0/enjoyExperienceOption0Label",
			"option1/option1Text1Title", "option1/option1Text1_1", "option1/option1Text1_2", "option1/option1Text1_3", "option1/option1Text2Title",
			"option1/option1Text2_1", "option1/option1Text2_2", "option1/option1Text2_3", "option1/option1Button/option1ButtonLabel",
			"option1/enjoyExperienceOption1Label" };
		string[] buttons = { "main/mainCardButton", "main/mainCPButton", "option0/option0Button", "option1/option1Button", "option0/saveCarButton" };
		LearnScenes.Screen<ClickPlayUserGUI>(ui, "ClickPlayUserGUI", new[] { "ARHelp:ARHelpGUI", "ARHelp/option0/saveCarButton:UISprite" }
			.Concat(labels.Select(l => "ARHelp/" + l + ":UILabel")).Concat(buttons.Select(b => LearnScenes.Button("ARHelp/" + b)))
			.Concat(new[] { LearnScenes.Button("CameraIcon") + ",UIButtonColor,UISprite", "Face:TweenScale,UISprite", LearnScenes.Button("TrashIcon"), "BackgroundBig",
				LearnScenes.Button("InfoUDTIcon"), LearnScenes.Button("InfoNormalIcon"), "MessageBox:TweenAlpha", "MessageBox/MessageBoxLabel:UILabel,ArabianThingie",
				"FeedbackTilt:TweenAlpha", "FeedbackTilt/FeedbackTiltLabel:UILabel", "FeedbackNormal:TweenAlpha", "FeedbackNormal/FeedbackNormalLeftLabel:UILabel",
				"FeedbackNormal/FeedbackNormalRightLabel:UILabel", "FeedbackUDT:TweenAlpha", "FeedbackUDT/FeedbackUDTLeftLabel:UILabel",
				"FeedbackUDT/FeedbackUDTRightLabel:UILabel" }).ToArray());
		CP("Face").GetComponent<UISprite>().spriteName = "bad_face";   // as the screen's art starts
		AppScenes.Popup(ui);
		return ui;
	}

	/// <summary>Main.Start's part: the AR wrapper starts (the plain camera, as AR is off at each start) and sound.</summary>
	static void StartAR()
	{
		SolarSystemAR.GetInstance().Init();
		SoundManagerActivity.instance.init();
		EngineHost.RunFor(0.5f);
	}

	bool Tracking => arCamera.activeInHierarchy && arCamera.GetComponent<QCARBehaviour>().enabled && CameraDevice.Instance.IsRunning;

	// ---- the jobs ----

	[Fact]
	public void J29_a_learn_menus_AR_button_puts_its_content_on_the_printed_card_and_leaving_returns_to_the_plain_camera()
	{
		GameObject ui = LearnScenes.Base();
		Scene(ui);
		LearnSunEarthMoonTests.SunScreen(ui);
		LearnScenes.Body("SolarSystem/Planets/Sun", "planet/surface:MeshRenderer");
		LearnScenes.SolarSystemPrefab();
		StartAR();
		Assert.True(plainCamera.activeSelf);
		Assert.False(arCamera.activeSelf);
		MenuOptionSectionsActivity.instance.InitMenu(MenuOptionSectionsActivity.TYPESECTION.STARS_MENU);
		EngineHost.Frame();
		Tap(Ui("MenuOptionsSectionsGUI/MenuStarsOptions/SunOption"));
		GameObject sun = GameObject.Find("Sun(Clone)");
		Assert.True(Shown(Ui("MenuSun/BarRa1/raBar1")));

		// The AR button: the AR camera, the sun on the card, and the choice of marker.
		Tap(Ui("MenuSun/BarRa1/raBar1"));
		EngineHost.RunFor(0.5f);
		Assert.False(plainCamera.activeSelf);
		Assert.True(Tracking);
		Assert.Equal("MainCamera", arCamera.tag);
		Assert.Equal(0.98f, arCamera.transform.Find("lights").GetComponent<Light>().intensity);
		Assert.True(Shown(Ui("MenuSun/BarRa3/raBar3")) && !Shown(Ui("MenuSun/BackBarButton")));
		Assert.Same(GameObject.Find("marker2").transform, sun.transform.parent);
		Assert.True(Hidden(sun));
		Assert.Equal(("AUGMENTED REALITY", "CARD", "Click and play"), (Text(CP("mainTitle")), Text(CP("mainCardTitle")), Text(CP("mainCPTitle"))));

		// The printed card: its tutorial the first time, then the hint to point at the card.
		Tap(CP("mainCardButton"));
		Assert.True(Shown(CP("option0")) && Shown(CP("saveCarButton")));
		Assert.Equal("CARD MODE", Text(CP("option0Title")));
		Tap(CP("option0Button"));
		Assert.False(Shown(CP("ARHelp")));
		Assert.True(Shown(CP("FeedbackNormal")) && Shown(CP("InfoNormalIcon")));
		Assert.Equal("POINT AT THE CARD", Text(CP("FeedbackNormalRightLabel")));

		// The card comes into view: the sun shows on it; it leaves: the sun hides and the hint is back.
		Assert.True(VuforiaHost.BringIntoView("marker2"));
		EngineHost.Frame();
		Assert.True(Visible(sun));
		Assert.False(Shown(CP("FeedbackNormal")) || Shown(CP("BackgroundBig")));
		VuforiaHost.TakeOutOfView("marker2");
		EngineHost.Frame();
		Assert.True(Hidden(sun));
		Assert.True(Shown(CP("FeedbackNormal")));

		// Leaving AR: the plain camera and a fresh sun of the menu's own, in its place, shown.
		Tap(Ui("MenuSun/BarRa3/raBar3"));
		EngineHost.RunFor(0.5f);
		Assert.True(plainCamera.activeSelf);
		Assert.False(arCamera.activeSelf);
		Assert.False(Shown(CP("ARHelp")) || Shown(CP("FeedbackNormal")) || Shown(CP("CameraIcon")));
		Assert.True(sun == null);
		GameObject sun2 = GameObject.Find("Sun(Clone)");
		Assert.Null(sun2.transform.parent);
		Assert.Equal(Vector3.zero, sun2.transform.position);
		Assert.True(Visible(sun2));
		Assert.True(Shown(Ui("MenuSun/BarRa1/raBar1")) && Shown(Ui("MenuSun/BackBarButton")));
	}

	/// <summary>What a learn menu hands to AR: a body with a surface (the menus' own path is J29's).</summary>
	static GameObject EnterAR()
	{
		GameObject content = SceneKit.Make(null, "Earth:SphereCollider", "Earth/surface:MeshRenderer").transform.parent.gameObject;
		SolarSystemAR.GetInstance().SetupAR(content, 0.6f, 0.2f, 1f, 1f);
		EngineHost.RunFor(0.5f);
		return content;
	}

	static readonly Vector3 Level = new Vector3(0, 0, -1), Upright = new Vector3(0, -1, 0);
	static string Face => CP("Face").GetComponent<UISprite>().spriteName;
	static string Message => Text(CP("MessageBoxLabel"));

	[Fact]
	public void J30_click_and_play_captures_a_target_from_a_good_level_frame_shows_the_content_on_it_and_deletes_it()
	{
		Scene();
		StartAR();
		GameObject content = EnterAR();
		Tap(CP("mainCPButton"));
		Assert.True(Shown(CP("option1")));
		Assert.Equal("Hold the device still.", Text(CP("option1Text1_2")));
		Tap(CP("option1Button"));
		Assert.True(Shown(CP("CameraIcon")) && Shown(CP("Face")) && Shown(CP("InfoUDTIcon")));

		// A poor frame: the bad face, and a capture is refused with the hint to find a surface.
		EngineHost.Acceleration = Level;
		VuforiaHost.FrameQuality = ImageTargetBuilder.FrameQuality.FRAME_QUALITY_LOW;
		EngineHost.Frames(2);
		Tap(CP("CameraIcon"));
		EngineHost.Frames(2);
		Assert.Equal(("bad_face", "POINT THE CAMERA AT A FLAT SURFACE WITH DETAIL"), (Face, Message));
		Assert.Null(GameObject.Find("marker1"));

		// A good frame, the device level: the good face and the hint to capture.
		VuforiaHost.FrameQuality = ImageTargetBuilder.FrameQuality.FRAME_QUALITY_HIGH;
		EngineHost.Frames(2);
		Assert.Equal(("good_face", "TAP THE BUTTON TO CAPTURE IT"), (Face, Message));

		// Tilted: its hint and the bad face; a capture is refused.
		EngineHost.Acceleration = Upright;
		EngineHost.Frames(2);
		Assert.True(Shown(CP("FeedbackTilt")));
		Assert.Equal(("bad_face", "HOLD THE DEVICE LEVEL"), (Face, Text(CP("FeedbackTiltLabel"))));
		Tap(CP("CameraIcon"));
		EngineHost.Frames(2);
		Assert.Null(GameObject.Find("marker1"));

		// Level again: the capture builds marker1 and the content waits on it until it is in view.
		EngineHost.Acceleration = Level;
		EngineHost.Frames(2);
		Assert.False(Shown(CP("FeedbackTilt")));
		Assert.Equal("good_face", Face);
		Tap(CP("CameraIcon"));
		EngineHost.Frames(2);
		GameObject marker1 = GameObject.Find("marker1");
		Assert.Same(marker1.transform, content.transform.parent);
		Assert.Equal(new Vector3(0, 0.2f, 0), content.transform.localPosition);
		Assert.True(Hidden(content));
		Assert.True(Shown(CP("FeedbackUDT")) && Shown(CP("TrashIcon")) && !Shown(CP("CameraIcon")));
		Assert.True(VuforiaHost.BringIntoView("marker1"));
		EngineHost.Frame();
		Assert.True(Visible(content));
		Assert.False(Shown(CP("FeedbackUDT")) || Shown(CP("TrashIcon")));

		// Out of view, the trash deletes the target; the content stays, hidden, and capture is offered again.
		VuforiaHost.TakeOutOfView("marker1");
		EngineHost.Frame();
		Tap(CP("TrashIcon"));
		EngineHost.Frames(2);
		Assert.True(marker1 == null);
		Assert.True(content != null && Hidden(content));
		Assert.Null(content.transform.parent);
		Assert.True(Shown(CP("CameraIcon")) && Shown(CP("Face")) && !Shown(CP("TrashIcon")));
	}

	[Fact]
	public void J31_save_card_writes_the_marker_sheet_of_the_language_and_hands_it_to_the_gallery()
	{
		Scene();
		AppPlayerPrefs.language = "ES";
		StartAR();
		EnterAR();
		Tap(CP("mainCardButton"));
		Assert.Equal("GUARDAR TARJETA", Text(CP("saveCarButtonLabel")));
		Tap(CP("saveCarButton"));
		EngineHost.Frames(3);

		string sheet = Path.Combine(Application.persistentDataPath, "marker_ES.jpg");
		Assert.True(File.Exists(sheet));
		Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(sheet).Take(2));
		Assert.Equal(File.ReadAllBytes(sheet), File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Gallery", "marker_ES.jpg")));
		Assert.Equal("La tarjeta se ha guardado en tu galería.", Text(Ui("PopupGUI/TextLabel")));
		Assert.False(CP("saveCarButton").GetComponent<BoxCollider>().enabled);
	}

	// AugmentedRealityActivity.finish once opened its base again instead of closing it, and left the camera tracking.
	[Fact]
	public void Finishing_the_AR_activity_stops_the_tracking()
	{
		Scene();
		StartAR();
		EnterAR();
		Assert.True(Tracking);
		Assert.True(AugmentedRealityActivity.instance.finish());
		Assert.Equal(Activity.State.CLOSED, AugmentedRealityActivity.instance.state);
		Assert.False(Tracking);
	}

	// On an iPhone whose camera was refused the AR button only says so; its button closes the popup.
	[Fact]
	public void The_AR_check_on_an_iPhone_with_the_camera_refused_shows_the_popup_and_stays_out_of_AR()
	{
		GameObject ui = LearnScenes.Base();
		Scene(ui);
		EngineHost.Platform = RuntimePlatform.IPhonePlayer;
		Platform.detectPlatform();
		LearnSunEarthMoonTests.SunScreen(ui);
		LearnScenes.Body("SolarSystem/Planets/Sun");
		LearnScenes.SolarSystemPrefab();
		StartAR();
		AppPlayerPrefs.iOSARPermision = (int)IOSCameraPermissionStatus.DENIED;
		MenuSunActivity.instance.init();
		EngineHost.Frame();
		Tap(Ui("MenuSun/BarRa1/raBar1"));
		EngineHost.Frames(2);
		Assert.Equal("Allow the camera in Settings to use augmented reality.", Text(Ui("PopupGUI/TextLabel")));
		Assert.True(plainCamera.activeSelf);
		Assert.Null(GameObject.Find("Sun(Clone)").transform.parent);
		Tap(Ui("PopupGUI/OneButtonPopup/OkButton"));
		Assert.Equal(0f, Ui("PopupGUI").GetComponent<UIPanel>().alpha);
	}
}
