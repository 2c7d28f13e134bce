/*
 * Runs the achievements room. Awake finds its scene objects by fixed paths, so they must exist
 * before it runs. init shows the room menu, subscribes to back requests, wires the touch and
 * robot-arrival callbacks and mutes the NGUI camera's audio listener; finish undoes each of these.
 * Touching the robot sends it forward. While the robot stands in front, back returns it instead of
 * leaving the room. Touching anything else shows a balloon that Update hides when its timer runs
 * out.
 */
using UnityEngine;

public class AchivementsActivity: Activity
{
	/// <summary>
	/// Cache that getInstanceFromParent fills through the ref argument on first access.
	/// </summary>
	protected static Activity _instance = null;

	private MenuRoomGUI _menuRoomGUI = null;
	private SpaceRoomInteraction _roomInteraction = null;
	private RoomManager _roomManager = null;
	private GameObject _ballonRoom = null;
	private Camera _cameraRoom = null;

	private Camera _nguiCamera = null;
	private GameObject _cameraNGUIObject = null;
	private AudioListener _cameraNGUIListener = null;

	/// <summary>
	/// Balloon timer: while _isShowMessage is true, Update adds frame time to
	/// _updateTiemShowMessage until it reaches _delayShowMessage.
	/// </summary>
	private bool _isShowMessage = false;
	private float _updateTiemShowMessage = 0.0f;
	private float _delayShowMessage = 0.0f;

    private InfoGUI _infoGUI = null;

	/// <summary>
	/// Set when the robot arrives in front and cleared when it is back at its origin;
	/// backButtonMethod branches on it.
	/// </summary>
	private bool _isRobotInFront = false;
	
	
	public static AchivementsActivity instance
	{
		get {
			return (AchivementsActivity) getInstanceFromParent("AchivementsActivity", ref _instance);
		}
	}

	/// <summary>
	/// If a path is missing, GameObject.Find returns null and the GetComponent call that follows
	/// throws, so the scene layout is a precondition.
	/// </summary>
	private void Awake()
	{
		_menuRoomGUI = GameObject.Find("/UI Root/Camera/MenuRoom").GetComponent<MenuRoomGUI>();
		// The button handlers are passed as strings, so these names must stay equal to the method
		// names below.
		_menuRoomGUI.ConfigureButtons(gameObject, "backButtonMethod", "backRobotButtonMethod");
        _infoGUI = GameObject.Find("/UI Root/Camera/InfoGUI").GetComponent<InfoGUI>();

		Transform spaceKidRoom = Extensions.FindChildByName(GameObject.Find("/Systems").transform, "SpaceKidRoom");
		_roomInteraction = spaceKidRoom.GetComponent<SpaceRoomInteraction>();
		_roomManager = spaceKidRoom.GetComponent<RoomManager>();
		_cameraRoom = Extensions.FindChildByName(spaceKidRoom.transform, "CameraRoom").GetComponent<Camera>();

		_cameraNGUIObject = GameObject.Find("/UI Root/Camera");
		_nguiCamera = _cameraNGUIObject.GetComponent<Camera>();
		_cameraNGUIListener = _nguiCamera.GetComponent<AudioListener>();
	}

	
	public override bool init()
	{
		if(!base.init())
		{
			return false;
		}
      
        // Must stay paired with the removal in finish; every extra += adds one more
        // backButtonMethod call per back request.
        ActivityManager.getInstance().OnBackRequestTrigger += backButtonMethod;

		_cameraNGUIListener.enabled = false;
		
		_menuRoomGUI.show();

		// RoomManager.init below reads the CameraInteraction transform, so the interaction is
		// initialised first.
		_roomInteraction.Init();
		_roomInteraction.OnTouchObject = onTouchObjectRoom;
		_roomInteraction.BlockInteraction = false;
        _roomInteraction.BlockPan = false;

		_roomManager.init(_roomInteraction.CameraInteraction.transform);
		_roomManager.Robot.OnReachTargetRobot = onReachTarget;
		// A fresh open starts with no pending balloon timer.
		_isShowMessage = false;
        _infoGUI.OnClosePopup = onCloseInfoPopup;

		unfreeze();
		
		setState = Activity.State.OPENED;
		
		return true;
	}
	
	/// <summary>
	/// Reverses init: it clears the callbacks before finishing the interaction and the room,
	/// re-enables the NGUI listener and drops any pending balloon.
	/// </summary>
	public override bool finish()
	{
		if(!base.finish())
		{
			return false;
		}

        ActivityManager.getInstance().OnBackRequestTrigger -= backButtonMethod;
		
		_menuRoomGUI.hide();

		_roomInteraction.OnTouchObject = null;
		_roomInteraction.Finish();
		_roomManager.Robot.OnReachTargetRobot = null;
		_roomManager.Finish();
        _infoGUI.OnClosePopup = null;

		_cameraNGUIListener.enabled = true;

		_isShowMessage = false;

		freeze();
		
		setState = Activity.State.CLOSED;
		
		return true;
	}
	
