/*
 * An activity with no screen of its own. init unfreezes it and marks it opened, and finish freezes
 * it and marks it closed, each only when the base call succeeds.
 */
using UnityEngine;

public class EarthVisorActivity : Activity
{	
	protected static Activity _instance = null;
	
	public static EarthVisorActivity instance
	{
		get {
			return (EarthVisorActivity) getInstanceFromParent("EarthVisorActivity", ref _instance);
		}
	}
	
	void Awake()
	{
	}
	
	public override bool init()
	{
		if(!base.init())
		{
			return false;
		}
		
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
		
		freeze();
		
		setState = Activity.State.CLOSED;
		
		return true;
	}
}
