/*
 * A debug overlay with three independent text lines. Awake puts the activity on ActivityManager's
 * exception list and finds DebugGUI; init and finish show and hide it. Each LogN call activates
 * that line's background if needed and then replaces its text.
 */
using UnityEngine;

public class DebugActivity : Activity
{
	protected static Activity _instance = null;
	private DebugGUI _debugGUI = null;

	public static DebugActivity instance
	{
		get {
			return (DebugActivity) getInstanceFromParent("DebugActivity", ref _instance);
		}
	}
	
	void Awake()
	{
		ActivityManager.getInstance().addActivityToExceptionList(this);
		_debugGUI = GameObject.Find("/UI Root/Camera/Debug").GetComponent<DebugGUI>();
	}
	
	public override bool init()
	{
		if(!base.init())
		{
			return false;
		}

		_debugGUI.show();

		unfreeze();
		
		setState = Activity.State.OPENED;
		
		return true;
	}
	
	public override bool finish()
	{
		if(!base.finish())
		{
			return false;
		}

		_debugGUI.hide();
		
		freeze();
		
		setState = Activity.State.CLOSED;
		
		return true;
	}


	
	/// <summary>
	/// Replaces rather than appends, so each line only shows the latest message. The background is
	/// activated only when it is not active in the hierarchy.
	/// </summary>
	public void Log0(string text)
	{
		if (!_debugGUI.Background0.activeInHierarchy)
			_debugGUI.Background0.SetActive (true);

		_debugGUI.LabelDebug0.text = text;
	}
	
	/// <summary>
	/// Same pattern as Log0, applied to the second line.
	/// </summary>
	public void Log1(string text)
	{
		if (!_debugGUI.Background1.activeInHierarchy)
			_debugGUI.Background1.SetActive (true);

		_debugGUI.LabelDebug1.text = text;
	}
	
	/// <summary>
	/// Same pattern as Log0, applied to the third line.
	/// </summary>
	public void Log2(string text)
	{
		if (!_debugGUI.Background2.activeInHierarchy)
			_debugGUI.Background2.SetActive (true);

		_debugGUI.LabelDebug2.text = text;
	}
}
