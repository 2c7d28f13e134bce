/*
 * Shows the IntroGUI and, when the GUI calls back, hides it and runs the optional OnFinish
 * callback.
 */
using UnityEngine;

public class IntroActivity : Activity
{
	protected static Activity _instance;
	public delegate void voidDelegate();
	private IntroGUI _introGUI;

	public voidDelegate OnFinish;

	// Use this for initialization
	void Awake () {
		_introGUI = GameObject.Find("IntroGUI").GetComponent<IntroGUI>();
		ActivityManager.getInstance().addActivityToExceptionList(this);
	}

	public static IntroActivity instance
	{
		get { return getInstanceFromParent("IntroActivity", ref _instance) as IntroActivity;}
	}

	public override bool init()
	{
		if(!base.init())
		{
			return false;
		}

		_introGUI.show();
		// The GUI ends the intro by calling finish itself.
		_introGUI.OnFinish = finish;
		setState = State.OPENED;
		return true;
	}

	public override bool finish()
	{
		if(!base.finish())
		{
			return false;
		}
		
		_introGUI.hide();

		// OnFinish runs before the state becomes CLOSED.
		if(OnFinish != null)
		{
			OnFinish();
		}

		setState = State.CLOSED;
		return true;
	}
}
