/*
 * Runs a room menu with a back button, a back robot whose left and right halves both trigger the
 * same method, and a text balloon that fades in. Awake finds the two halves by name, and show
 * hides the robot and the balloon.
 */
using UnityEngine;

public class MenuRoomGUI : Gui
{	
	public GameObject BackButton;
	public GameObject BackRobot;
	private GameObject leftBackRobot;
	private GameObject rightBackRobot;
	public GameObject BallonRoom;
	public UILabel DescBallonRoom;

	protected override void Awake()
	{
		base.Awake();		
		this.GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject), 0, 0, 0, 0);
		// BackRobot must have children named "leftBackRobot" and "rightBackRobot"; they are cached
		// here so ConfigureButtons can wire them.
		leftBackRobot = BackRobot.transform.FindChildByName("leftBackRobot").gameObject;
		rightBackRobot = BackRobot.transform.FindChildByName("rightBackRobot").gameObject;
	}
	public override void show()
	{
		base.show();
		this.BackRobot.SetActive(false);
		this.HideBallon();
	}
	public override void hide()
	{
		base.hide();		
	}
	public override void refresh()
	{
		base.refresh();
	}

	private void setupButtonSendMessage(GameObject gameObj, GameObject parent, string nameMethod){
		ButtonSendMessage button = gameObj.GetComponent<ButtonSendMessage>();
		button.target = parent;
		button.message = nameMethod;
	}

	public void ConfigureButtons(GameObject parent, string backButtonMethod, string backRobotButtonMethod){
		this.setupButtonSendMessage(this.BackButton, parent, backButtonMethod);
		// Both halves get the same method, so pressing either side triggers the same action.
		this.setupButtonSendMessage(leftBackRobot, parent, backRobotButtonMethod);
		this.setupButtonSendMessage(rightBackRobot, parent, backRobotButtonMethod);
	}

	public void EnableBackRobot(bool enable){
		this.BackRobot.SetActive(enable);
	}

	/// <summary>
	/// The balloon is activated before the tween is rewound and played forward, so the fade
	/// restarts from the beginning on every call, even if a previous fade was still running.
	/// </summary>
	public void ShowBallon(string textBallon){
		this.BallonRoom.SetActive(true);
		this.DescBallonRoom.text = textBallon;
		TweenAlpha tween = this.BallonRoom.GetComponent<TweenAlpha>();
		tween.ResetToBeginning();
		tween.PlayForward();
	}

	public void HideBallon(){
		this.BallonRoom.SetActive(false);
	}
}
