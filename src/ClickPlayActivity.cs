/*
 * Drives the marker-choice screen and the capture of a user-defined target. Through the help panel
 * the user picks the normal marker (option 0) or a self-captured one (option 1), and
 * HideFeedbackAR then starts the tilt sensor and Vuforia scanning. While no marker is defined,
 * ManageCaptureOptions turns each frame-quality change and the tilt state into a face icon and the
 * _isLowQuality flag, which OnCapture checks before building a target. CheckARState runs on every
 * marker create, remove, found and lost event to pick the feedback and interface shown. init
 * subscribes these handlers and finish removes them, so the two must stay paired.
 */
using UnityEngine;
using Vuforia;



public class ClickPlayActivity : Activity 
{
	protected static Activity _instance;
	public ClickPlayUserGUI clickPlayUserGUI;
	public bool _isTrackingActive1;
	public bool _isTrackingActive2;

	private MyUserDefinedTargetEventHandler _eventHandler;

	/// <summary>
	/// True from a successful OnCapture until OnTrash. It switches CheckARState and the tilt and
	/// quality feedback between capturing and viewing.
	/// </summary>
	public bool isMarkerDefined;
	/// <summary>
	/// True after option 1, the self-captured marker, and false after option 0.
	/// </summary>
	public bool isUDT;

	public delegate void OnAROptionSelected(bool isUDT);
	/// <summary>
	/// Invoked with isUDT after either option is chosen. It is skipped when no listener is
	/// attached.
	/// </summary>
	public OnAROptionSelected OnARSelected;

	/// <summary>
	/// Starts true, so capture is refused until ManageCaptureOptions reports medium or high quality
	/// with the device level.
	/// </summary>
	bool _isLowQuality = true;
	/// <summary>
	/// The same component as _eventHandler, found by the same path. Marker create and remove events
	/// are subscribed through this reference.
	/// </summary>
	private MyUserDefinedTargetEventHandler markerCreator;

	public static ClickPlayActivity instance
	{
		get { return getInstanceFromParent("ClickPlayActivity", ref _instance) as ClickPlayActivity;}
	}


	void Awake()
	{
		GameObject udt = GameObject.Find("/UDT/UserDefinedTargetBuilder");
		if(udt != null)
		{
			_eventHandler = udt.GetComponent<MyUserDefinedTargetEventHandler>();
		}
		GameObject cpu = GameObject.Find("ClickPlayUserGUI");
		if( cpu != null)
		{
			clickPlayUserGUI = cpu.GetComponent<ClickPlayUserGUI>();
		}

		if(GameObject.Find("/UDT/UserDefinedTargetBuilder") != null)
		{
			markerCreator = GameObject.Find("/UDT/UserDefinedTargetBuilder").GetComponent<MyUserDefinedTargetEventHandler> ();
		}

		// The help panel is enabled only long enough for GetObjects to run, then hidden. The
		// button names given to configureButtons match methods in this class, such as
		// Option0_feedbackAR and SaveCardAR.
		clickPlayUserGUI.help.gameObject.SetActive (true);
		clickPlayUserGUI.help.GetObjects ();
		clickPlayUserGUI.help.gameObject.SetActive (false);
		clickPlayUserGUI.help.configureButtons (gameObject, "Option0_feedbackAR", "Option1_feedbackAR", "ToggleNoShow_feedbackAR",
			"BackFeedbackAR", "HideFeedbackAR", "SaveCardAR");	
		ActivityManager.getInstance().addActivityToExceptionList(this);


	}

	void Start()
	{
		// These buttons call back by method name, so OnCapture, OnTrash and the two Info methods
		// must keep their names.
		clickPlayUserGUI.SetCameraButtonMethod (this, "OnCapture");
		clickPlayUserGUI.SetTrashButtonMethod (this, "OnTrash");
		clickPlayUserGUI.SetInfoButtons (this, "InfoCPButtonMethod", "InfoNormalButtonMethod");
	}

