/*
 * A lazily created singleton that shows the HelpGUI with the application name. The GUI's accept
 * button closes it through finish, which then runs an optional callback.
 */
using UnityEngine;

public class HelpActivity : Activity
{
	protected static HelpActivity _instance;
	
	public delegate void voidDelegate();
	
	protected HelpGUI GUI_Help;

	public voidDelegate voidFunc;

	/// <summary>
	/// The first call creates the GameObject, registers it with ActivityManager and adds it to the
	/// exception list. Later calls return the same instance.
	/// </summary>
	public static HelpActivity getInstance()
	{
		if(_instance == null)
		{
			_instance = new GameObject("HelpActivity").gameObject.AddComponent<HelpActivity>();
			ActivityManager.getInstance().register(_instance);
			moveToActivitiesGroup(_instance);
			ActivityManager.getInstance().addActivityToExceptionList(_instance);
		}
		return _instance;
	}
	
	public override bool init ()
	{
		if(!base.init())
		{
			return false;
		}

		// The accept button calls finish by name on this object.
		GUI_Help.setAcceptFunction(gameObject, "finish");

		GUI_Help.setAppName(GameObject.Find("CommonData").GetComponent<CommonData>().ApplicationName);
		GUI_Help.setAppName(CommonData.instance != null ? CommonData.instance.ApplicationName : "Error CommonData");

		GUI_Help.show();
		setState = State.OPENED;

		return true;
	}
	
	public override bool finish ()
	{
		if(!base.finish())
		{
			return false;
		}
		
		GUI_Help.hide();
		setState = State.CLOSED;

		// The callback set by setFunctionOnFinish runs after the panel is hidden and the state is
		// CLOSED.
		if(voidFunc != null) 
		{
			voidFunc();
		}

		return true;
	}

	public void setFunctionOnFinish(voidDelegate function)
	{
		voidFunc = function;
	}

	// Use this for initialization
	void Awake () 
	{
		GUI_Help = GameObject.Find("HelpGUI").GetComponent<HelpGUI>();
	}
}
