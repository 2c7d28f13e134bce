/*
 * Shows the galactic map panel. Each of the four map buttons fills the shared InfoGUI with a name
 * from the Names table and a description from the Earth_Menu table. Back closes an open
 * description first; a second back leaves for the earth menu. The back request handler is
 * subscribed in init and removed in finish.
 */
using UnityEngine;

public class GalacticMapActivity : Activity
{

	protected static Activity _instance = null;

    private InfoGUI _infoGUI = null;
	private GalacticMapGUI _galacticMapGUI = null;

	public static GalacticMapActivity instance
	{
		get {
			return (GalacticMapActivity) getInstanceFromParent("GalacticMapActivity", ref _instance);
		}
	}
	
	private void Awake()
	{
        _infoGUI = GameObject.Find("/UI Root/Camera/InfoGUI").GetComponent<InfoGUI>();
		_galacticMapGUI = GameObject.Find("/UI Root/Camera/GalacticMapPanel").GetComponent<GalacticMapGUI>();
		// Handlers are passed as strings, in the order earth, universe, Milky Way, solar system,
		// back, and must match the method names below.
		_galacticMapGUI.ConfigureButtons(gameObject, "earthButtonMethod", "universeButtonMethod", "milkywayButtonMethod", "solarsystemButtonMethod", "backButtonMethod");
	}


	
	public override bool init()
	{
		if(!base.init())
		{
			return false;
		}

        // Must stay paired with the removal in finish; each extra += adds another backButtonMethod
        // call per back request.
        ActivityManager.getInstance().OnBackRequestTrigger += backButtonMethod;

		_galacticMapGUI.show();
		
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

        ActivityManager.getInstance().OnBackRequestTrigger -= backButtonMethod;

		_galacticMapGUI.hide();

		freeze();
		
		setState = Activity.State.CLOSED;
		
		return true;
	}

	/// <summary>
	/// The description panel is shown before its text is set, and the same pattern repeats for the
	/// other three buttons.
	/// </summary>
	private void earthButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0.0f, false, 1.0f);
		_infoGUI.showDescription(true);
		_infoGUI.setInfo(Language.Get("earthname", "Names"), Language.Get("earthmapdesc", "Earth_Menu"));
	}
	
	private void universeButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0.0f, false, 1.0f);
		_infoGUI.showDescription(true);
		_infoGUI.setInfo(Language.Get("universename", "Names"), Language.Get("universedesc", "Earth_Menu"));
	}
	
	/// <summary>
	/// Milky Way and solar system play the button sound, while earth and universe play the
	/// menu-change sound.
	/// </summary>
	private void milkywayButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0.0f, false, 1.0f);
		_infoGUI.showDescription(true);
		_infoGUI.setInfo(Language.Get("milkywayname", "Names"), Language.Get("galaxydesc", "Earth_Menu"));
	}
	
	private void solarsystemButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0.0f, false, 1.0f);
		_infoGUI.showDescription(true);
		_infoGUI.setInfo(Language.Get("solarsystemname", "Names"), Language.Get("solarsystemdesc", "Earth_Menu"));
	}

	
	/// <summary>
	/// Back works in two steps: an open description is closed first, and only a second back leaves
	/// the map.
	/// </summary>
	private void backButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back, 0.0f, false, 1.0f);
		if (_infoGUI.isShow)
			_infoGUI.hide();
		else 
		{
			// finish runs before the earth menu opens, so this handler is already unsubscribed
			// when that menu takes over.
			finish ();
			MenuOptionSectionsActivity.instance.InitMenu(MenuOptionSectionsActivity.TYPESECTION.EARTH_MENU);
		}
		
	}
}