	public override bool init (){
		if(!base.init())
		{
			return false;
		}

		clickPlayUserGUI.show ();

		// With AR on, the mode-choice help is shown and scanning waits for HideFeedbackAR. With AR
		// off, the capture options show and the tilt sensor and scanning start at once.
		if (AppPlayerPrefs.AR)
		{
			clickPlayUserGUI.help.show ();
			clickPlayUserGUI.HideCaptureOptions ();
		}
		else
		{
			clickPlayUserGUI.help.hide ();
			clickPlayUserGUI.ShowCaptureOptions ();
			AccelerometerActivity.instance.init ();
			StartScanning();
		}

		// CheckARState runs when marker1 is created or removed. SubscribeToMarker1 and
		// UnsubscribeFromMarker1 attach marker1's found and lost handlers only while marker1
		// exists.
		markerCreator.onCreateMarker1Trigger += new MyUserDefinedTargetEventHandler.OnCreateMarker1(CheckARState);
		markerCreator.onRemoveMarker1Trigger += new MyUserDefinedTargetEventHandler.OnRemoveMarker1(CheckARState);

		markerCreator.onCreateMarker1Trigger += new MyUserDefinedTargetEventHandler.OnCreateMarker1(SubscribeToMarker1);
		markerCreator.onRemoveMarker1Trigger += new MyUserDefinedTargetEventHandler.OnRemoveMarker1(UnsubscribeFromMarker1);

		//Accelerometer
		AccelerometerActivity.instance.OnTiltOn += new AccelerometerActivity.OnTilt (showTiltFeedback);
		AccelerometerActivity.instance.OnTiltOff += new AccelerometerActivity.OnUnTilt (hideTiltFeedback);

		// marker2 is the marker CheckARState uses in normal mode, and marker1 the user-defined
		// one. If marker1 is not found yet, SubscribeToMarker1 attaches its handlers when it is
		// created.
		GameObject marker2GO = GameObject.Find("marker2");
		if (marker2GO != null)
		{
			marker2GO.GetComponent<MyTrackableEventHandler>().onTrackableFoundTrigger += new MyTrackableEventHandler.onTrackableFound(CheckARState);
			marker2GO.GetComponent<MyTrackableEventHandler>().onTrackableLostTrigger += new MyTrackableEventHandler.onTrackableLost(CheckARState);
		}

		GameObject marker1GO = GameObject.Find("marker1");
		if (marker1GO != null)
		{
			marker1GO.GetComponent<MyTrackableEventHandler>().onTrackableFoundTrigger += new MyTrackableEventHandler.onTrackableFound(CheckARState);
			marker1GO.GetComponent<MyTrackableEventHandler>().onTrackableLostTrigger += new MyTrackableEventHandler.onTrackableLost(CheckARState);
		}
		
		setState = State.OPENED;
		ResetValues();
		clickPlayUserGUI.ShowFeedback (ClickPlayUserGUI.Feedback.None);

		// Frame-quality updates from the target builder drive the capture face and the quality
		// flag.
		_eventHandler.OnQualityChange += ManageCaptureOptions;

		return true;
	}

	void showTiltFeedback()
	{
		// Tilt feedback only applies in UDT mode while no marker has been captured.
		if(isUDT && !isMarkerDefined)
		{
			clickPlayUserGUI.ShowFeedback (ClickPlayUserGUI.Feedback.Tilt);
			clickPlayUserGUI.SetFace (ClickPlayUserGUI.FaceStates.Bad, true);
		}
	}

	void hideTiltFeedback() 
	{
		if(isUDT && !isMarkerDefined)
		{
			clickPlayUserGUI.ShowFeedback (ClickPlayUserGUI.Feedback.None);
		}
	}

