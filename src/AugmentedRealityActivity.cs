/*
 * Switches the scene between a Vuforia-tracked AR camera and a plain non-AR camera, and reports
 * the switch to its observer. init finds both cameras and their lights children, then, after a
 * short delay, initAR picks a mode once from the saved AR preference. toggleMode sets the static
 * camState before calling setARMode and after setNoARMode, and stopARTracking only disables the
 * QCARBehaviour while camState is OPENED. Freezing stops tracking and closes the ClickPlay info
 * panel, and unfreezing restarts tracking. Analytics events record entering AR mode, the first
 * marker detections and sheet saves.
 */
using System.Collections;
using UnityEngine;
using Vuforia;

public class AugmentedRealityActivity : ObservableActivity
{
	protected static Activity _instance;

	public GameObject _ARCameraGO;
	GameObject _lightAR;
	public GameObject _noARCameraGO;
	GameObject _lightNoAR;
	/// <summary>
	/// Set to 1 by the first initAR call, so any later call returns at once and the starting mode
	/// is chosen only once.
	/// </summary>
	int initARCalled;
	/// <summary>
	/// Stays false until Vuforia accepts continuous autofocus. It is cleared on pause or resume and
	/// on entering AR mode, so that Update tries again.
	/// </summary>
	bool focusModeSet;

	public enum CameraState
	{
		OPENED,
		NOT_CONECTED,
		CLOSED
	};

	/// <summary>
	/// Static and shared by all callers. stopARTracking reads it, so its value decides whether
	/// tracking can be stopped.
	/// </summary>
	public static CameraState camState;
	
	/// <summary>
	/// These flags limit each marker-detection analytics event to at most one send per instance.
	/// </summary>
	bool ar_normal_used;
	bool ar_UDT_used;

	public static AugmentedRealityActivity instance
	{
		get { return getInstanceFromParent("AugmentedRealityActivity", ref _instance) as AugmentedRealityActivity;}
	}

	void Awake()
	{
		ActivityManager.getInstance().addActivityToExceptionList(this);
	}
	
	public override bool init()
	{
		if(!base.init())
		{
			return false;
		}

		// Starts CLOSED, so stopARTracking does nothing until initAR or toggleMode opens the
		// camera.
		camState = CameraState.CLOSED;
		setState = State.OPENED;

		if (Platform.AR())
		{
			initARCamera();
			// initAR is deferred by 0.2 s plus the end of a frame, after initARCamera has already
			// looked up both cameras.
			StartCoroutine(coroutineInitAR());
		}

		return true;
	}

	public override bool finish()
	{
		if(!base.finish())
		{
			return false;
		}

		if (_state == State.CLOSED)
		{
			return true;
		}
		stopARTracking();		
		setState = State.CLOSED;
		return true;
	}

	public override void freeze() {
		base.freeze ();
		stopARTracking();
		ClickPlayActivity.instance.finish ();
	}

	public override void unfreeze()
	{
		base.unfreeze ();
		startARTracking();
	}

	void initAR()
	{
		if (initARCalled == 1)
		{
			return;
		}

		initARCalled = 1;

		if (Platform.AR())
		{
			// When AR is off in the saved preferences, the plain camera is used and camState
			// becomes NOT_CONECTED. Otherwise tracking starts and camState becomes OPENED.
			if (!AppPlayerPrefs.AR)
			{
				camState = CameraState.NOT_CONECTED;
				toggleMode("noAR");
			}
			else
			{
				startARTracking();
				camState = CameraState.OPENED;
			}
		}
		// The observer is notified on every platform, after camState has its final value.
		notify();
	}

	void setARMode()
	{
		if (Platform.AR())
		{
			// Cleared so that Update requests continuous autofocus again for the AR camera.
			focusModeSet = false;
			_noARCameraGO.SetActive(false);
			// _ARCameraGO carries the MainCamera tag only in AR mode. setNoARMode sets it back to
			// Untagged.
			_ARCameraGO.tag = "MainCamera";
			// The AR camera object is not turned on here. coroutineEnableCamera reactivates it 0.2
			// s later, after the end of a frame.
			StartCoroutine("coroutineEnableCamera");
			if (_lightAR != null)
			{
				_lightAR.SetActive(true);
			}

			if (_lightNoAR != null)
			{
				_lightNoAR.SetActive(false);
			}

			GameObject textureBufferMesh = GameObject.Find("TextureBufferCamera/TextureBufferMesh");
			if (textureBufferMesh != null)
			{
				textureBufferMesh.renderer.enabled = true;
			}

			_ARCameraGO.transform.position = new Vector3(0, 0, 0);
			// The AR camera is placed at the origin and pitched 90 degrees about X.
			_ARCameraGO.transform.eulerAngles = new Vector3(90, 0, 0);
			ClickPlayActivity.instance.ShowFeedbackAR ();

			GameObject mWarperGO = GameObject.Find("marker2");
			if (mWarperGO != null)
			{
				// If marker2's content is not visible, its children are hidden again, because
				// coroutineDisableCamera shows them on entering the plain view.
				if (!mWarperGO.GetComponent<MyTrackableEventHandler>().warper_visible)
				{
					mWarperGO.GetComponent<MyTrackableEventHandler>().hideChild();	
				}
			}
		}

		// Sent on every platform, each time AR mode is entered.
		Analytics.GetInstance().SendEvent("AR", "Init AR");

		startARTracking();
	}

