/*
 * Runs the satellites menu. Awake finds two GUI components under the UI root and wires the menu
 * buttons to this object's handlers by name. init and finish show or hide the menu and add or
 * remove backButtonMethod on the manager's back-request event. Each category button plays a sound
 * and calls handleSatellitesButton, which records progress for the Satellites section and fills
 * the small info popup with localized text. Back closes an open popup first, and only otherwise
 * leaves for the solar system main menu.
 */
using UnityEngine;

public class MenuSatellitesActivity : Activity
{
	/// <summary>
	/// handleSatellitesButton has cases only for the five object categories; None, Back and Tip
	/// fall through its switch, so the popup opens with no new text set.
	/// </summary>
	public enum SatellitesBarMenuButton
	{
		None,
		Back,
		Tip,
		ArtificialSatellite,
		NaturalSatellite,
		Comet,
		Asteroid,
		Meteroid
	}

	public static MenuSatellitesActivity instance
	{
		get
		{
			// The `as` cast yields null if the Activity found under this name is of another type.
			return Activity.getInstanceFromParent("MenuSatellitesActivity", ref MenuSatellitesActivity._instance) as MenuSatellitesActivity;
		}
	}

	private void Awake()
	{
		this._smallInfoGUI = GameObject.Find("/UI Root/Camera/SmallInfoGUI").GetComponent<SmallInfoGUI>();
		this._menuSatellitesGUI = GameObject.Find("/UI Root/Camera/MenusSatellites").GetComponent<MenuSatellitesGUI>();
		// The handlers are reached only through these name strings, so renaming a handler means
		// changing its string here too.
		this._menuSatellitesGUI.ConfigureButtons(base.gameObject, "naturalSatelliteButtonMethod", "artificialSatelliteButtonMethod", "cometButtonMethod", "asteroidButtonMethod", "meteroidButtonMethod", "backButtonMethod", "tipButtonMethod");
	}

	public override bool init()
	{
		if (!base.init())
		{
			// Returning before the subscription below keeps a failed init from leaving a back
			// handler attached.
			return false;
		}
		// Paired with the `-=` in finish, so each open and close cycle leaves the back-request
		// event as it found it.
		ActivityManager.getInstance().OnBackRequestTrigger += this.backButtonMethod;
		this._menuSatellitesGUI.show();
		// The tip button stays hidden while this menu is open, although tipButtonMethod remains
		// wired.
		this._menuSatellitesGUI.ShowTipButton(false);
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
		ActivityManager.getInstance().OnBackRequestTrigger -= this.backButtonMethod;
		this._menuSatellitesGUI.hide();
		this.freeze();
		base.setState = Activity.State.CLOSED;
		return true;
	}

	private void handleSatellitesButton(MenuSatellitesActivity.SatellitesBarMenuButton option)
	{
		// Localization section shared by every Language.Get in this method.
		string section = "Satellits";
		// The popup is opened before the switch, so it opens even for an option with no case.
		this._smallInfoGUI.showDescription();
		switch (option)
		{
		case MenuSatellitesActivity.SatellitesBarMenuButton.Asteroid:
			// Progress keys differ from both the enum names and the localization keys (for example
			// "artificial" against satarttitle), so each must be edited on its own.
			AchieveManager.saveSectionProgress(this.sectionType, "asteroid");
			this._smallInfoGUI.setInfo(Language.Get("asteroidtitle", section), Language.Get("asteroiddef", section), true);
			break;
		case MenuSatellitesActivity.SatellitesBarMenuButton.Meteroid:
			AchieveManager.saveSectionProgress(this.sectionType, "meteroid");
			this._smallInfoGUI.setInfo(Language.Get("meteoroidtitle", section), Language.Get("meteoroiddef", section), true);
			break;
		case MenuSatellitesActivity.SatellitesBarMenuButton.NaturalSatellite:
			AchieveManager.saveSectionProgress(this.sectionType, "naturalsatellite");
			this._smallInfoGUI.setInfo(Language.Get("satnattitle", section), Language.Get("satnatdef", section), true);
			break;
		case MenuSatellitesActivity.SatellitesBarMenuButton.ArtificialSatellite:
			AchieveManager.saveSectionProgress(this.sectionType, "artificial");
			this._smallInfoGUI.setInfo(Language.Get("satarttitle", section), Language.Get("satartdef", section), true);
			break;
		case MenuSatellitesActivity.SatellitesBarMenuButton.Comet:
			AchieveManager.saveSectionProgress(this.sectionType, "comet");
			this._smallInfoGUI.setInfo(Language.Get("comettitle", section), Language.Get("cometdef", section), true);
			break;
		}
	}

	private void naturalSatelliteButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0f, false, 1f);
		this.handleSatellitesButton(MenuSatellitesActivity.SatellitesBarMenuButton.NaturalSatellite);
	}

	private void artificialSatelliteButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0f, false, 1f);
		this.handleSatellitesButton(MenuSatellitesActivity.SatellitesBarMenuButton.ArtificialSatellite);
	}

	private void cometButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0f, false, 1f);
		this.handleSatellitesButton(MenuSatellitesActivity.SatellitesBarMenuButton.Comet);
	}

	private void asteroidButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0f, false, 1f);
		this.handleSatellitesButton(MenuSatellitesActivity.SatellitesBarMenuButton.Asteroid);
	}

	private void meteroidButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0f, false, 1f);
		this.handleSatellitesButton(MenuSatellitesActivity.SatellitesBarMenuButton.Meteroid);
	}

	private void backButtonMethod()
	{
		// Back closes an open info popup first; a second back press leaves the menu.
		if (this._smallInfoGUI.isShow)
		{
			this._smallInfoGUI.hide();
		}
		else
		{
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back, 0f, false, 1f);
			// This activity is finished before the main menu is initialized, so the two menus are
			// never open together.
			this.finish();
			MainMenuSolarSystemActivity.instance.init();
		}
	}

	private void tipButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0f, false, 1f);
		this._smallInfoGUI.showDescription();
		this._smallInfoGUI.setInfo(Language.Get("tipsTitle", "SolarySystemGeneral"), TipsManager.GetInstance().GetTip(), true);
	}

	protected static Activity _instance;

	private MenuSatellitesGUI _menuSatellitesGUI;

	private SmallInfoGUI _smallInfoGUI;

	private AchieveManager.Section sectionType = AchieveManager.Section.Satellites_Section;
}