	public override bool finish (){
		if(!base.finish())
		{
			return false;
		}

		// Removing a newly created delegate works because delegates compare equal by target and
		// method.
		markerCreator.onCreateMarker1Trigger -= new MyUserDefinedTargetEventHandler.OnCreateMarker1(CheckARState);
		markerCreator.onRemoveMarker1Trigger -= new MyUserDefinedTargetEventHandler.OnRemoveMarker1(CheckARState);

		markerCreator.onCreateMarker1Trigger -= new MyUserDefinedTargetEventHandler.OnCreateMarker1(SubscribeToMarker1);
		markerCreator.onRemoveMarker1Trigger -= new MyUserDefinedTargetEventHandler.OnRemoveMarker1(UnsubscribeFromMarker1);

		GameObject marker2GO = GameObject.Find("marker2");
		if (marker2GO != null)
		{
			marker2GO.GetComponent<MyTrackableEventHandler>().onTrackableFoundTrigger -= new MyTrackableEventHandler.onTrackableFound(CheckARState);
			marker2GO.GetComponent<MyTrackableEventHandler>().onTrackableLostTrigger -= new MyTrackableEventHandler.onTrackableLost(CheckARState);
		}
		UnsubscribeFromMarker1();

		AccelerometerActivity.instance.OnTiltOn -= new AccelerometerActivity.OnTilt (showTiltFeedback);
		AccelerometerActivity.instance.OnTiltOff -= new AccelerometerActivity.OnUnTilt (hideTiltFeedback);

		clickPlayUserGUI.hide ();
			
		AccelerometerActivity.instance.finish ();
		StopScanning ();
		setState = State.CLOSED;

		_eventHandler.OnQualityChange -= ManageCaptureOptions;
				
		return true;
	}

	private void SubscribeToMarker1()
	{
		GameObject marker1GO = GameObject.Find("marker1");
		if (marker1GO != null)
		{
			marker1GO.GetComponent<MyTrackableEventHandler>().onTrackableFoundTrigger += new MyTrackableEventHandler.onTrackableFound(CheckARState);
			marker1GO.GetComponent<MyTrackableEventHandler>().onTrackableLostTrigger += new MyTrackableEventHandler.onTrackableLost(CheckARState);
		}
	}

	private void UnsubscribeFromMarker1()
	{
		GameObject marker1GO = GameObject.Find("marker1");
		if (marker1GO != null)
		{
			marker1GO.GetComponent<MyTrackableEventHandler>().onTrackableFoundTrigger -= new MyTrackableEventHandler.onTrackableFound(CheckARState);
			marker1GO.GetComponent<MyTrackableEventHandler>().onTrackableLostTrigger -= new MyTrackableEventHandler.onTrackableLost(CheckARState);
		}
	}

	/// <summary>
	/// In UDT mode with a captured marker, marker1's warper_visible picks either no overlays or the
	/// UDT hint, and the clickplay event is requested on every call, though sendARNotification
	/// sends it once. In UDT mode without a captured marker, only the camera interface is shown. In
	/// normal mode, marker2's flag picks either no overlays plus the normal event, or the normal
	/// hint with the capture options hidden.
	/// </summary>
	public void CheckARState()
	{		
		if (isUDT)
		{
			if(isMarkerDefined)
			{
				GameObject marker = GameObject.Find("marker1");

				if(marker == null)
				{
					Debug.LogWarning("UDT Marker GameObject not found on the hierarchy, and it is supposed to be there.");
				}
				else if(marker.GetComponent<MyTrackableEventHandler> ().warper_visible)
				{
					clickPlayUserGUI.ShowFeedback(ClickPlayUserGUI.Feedback.None);
					clickPlayUserGUI.ShowInterface(ClickPlayUserGUI.Interface.None);
				}
				else
				{
					clickPlayUserGUI.ShowFeedback(ClickPlayUserGUI.Feedback.UDT);
					clickPlayUserGUI.ShowInterface(ClickPlayUserGUI.Interface.UDTNoCamera);
				}

                AugmentedRealityActivity.instance.sendARNotification(1);
			}
			else
			{
				clickPlayUserGUI.ShowInterface(ClickPlayUserGUI.Interface.UDTCamera);
			}
		}
		else
		{
			GameObject target = GameObject.Find("marker2");

			if(target == null)
			{
				Debug.LogError("Fenvidex's marker GameObject not found on the hierarchy, and it is supposed to be there.");
				return;
			}

			if(target.GetComponent<MyTrackableEventHandler>().warper_visible)
			{
				clickPlayUserGUI.ShowFeedback(ClickPlayUserGUI.Feedback.None);
				clickPlayUserGUI.ShowInterface (ClickPlayUserGUI.Interface.None);
				AugmentedRealityActivity.instance.sendARNotification(0);
			}
			else
			{
				clickPlayUserGUI.ShowFeedback (ClickPlayUserGUI.Feedback.Normal);
				clickPlayUserGUI.ShowInterface (ClickPlayUserGUI.Interface.Normal);
				clickPlayUserGUI.HideCaptureOptions ();
			}
		}
	}

