/*
 * Minimal activity that, once the base Activity init or finish succeeds, only unfreezes or freezes
 * itself and records the opened or closed state.
 */
using UnityEngine;

public class SunStarsActivity : Activity
{
	protected static Activity _instance;
	public static new SunStarsActivity instance{
		get{ return (SunStarsActivity)getInstanceFromParent("SunStarsActivity", ref _instance); } 
	}

	private void Awake()
	{

	}
	
	public override bool init()
	{
		if(!base.init())
			return false;
		
		unfreeze();
		setState = State.OPENED;
		return true;
	}
	
	public override bool finish()
	{
		if(!base.finish())
			return false;
		
		freeze();
		setState = State.CLOSED;
		return true;
	}
}
