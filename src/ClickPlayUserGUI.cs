/*
 * Controls the overlay of the ClickPlay AR view: camera and face capture icons, trash and info
 * buttons, a message box, three fading feedback banners and an embedded ARHelpGUI. Awake caches
 * every widget by child name and leaves the overlay hidden. Owners then wire the buttons through
 * the Set...Method calls, which send named messages to the owning Activity. ShowInterface and
 * ShowFeedback each first reset all their elements and then enable only the requested set, so
 * callers switch modes without clearing the old one.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Vuforia;

public class ClickPlayUserGUI : Gui {
	
	private const string languageSheetFeedback = "Feedback";
	public enum Interface {
		None = 0,
		Normal,
		UDTCamera,
		UDTNoCamera,

		MaxInterfaces
	};
	
	/// <summary>
	/// Set by SetFace: Bad greys out the camera button and Good restores it.
	/// </summary>
	public enum FaceStates {
		Bad = 0,
		Good
	}
	[HideInInspector]
	public FaceStates faceState;
	
	/// <summary>
	/// Selects which banner ShowFeedback shows; None hides them all.
	/// </summary>
	public enum Feedback {
		None = 0,
		Normal,
		UDT,
		Tilt,

		MaxFeedbacks
	};

	private GameObject cameraIcon;
	private GameObject faceIcon;
	[HideInInspector]
	public GameObject trashIcon;
	[HideInInspector]
	public GameObject backgroundBig;
	[HideInInspector]
	public GameObject messageBox;
	private UILabel messageBoxLabel;
	private TweenAlpha messageBoxTween;
	[HideInInspector]
	public GameObject feedbackTilt;
	[HideInInspector]
	public UILabel feedbackTiltLabel;
	private TweenAlpha feedbackTiltTween;
	[HideInInspector]
	public GameObject feedbackNormal;
	private UILabel feedbackNormalLeftLabel;
	private UILabel feedbackNormalRightLabel;
	private TweenAlpha feedbackNormalTween;
	[HideInInspector]
	public GameObject feedbackUDT;
	private UILabel feedbackUDTLeftLabel;
	private UILabel feedbackUDTRightLabel;
	private TweenAlpha feedbackUDTTween;

	[HideInInspector]
	public ARHelpGUI help;

	private GameObject infoUDTIcon;
	private GameObject infoNormalIcon;

	/// <summary>
	/// base.Awake must run first, because getChild searches the child list it builds; the panel is
	/// anchored to the NGUI root with zero offsets.
	/// </summary>
	protected override void Awake() {
		base.Awake();
		
		GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(this.gameObject), 0, 0, 0, 0);
		
		help 					= getChild("ARHelp").GetComponent<ARHelpGUI>();
		cameraIcon 				= getChild("CameraIcon");
		faceIcon				= getChild("Face");
		trashIcon				= getChild("TrashIcon");
		backgroundBig			= getChild("BackgroundBig");
		infoUDTIcon				= getChild("InfoUDTIcon");
		infoNormalIcon			= getChild("InfoNormalIcon");
		
		messageBox				= getChild("MessageBox");
		messageBoxLabel			= getComponentInChildren<UILabel>("MessageBoxLabel");
		messageBoxTween			= messageBox.GetComponent<TweenAlpha>();
		
		feedbackTilt			= getChild("FeedbackTilt");
		feedbackTiltLabel		= getComponentInChildren<UILabel>("FeedbackTiltLabel");
		feedbackTiltTween		= getComponentInChildren<TweenAlpha>("FeedbackTilt");
		
		feedbackNormal			= getChild("FeedbackNormal");
		feedbackNormalLeftLabel	= getComponentInChildren<UILabel>("FeedbackNormalLeftLabel");
		feedbackNormalRightLabel= getComponentInChildren<UILabel>("FeedbackNormalRightLabel");
		feedbackNormalTween		= getComponentInChildren<TweenAlpha>("FeedbackNormal");
		
		feedbackUDT				= getChild("FeedbackUDT");
		feedbackUDTLeftLabel	= getComponentInChildren<UILabel>("FeedbackUDTLeftLabel");
		feedbackUDTRightLabel	= getComponentInChildren<UILabel>("FeedbackUDTRightLabel");
		feedbackUDTTween		= getComponentInChildren<TweenAlpha>("FeedbackUDT");
		
		// Ends hidden, so the overlay stays invisible until show is called.
		hide();
	}
	
	/// <summary>
	/// base.show activates every child, so the trash icon, the normal banner and the help panel are
	/// switched back off afterwards.
	/// </summary>
	public override void show() {
		base.show();
		trashIcon.SetActive(false);
		feedbackNormal.SetActive(false);
		help.hide();
	}
	
	public override void refresh() {
		feedbackTiltLabel.text			= Language.Get("feedback_tilt", languageSheetFeedback).ToUpper();
		feedbackNormalLeftLabel.text	= Language.Get("feedback_normal_left", languageSheetFeedback).ToUpper();
		feedbackNormalRightLabel.text	= Language.Get("feedback_normal_right", languageSheetFeedback).ToUpper();
		feedbackUDTLeftLabel.text		= Language.Get("feedback_udt_left", languageSheetFeedback).ToUpper();
		feedbackUDTRightLabel.text		= Language.Get("feedback_udt_right", languageSheetFeedback).ToUpper();
	}
	
	/// <summary>
	/// Restarts the box fade from its first frame on each call, so repeated messages replay it;
	/// ForceFix runs before the new text is assigned.
	/// </summary>
	public void ShowBox(string message, bool b_delay = true) {
		messageBoxLabel.GetComponent<ArabianThingie>().ForceFix();
		messageBoxTween.ResetToBeginning();
		messageBoxTween.enabled  		= true;
		messageBoxLabel.text					= message;
	}
	
	/// <summary>
	/// The owner's GameObject receives func as a message when the camera icon is pressed.
	/// </summary>
	public void SetCameraButtonMethod(Activity owner, string func) {
		ButtonSendMessage buttonSendMessage = cameraIcon.GetComponent<ButtonSendMessage>();
		buttonSendMessage.target			= owner.gameObject;
		buttonSendMessage.message			= func;
	}
	
	public void SetTrashButtonMethod(Activity owner, string func) {
		ButtonSendMessage buttonSendMessage = trashIcon.GetComponent<ButtonSendMessage>();
		buttonSendMessage.target			= owner.gameObject;
		buttonSendMessage.message			= func;
	}
	
	public void SetInfoButtons(Activity owner, string infoCPMethod, string infoNormalMethod) {
		ButtonSendMessage buttonSendMessage = infoUDTIcon.GetComponent<ButtonSendMessage>();
		buttonSendMessage.target			= owner.gameObject;
		buttonSendMessage.message			= infoCPMethod;
		
		buttonSendMessage					= infoNormalIcon.GetComponent<ButtonSendMessage>();
		buttonSendMessage.target			= owner.gameObject;
		buttonSendMessage.message			= infoNormalMethod;
	}
	
	/// <summary>
	/// Acts only when ClickPlayActivity.instance.isUDT is true; otherwise faceState is left
	/// unchanged. Each call restarts the face scale tween and records switchTo in faceState.
	/// </summary>
	public void SetFace(FaceStates switchTo = FaceStates.Good, bool isTilted = false) {
		if (ClickPlayActivity.instance.isUDT) {
			
			TweenScale tweenScale			= faceIcon.GetComponent<TweenScale>();
			UISprite sprite					= faceIcon.GetComponent<UISprite>();
			tweenScale.enabled				= true;
			tweenScale.ResetToBeginning();
			faceState						= switchTo;
			
			switch(faceState) {
			case FaceStates.Bad:
				sprite.spriteName			= "bad_face";
				sprite.color				= new Color32(180, 13, 13, 255);
				
				// Bad turns off UIButtonColor and tints the icon grey (118,118,118); Good turns it
				// back on with a white tint.
				cameraIcon.GetComponent<UIButtonColor>().enabled 		= false;
				cameraIcon.GetComponent<UISprite>().color				= new Color32(118, 118, 118, 255);
				
				// When tilted, no UDT_1 message is shown, and the box fade is stopped and rewound
				// instead.
				if (!isTilted) {
				ShowBox(Language.Get("UDT_1", languageSheetFeedback).ToUpper(), true);
				}else{
					messageBoxTween.enabled  = false;
					messageBoxTween.ResetToBeginning();					
				}
				break;
			case FaceStates.Good:
				sprite.spriteName			= "good_face";
				sprite.color				= new Color32(206, 248, 28, 255);
				
				cameraIcon.GetComponent<UIButtonColor>().enabled 		= true;
				cameraIcon.GetComponent<UISprite>().color				= new Color32(255, 255, 255, 255);
				
				ShowBox(Language.Get("UDT_2", languageSheetFeedback).ToUpper(), true);
				break;
			}
		}
	}
	
	/// <summary>
	/// Runs only when started with StartCoroutine. It shows the normal banner with the desc_swap
	/// texts, replacing what refresh set, and completes after a 4-second wait; HideSidebarFeedback
	/// hides the banner.
	/// </summary>
	public IEnumerator ShowSidebarFeedback() {
		feedbackNormal.SetActive(true);
		feedbackNormalLeftLabel.text		= Language.Get("desc_swap_0", languageSheetFeedback).ToUpper();
		feedbackNormalRightLabel.text		= Language.Get("desc_swap_1", languageSheetFeedback).ToUpper();
		yield return new WaitForSeconds(4f);
	}
	public void HideSidebarFeedback() {
		feedbackNormal.SetActive(false);
	}
	
	public void ShowCaptureOptions() {
		cameraIcon.SetActive(true);
		faceIcon.SetActive(true);
	}
	
	/// <summary>
	/// Also stops and rewinds the message box fade, so ShowInterface clears any pending message
	/// whenever it switches.
	/// </summary>
	public void HideCaptureOptions() {
		cameraIcon.SetActive(false);
		faceIcon.SetActive(false);
		
		messageBoxTween.ResetToBeginning();
		messageBoxTween.enabled			= false;
	}
	
	/// <summary>
	/// Hides everything first, then enables by mode. Normal adds the background and the normal info
	/// icon. UDTCamera adds the background, the UDT info icon and the camera and face icons.
	/// UDTNoCamera shows the trash icon instead of the capture icons. None and MaxInterfaces leave
	/// everything hidden.
	/// </summary>
	public void ShowInterface(Interface which) {
		
		backgroundBig.SetActive(false);
		infoNormalIcon.SetActive(false);
		infoUDTIcon.SetActive(false);
		trashIcon.SetActive(false);
		HideCaptureOptions();
		
		switch(which) {
		case Interface.Normal:
			backgroundBig.SetActive(true);
			infoNormalIcon.SetActive(true);
			break;
		case Interface.UDTCamera:
			backgroundBig.SetActive(true);
			infoUDTIcon.SetActive(true);
			ShowCaptureOptions();
			break;

		case Interface.UDTNoCamera:
			backgroundBig.SetActive(true);
			infoUDTIcon.SetActive(true);
			trashIcon.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// Rewinds and enables all three banner tweens and hides all banners before showing the chosen
	/// one, so only that banner plays; None leaves them all hidden.
	/// </summary>
	public void ShowFeedback(Feedback which) {
		
		feedbackUDTTween.ResetToBeginning();
		feedbackUDTTween.enabled		= true;
		
		feedbackNormalTween.ResetToBeginning();
		feedbackNormalTween.enabled		= true;
		
		feedbackTiltTween.ResetToBeginning();
		feedbackTiltTween.enabled		= true;
		feedbackNormal.SetActive(false);
		feedbackUDT.SetActive(false);
		feedbackTilt.SetActive(false);
		switch(which){
			case Feedback.Normal:
				feedbackNormal.SetActive(true);
				feedbackNormalTween.PlayForward();
			break;
			case Feedback.UDT:
				feedbackUDT.SetActive(true);
				feedbackUDTTween.PlayForward();
			break;
			case Feedback.Tilt:
				feedbackTilt.SetActive(true);
				feedbackTiltTween.PlayForward();
			break;
			case Feedback.None:
			break;
		}
	}
	
	/// <summary>
	/// Forwards to the help panel's save button.
	/// </summary>
	public void BlockSaveImageButton(bool block){
		help.BlockSaveARCardButton(block);
	}
}