	/// <summary>
	/// _isLowQuality returns to true, so a new good-quality update is needed before OnCapture
	/// accepts. If a marker is already defined, the trash icon stays and the capture options are
	/// hidden.
	/// </summary>
	void ResetValues()
	{
		_isTrackingActive1 = false;
		_isTrackingActive2 = false;
		_isLowQuality = true;

		if (isMarkerDefined)
		{
			clickPlayUserGUI.trashIcon.SetActive(true);
			clickPlayUserGUI.feedbackTilt.SetActive (false);
			clickPlayUserGUI.HideCaptureOptions ();
		}
	}

	private void Option0_feedbackAR()
	{
		Analytics.GetInstance().SendEvent ("AR", "Select AR mode", "normal");

		isUDT = false;

		clickPlayUserGUI.help.SetOption0 ();	
		// The tutorial for this option is shown only on the first selection, and the saved flag
		// records it. On later selections the help closes at once through HideFeedbackAR, which
		// starts scanning.
		if (!AppPlayerPrefs.tutorialARNormal)
		{
			AppPlayerPrefs.tutorialARNormal = true;
			clickPlayUserGUI.help.ShowOption0 ();
		}
		else
		{
			HideFeedbackAR ();
		}

		if (OnARSelected != null)
		{
			OnARSelected(isUDT);	
		}
	}
	
	private void Option1_feedbackAR()
	{
		Analytics.GetInstance().SendEvent ("AR", "Select AR mode", "clickplay");

		isUDT = true;

		clickPlayUserGUI.help.SetOption1 ();	
		if (!AppPlayerPrefs.tutorialARClickPlay)
		{
			AppPlayerPrefs.tutorialARClickPlay = true;
			clickPlayUserGUI.help.ShowOption1 ();
		}
		else
		{
			HideFeedbackAR ();
		}

		if (OnARSelected != null)
		{
			OnARSelected(isUDT);	
		}
	}

	private void InfoCPButtonMethod()
	{
		Debug.Log ("InfoCPButtonMethod");
		clickPlayUserGUI.help.ShowOption1 ();
	}

	private void InfoNormalButtonMethod()
	{
		Debug.Log ("InfoNormalButtonMethod");
		clickPlayUserGUI.help.ShowOption0 ();
	}

	public void HideFeedbackAR()
	{
		clickPlayUserGUI.help.hide ();
		// Closing the help is what starts the tilt sensor and scanning when AR was on at init.
		AccelerometerActivity.instance.init ();
		StartScanning();
		Debug.Log (" HideFeedbackAR " + isUDT);
	}

