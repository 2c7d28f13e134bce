using System.Linq;
using UnityEngine;
using Vuforia;

namespace SolarSystem.Host
{
	/// <summary>
	/// The augmented-reality part of the app scene: the AR camera beside the plain one (both with their lights), the
	/// printed card marker2, the user-defined target builder under /UDT with its template target, and the marker-choice
	/// screen ClickPlayUserGUI. The camera sees only what VuforiaHost puts in view.
	/// </summary>
	public static class ARScreens
	{
		public static void Build(GameObject ui)
		{
			SceneKit.Make(GameObject.Find("/noARCamera"), "lights:Light");
			GameObject arCamera = SceneKit.Make(null, "ARCamera:Camera,Vuforia.QCARBehaviour");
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
			Transform gui = SceneKit.Screen<ClickPlayUserGUI>(ui, "ClickPlayUserGUI", new[] { "ARHelp:ARHelpGUI", "ARHelp/option0/saveCarButton:UISprite" }
				.Concat(labels.Select(l => "ARHelp/" + l + ":UILabel")).Concat(buttons.Select(b => SceneKit.Button("ARHelp/" + b)))
				.Concat(new[] { SceneKit.Button("CameraIcon") + ",UIButtonColor,UISprite", "Face:TweenScale,UISprite", SceneKit.Button("TrashIcon"), "BackgroundBig",
					SceneKit.Button("InfoUDTIcon"), SceneKit.Button("InfoNormalIcon"), "MessageBox:TweenAlpha", "MessageBox/MessageBoxLabel:UILabel,ArabianThingie",
					"FeedbackTilt:TweenAlpha", "FeedbackTilt/FeedbackTiltLabel:UILabel", "FeedbackNormal:TweenAlpha", "FeedbackNormal/FeedbackNormalLeftLabel:UILabel",
					"FeedbackNormal/FeedbackNormalRightLabel:UILabel", "FeedbackUDT:TweenAlpha", "FeedbackUDT/FeedbackUDTLeftLabel:UILabel",
					"FeedbackUDT/FeedbackUDTRightLabel:UILabel" }).ToArray())
				.transform;
			gui.Find("Face").GetComponent<UISprite>().spriteName = "bad_face";   // as the screen's art starts
			gui.Find("MessageBox").GetComponent<TweenAlpha>().from = 0;   // reset to its beginning, the message box is hidden
		}
	}
}