	/// <summary>
	/// Example: ShowMessage(text, 2.5f) at 60 fps hides the balloon after about 150 frames and
	/// re-enables touches.
	/// </summary>
	void Update() 
	{
		if (_isShowMessage) 
		{
			_updateTiemShowMessage += Time.deltaTime;
			
			if(_updateTiemShowMessage >= _delayShowMessage)


		    {
				_updateTiemShowMessage = 0.0f;
				_isShowMessage = false;
				_menuRoomGUI.HideBallon();
				_roomInteraction.BlockInteraction = false;
			}
		}
	}
	
	/// <summary>
	/// Serves both the back request and the menu's back button. With the robot in front it only
	/// sends the robot home; otherwise it closes the room and reopens the exercises menu with its
	/// selector shown.
	/// </summary>
	void backButtonMethod()
	{
		if(_isRobotInFront){
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back, 0.0f, false, 1.0f);
			backRobotButtonMethod ();
		} else {
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back, 0.0f, false, 1.0f);
			finish ();
			MenuExercicesActivity.instance._bShowSelector = true;
			MenuExercicesActivity.instance.init ();
		}
	}
	
	/// <summary>
	/// The robot button hides at once; interaction comes back when onReachTarget(true) reports that
	/// the robot has arrived.
	/// </summary>
	void backRobotButtonMethod()
	{
		_roomManager.Robot.ReturnToOriginPoint();
		_menuRoomGUI.EnableBackRobot(false);
	}

	/// <summary>
	/// A true argument means the robot reached its origin, so touches and panning are free again.
	/// False means it reached the front: touches stay on, panning stays blocked, and the robot back
	/// button appears.
	/// </summary>
	public void onReachTarget(bool isGotoOrigin)
	{

		if (isGotoOrigin) 
		{
			_menuRoomGUI.EnableBackRobot(false);
			_roomInteraction.BlockInteraction = false;
			_roomInteraction.BlockPan = false;
			_isRobotInFront = false;
		} 
		else 
		{
			_roomInteraction.BlockInteraction = false;
			_roomInteraction.BlockPan = true;
			_isRobotInFront = true;

			//show first time, only firstTime read local
			if(SolarSystemPlayerPrefs.firstShowRobot)
			{
                ShowMessage(Language.Get("firstShowRobot","SolarySystemGeneral"), 5);

                SolarSystemPlayerPrefs.firstShowRobot = false;
			}
			
			_menuRoomGUI.EnableBackRobot(true);
		}
	}

    /// <summary>
    /// Closing the info popup also marks the robot hint as seen and shows the robot back button.
    /// </summary>
    public void onCloseInfoPopup()
    {
        SolarSystemPlayerPrefs.firstShowRobot = false;
        _menuRoomGUI.EnableBackRobot(true);
    }

	/// <summary>
	/// Names are checked in order: exactly Robot, then any name containing Achieve, then the rest.
	/// For example, an object named Sun looks up the key achieveBallonSun.
	/// </summary>
	public void onTouchObjectRoom(GameObject objectTouch)
	{
		if (objectTouch.name == "Robot") 
		{
			manageRobot(objectTouch);
		}
		else if (objectTouch.name.Contains("Achieve"))
		{
			AchieveManager.TypeAchieveInsignia typeAchieveInsignia = AchieveManager.GetKeyInsignia(objectTouch.name);
            ShowMessage(Language.Get(AchieveManager.GetKeyDescInsignia(typeAchieveInsignia),"SolarySystemGeneral"), 2.5f);
		}
        else
        {
            string key = "achieveBallon" + objectTouch.name;
            ShowMessage(Language.Get(key,"SolarySystemGeneral"), 2.5f);
        }
	}

	/// <summary>
	/// Touches stay blocked while the robot walks; onReachTarget lifts the block when it arrives.
	/// </summary>
	private void manageRobot(GameObject objectTouch)
	{
		_roomInteraction.BlockInteraction = true;

		AchievementRobot achievmentRobot = objectTouch.GetComponent<AchievementRobot>();
		achievmentRobot.StartMove();
	}

	/// <summary>
	/// Resets the timer each time, so a new message replaces the current one and gets its full
	/// duration. The balloon is hidden, and touches are unblocked, by Update rather than here.
	/// </summary>
	public void ShowMessage(string text, float seconds)
	{
		_menuRoomGUI.ShowBallon (text);
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0.0f, false, 1.0f);

		_isShowMessage = true;
		_delayShowMessage = seconds;
		_updateTiemShowMessage = 0.0f;
	}
}
