/*
 * Main menu with six titled destination buttons plus options and exit. Awake anchors the panel to
 * the UI root, caches the label under each title object, and hides the panel. refresh fills those
 * labels from one language sheet. ConfigureButtons points all eight buttons at method names on one
 * caller-chosen object. showLabels hides or shows the titles, and BlockButtons enables or disables
 * clicks on most buttons.
 */
using UnityEngine;

public class MainMenuSolarSystemGUI : Gui {
	public GameObject SunButton;
	public GameObject SunTitle;
	UILabel labelTitleSunButton;

	public GameObject EarthButton;
	public GameObject EarthTitle;
	UILabel labelTitleEarthButton;

	public GameObject MoonButton;
	public GameObject MoonTitle;
	UILabel labelTitleMoonButton;

	public GameObject PlanetsButton;
	public GameObject PlanetsTitle;
	UILabel labelTitlePlanetsButton;

	public GameObject AchivementsButton;
	public GameObject AchivementsTitle;
	UILabel labelTitleAchivementsButton;

	public GameObject SatellitesButton;
	public GameObject SatellitesTitle;
	UILabel labelTitleSatellitesButton;

	public GameObject OptionsButton;

	public AudioClip AudioMenu;

    public GameObject ExitButton;

	/// <summary>
	/// Every title lookup in setupTitles reads this sheet.
	/// </summary>
	string sheet = "SolarySystemGeneral";

	protected override void Awake () {
		base.Awake ();

		GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject).gameObject, 0, 0, 0, 0);

		// Labels are searched under the title objects, not under the buttons, so each title object
		// must hold a child with exactly the given name.
		labelTitleSunButton = SunTitle.transform.FindChildByName("LabelTitleStars").GetComponent<UILabel>();
		labelTitleEarthButton = EarthTitle.transform.FindChildByName("LabelTitleEarth").GetComponent<UILabel>();
		labelTitleMoonButton = MoonTitle.transform.FindChildByName("LabelTitleMoon").GetComponent<UILabel>();
		labelTitlePlanetsButton = PlanetsTitle.transform.FindChildByName("LabelTitlePlanets").GetComponent<UILabel>();
		labelTitleAchivementsButton = AchivementsTitle.transform.FindChildByName("LabelTitleAchivements").GetComponent<UILabel>();
		labelTitleSatellitesButton = SatellitesTitle.transform.FindChildByName("LabelTitleSatellites").GetComponent<UILabel>();

		hide();
	}

	public override void show(){
		base.show ();
	}

	public override void hide(){
		base.hide ();
	}

	public override void refresh(){
		base.refresh();
		setupTitles();
	}

	void setupTitles()
	{
		labelTitleSunButton.text = Language.Get("starsButton", sheet);
		labelTitleEarthButton.text = Language.Get("earthButton", sheet);
		labelTitleMoonButton.text = Language.Get("moonButton", sheet);
		labelTitlePlanetsButton.text = Language.Get("planetsButton", sheet);
		// The achievements slot shows the spaceStationButton text and the satellites slot shows
		// celestBodyButton, so the field names do not match the displayed keys.
		labelTitleAchivementsButton.text = Language.Get("spaceStationButton", sheet);
		labelTitleSatellitesButton.text = Language.Get("celestBodyButton", sheet);
	}

	void setupButtonSendMessage(GameObject gameObj, GameObject parent, string nameMethod)
	{
		ButtonSendMessage _buttonSend = gameObj.GetComponent<ButtonSendMessage>();
		_buttonSend.target = parent;
		_buttonSend.message = nameMethod;
	}

	/// <summary>
	/// Arguments map one-to-one in parameter order onto the eight buttons. Each button must carry a
	/// ButtonSendMessage, and a later call replaces every target and message.
	/// </summary>
	public void ConfigureButtons(GameObject parent, string sunButtonMethod, string earthButtonMethod, string moonButtonMethod, string planetsButtonMethod, string achivementsButtonMethod, string satellitesButtonMethod, string optionsButtonMethod, string exitButtonMethod){
		setupButtonSendMessage(SunButton, parent, sunButtonMethod);
		setupButtonSendMessage(EarthButton, parent, earthButtonMethod);
		setupButtonSendMessage(MoonButton, parent, moonButtonMethod);
		setupButtonSendMessage(PlanetsButton, parent, planetsButtonMethod);
		setupButtonSendMessage(AchivementsButton, parent, achivementsButtonMethod);
		setupButtonSendMessage(SatellitesButton, parent, satellitesButtonMethod);
		setupButtonSendMessage(OptionsButton, parent, optionsButtonMethod);
		setupButtonSendMessage(ExitButton, parent, exitButtonMethod);
	}

    /// <summary>
    /// Toggles only the six title objects; the buttons themselves stay visible and clickable.
    /// </summary>
    public void showLabels(bool show)
    {
        SunTitle.SetActive(show);
        EarthTitle.SetActive(show);
        PlanetsTitle.SetActive(show);
        MoonTitle.SetActive(show);
        AchivementsTitle.SetActive(show);
        SatellitesTitle.SetActive(show);
    }

    /// <summary>
    /// Toggles the BoxCollider on seven buttons, so each of them must have one. ExitButton is not
    /// in the list, so its collider keeps whatever state it had.
    /// </summary>
    public void BlockButtons(bool block)
    {
        SunButton.GetComponent<BoxCollider>().enabled = !block;
        EarthButton.GetComponent<BoxCollider>().enabled = !block;
        MoonButton.GetComponent<BoxCollider>().enabled = !block;
        PlanetsButton.GetComponent<BoxCollider>().enabled = !block;
        AchivementsButton.GetComponent<BoxCollider>().enabled = !block;
        SatellitesButton.GetComponent<BoxCollider>().enabled = !block;
        OptionsButton.GetComponent<BoxCollider>().enabled = !block;
    }
}