	void setNoARMode()
	{
		stopARTracking();
		if (Platform.AR())
		{
			_noARCameraGO.SetActive(true);
			_ARCameraGO.tag = "Untagged";
			// coroutineDisableCamera deactivates the AR camera object 0.2 s later and then shows
			// marker2's children.
			StartCoroutine("coroutineDisableCamera");

			if (_lightAR != null)
			{
				_lightAR.SetActive(false);
			}

			if (_lightNoAR != null)
			{
				_lightNoAR.SetActive(true);
			}

			GameObject textureBufferMesh = GameObject.Find("TextureBufferCamera/TextureBufferMesh");

			try
			{
				textureBufferMesh.renderer.enabled = false;
			}
			catch(System.Exception)
			{
			}

			// Ocultamos la ficha informativa.
			ClickPlayActivity.instance.finish();
		}
	}

	protected virtual void Update()
	{
		if (!focusModeSet)
		{
			// SetFocusMode reports whether the mode was applied. A false result makes Update
			// repeat the call on the next frame.
			focusModeSet = CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		}
	}

	IEnumerator coroutineDisableCamera()
	{
		yield return new WaitForSeconds (0.2f);
		yield return new WaitForEndOfFrame();
		_ARCameraGO.SetActive(false);

		GameObject mWarperGO = GameObject.Find("marker2");
		if (mWarperGO != null)
		{
			mWarperGO.GetComponent<MyTrackableEventHandler>().showChild();
		}
	}

	IEnumerator coroutineEnableCamera()
	{
		yield return new WaitForSeconds (0.2f);
		yield return new WaitForEndOfFrame();
		_ARCameraGO.SetActive(true);
	}

	IEnumerator coroutineInitAR()
	{
		yield return new WaitForSeconds (0.2f);
		yield return new WaitForEndOfFrame();
		initAR();
	}

	void stopARTracking()
	{
		// Acts only while camState is OPENED. In any other state, tracking is left as it is.
		if (camState != CameraState.OPENED)
		{
			return;
		}

		if (Platform.AR())
		{
			// The behaviour is looked up by the object name ARCamera here, while startARTracking
			// uses the cached _ARCameraGO.
			if (AppPlayerPrefs.AR)
			{
				GameObject.Find("ARCamera").GetComponent<QCARBehaviour>().enabled = false;
			}

			Debug.Log("Parado el tracking de Vuforia!");
		}
	}


	void startARTracking()
	{
		if (Platform.AR())
		{
			_ARCameraGO.GetComponent<QCARBehaviour>().enabled = true;
			Debug.Log("Iniciado el tracking de Vuforia!");
		}
	}

	void OnApplicationPause(bool pause)
	{
		// Runs on both pause and resume, so Update sets continuous autofocus again afterwards.
		focusModeSet = false;
	}

	/// <summary>
	/// type 0 sends the normal detection event and type 1 the clickplay one, each at most once. Any
	/// other type, or a null CommonData.instance, sends nothing.
	/// </summary>
	public void sendARNotification(int type = 0)
	{
		if (CommonData.instance == null)
		{
			return;
		}

		if (!ar_normal_used && type == 0)
		{
			ar_normal_used = true;
			Analytics.GetInstance().SendEvent("AR", "Marker detection", "normal");
		}

		if (!ar_UDT_used && type == 1)
		{
			ar_UDT_used = true;
			Analytics.GetInstance().SendEvent("AR", "Marker detection", "clickplay");
		}
	}

	public void initARCamera()
	{
		if(Platform.AR())
		{

			_ARCameraGO = GameObject.Find("ARCamera");
			_noARCameraGO = GameObject.Find("noARCamera");

			if (_ARCameraGO != null)
			{
				_lightAR = _ARCameraGO.transform.FindChildByName("lights").gameObject;
			}

			if (_noARCameraGO != null)
			{
				_lightNoAR = _noARCameraGO.transform.FindChildByName("lights").gameObject;
			}
				
			// The plain camera starts inactive, and only setNoARMode activates it.
			_noARCameraGO.SetActive(false);
			
			Debug.Log("Creada la ARCamara de Vuforia");
		}
	}

	public void toggleMode(string mode)
	{
		// Any string other than noAR selects AR mode.
		if (mode == "noAR")
		{
			setNoARMode();
			camState = CameraState.NOT_CONECTED;
		}
		else
		{
			camState = CameraState.OPENED;
			setARMode();
		}	
	}

	/// <summary>
	/// Waits for the end of a frame, then loads the marker texture for the current language from
	/// Resources. For example, language es gives Textures/marker_ES. The texture is encoded as JPG,
	/// written, and passed to ScreenshotManager.SaveExisting. The analytics event is sent even when
	/// the texture is missing.
	/// </summary>
	public IEnumerator SaveAssetImage()
	{

		yield return new WaitForEndOfFrame();

	// Get the asset
		string language = AppPlayerPrefs.language.ToUpper();
		string pathImage = "Textures/marker_" + language;
		Texture2D markerTexture = (Texture2D)Resources.Load(pathImage, typeof(Texture2D));
		if (markerTexture != null)
		{
		// Convert to bytes
			byte[] bytes = markerTexture.EncodeToJPG();

		// Save if byte array exists
			if (bytes != null)
			{			
				string filename = System.IO.Path.Combine(Application.persistentDataPath, "marker_" + language + ".jpg");
				System.IO.File.WriteAllBytes(filename, bytes);
				yield return new WaitForEndOfFrame();
				StartCoroutine(ScreenshotManager.SaveExisting(filename, false));
			}
		}
		Analytics.GetInstance().SendEvent("AR", "Save AR sheet");
	}
}
