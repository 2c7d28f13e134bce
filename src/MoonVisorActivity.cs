/*
 * Wraps the moon phase interaction found under /Systems. Awake finds the MoonPhase child's
 * PhasesMoonInteraction; init starts it and finish stops it, each only after the base Activity
 * call succeeds.
 */
using UnityEngine;

public class MoonVisorActivity : Activity
{
	public static MoonVisorActivity instance
	{
		get
		{
			return Activity.getInstanceFromParent("MoonVisorActivity", ref MoonVisorActivity._instance) as MoonVisorActivity;
		}
	}

	private void Awake()
	{
		Transform systems = GameObject.Find("/Systems").transform;
		// Looked up once in Awake, so init and finish reuse this same component.
		this._phasesMoon = systems.FindChildByName("MoonPhase").GetComponent<PhasesMoonInteraction>();
	}

	public override bool init()
	{
		if (!base.init())
		{
			return false;
		}
		this._phasesMoon.Init();
		this.unfreeze();
		base.setState = Activity.State.OPENED;
		return true;
	}

	public override bool finish()
	{
		if (!base.finish())
		{
			return false;
		}
		this._phasesMoon.Finish();
		this.freeze();
		base.setState = Activity.State.CLOSED;
		return true;
	}

	protected static Activity _instance;

	private PhasesMoonInteraction _phasesMoon;
}