	public void SaveCardAR()
	{
		// The save button stays blocked while the popup shows, and the marker sheet is saved by a
		// coroutine on AugmentedRealityActivity.
		clickPlayUserGUI.BlockSaveImageButton (true);
		PopupActivity.instance.ShowPopupOneButton (Language.Get ("popup_desc_save_card", "Feedback"), gameObject, null, true);
		StartCoroutine (AugmentedRealityActivity.instance.SaveAssetImage());
	}

	public void ShowFeedbackAR()
	{
		clickPlayUserGUI.help.show ();
	}

	public void OnCapture()
	{
		// Low quality shows the localized UDT_1 message. If the quality flag is good but the
		// device is tilted, the call does nothing.
		if (!_isLowQuality)
		{
			if(!AccelerometerActivity.instance.isTilted)
			{
				_eventHandler.BuildNewTarget();
				clickPlayUserGUI.trashIcon.SetActive(true);
				clickPlayUserGUI.feedbackTilt.SetActive (false);
				clickPlayUserGUI.messageBox.GetComponent<TweenAlpha> ().enabled = false;
				clickPlayUserGUI.messageBox.GetComponent<TweenAlpha> ().ResetToBeginning ();
				clickPlayUserGUI.HideCaptureOptions();
				// Set after the build request and the UI changes. CheckARState and the tilt
				// handlers read it.
				isMarkerDefined = true;
			}
		}
		else
		{
			clickPlayUserGUI.ShowBox(Language.Get("UDT_1", "Feedback").ToUpper(), true);
		}
	}
	
	public void OnTrash()
	{
		_isTrackingActive2 = false;
		_isTrackingActive1 = false;
		// Deletes the captured target and returns to capture mode. Both tracking flags and
		// isMarkerDefined are cleared.
		_eventHandler.DeleteUDTMarker();
		clickPlayUserGUI.ShowCaptureOptions();
		isMarkerDefined = false;
		clickPlayUserGUI.trashIcon.SetActive(false);
		clickPlayUserGUI.feedbackNormal.SetActive (false);

		clickPlayUserGUI.ShowFeedback (ClickPlayUserGUI.Feedback.None);
	}

	/// <summary>
	/// Runs on each OnQualityChange, and acts only in UDT mode with no marker defined. Tilt forces
	/// the bad face and low quality. Otherwise medium or high frame quality gives the good face and
	/// clears low quality, while lower quality gives the bad face. The face is set only when it
	/// changes, and the second SetFace argument is true only in the tilt case.
	/// </summary>
	public void ManageCaptureOptions()
	{
		// FEEDBACK
		if (isUDT)
		{
			ImageTargetBuilder.FrameQuality quality = _eventHandler.frameQuality;

			if (!isMarkerDefined)
			{
				if (AccelerometerActivity.instance.isTilted)
				{
					if (clickPlayUserGUI.faceState != ClickPlayUserGUI.FaceStates.Bad)
					{
						clickPlayUserGUI.SetFace(ClickPlayUserGUI.FaceStates.Bad, true);
					}

					_isLowQuality = true;
				}
				else
				{
					if (quality == ImageTargetBuilder.FrameQuality.FRAME_QUALITY_MEDIUM ||
					    quality == ImageTargetBuilder.FrameQuality.FRAME_QUALITY_HIGH)
					{
						if (clickPlayUserGUI.faceState != ClickPlayUserGUI.FaceStates.Good)
						{
							clickPlayUserGUI.SetFace(ClickPlayUserGUI.FaceStates.Good, false);
						}

						_isLowQuality = false;
					}
					else
					{
						if (clickPlayUserGUI.faceState != ClickPlayUserGUI.FaceStates.Bad)
						{
							clickPlayUserGUI.SetFace(ClickPlayUserGUI.FaceStates.Bad, false);
						}

						_isLowQuality = true;
					}
				}
			}
		}
	}

	public void StartScanning()
	{
		_eventHandler.StartScanning();
	}
	
	public void StopScanning()
	{
		_eventHandler.StopScanning();
	}
}
