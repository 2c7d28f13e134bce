using UnityEngine;

public class MenuOptionsSectionsGUI : Gui
{
	[Header("Menu Options")]
	public ButtonSendMessage BackButton;

	// Earth menu options
	[Header("Menu Earth Options")]
	public GameObject MenuEarthOptions;
	public ButtonSendMessage EarthOption;
	public ButtonSendMessage LayersOption;
	public ButtonSendMessage DayNightOption;
	public ButtonSendMessage SeasonsOption;
    public ButtonSendMessage GalacticMapOption;

	// Moon menu options
	[Header("Menu Moon Options")]
	public GameObject MenuMoonOptions;
	public ButtonSendMessage MoonOption;
	public ButtonSendMessage PhasesOption;
	public ButtonSendMessage TidesOption;
	public ButtonSendMessage EclipsesOption;	

	// Stars menu options
	[Header("Menu Stars Options")]
	public GameObject MenuStarsOptions;
	public ButtonSendMessage SunOption;
	public ButtonSendMessage OrbitsOption;

	// Planets menu options
	[Header("Menu Planets Options")]
	public GameObject MenuPlanetsOptions;
	public ButtonSendMessage PlanetsOption;
	public ButtonSendMessage CompareOption;

	/// <summary>
	/// Anchors the panel to the UI root with all four offsets at zero, then hides it so it stays
	/// invisible until show is called.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		this.GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject), 0, 0, 0, 0);
		this.hide();

	}
	public override void show()
	{
		base.show();
		MenuEarthOptions.SetActive(false);
	}
	/// <summary>
	/// Switches off all four group containers; the panel itself and the back button stay as they
	/// are.
	/// </summary>
	public void HideAllMenu()
	{
		this.HideEarthMenu();
		this.HideMoonMenu();
		this.HideStarsMenu();
		this.HidePlanetsMenu();
	}
	public override void hide()
	{
		base.hide();
	}
	public override void refresh()
	{
		base.refresh();
	}

	/// <summary>
	/// Sets only the back button; each option group has its own Configure* method with the same
	/// target/message pattern.
	/// </summary>
	public void ConfigureButtons(GameObject parent, string backButtonMethod){
		BackButton.target = parent;
		BackButton.message = backButtonMethod;
	}

	/// <summary>
	/// All five Earth buttons share one target and each gets its own method name, matched to the
	/// parameters in order.
	/// </summary>
	public void ConfigureEarthButtons(GameObject parent, string earthOptionMethod, string layersOptionMethod, string dayNightOptionMethod, string seasonsOptionMethod, string galacticMapMethod){
		EarthOption.target = parent;
		EarthOption.message = earthOptionMethod;
		LayersOption.target = parent;
		LayersOption.message = layersOptionMethod;
		DayNightOption.target = parent;
		DayNightOption.message = dayNightOptionMethod;
		SeasonsOption.target = parent;
		SeasonsOption.message = seasonsOptionMethod;
        GalacticMapOption.target = parent;
        GalacticMapOption.message = galacticMapMethod;
    }
	public void ShowEarthMenu(){
		this.MenuEarthOptions.SetActive(true);
	}

	public void HideEarthMenu(){
		this.MenuEarthOptions.SetActive(false);
	}

	/// <summary>
	/// Each button needs a child named "Label" holding a UILabel; if Transform.FindChild finds none
	/// it returns null and the chain throws. Keys come from three different tables ("Names",
	/// "Earth_Menu", "SolarySystemGeneral"). Neither show nor refresh calls this, so the caller
	/// must run it whenever the language changes.
	/// </summary>
	public void SetupTitleEarth( ){
		EarthOption.transform.FindChild("Label").GetComponent<UILabel>().text = (Language.Get("earthname", "Names")).ToUpper();
		LayersOption.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Get("layerstitle", "Earth_Menu").ToUpper();
		DayNightOption.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Get("daynighttitle", "Earth_Menu").ToUpper();
		SeasonsOption.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Get("seasonstitle", "Earth_Menu").ToUpper();
		GalacticMapOption.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Get("titleGalacticMap", "SolarySystemGeneral").ToUpper();
	}

	/// <summary>
	/// Same wiring pattern as the Earth group, here for the four Moon buttons.
	/// </summary>
	public void ConfigureMoonButtons(GameObject parent, string moonOptionMethod, string phasesOptionMethod, string tidesOptionMethod, string eclipsesOptionMethod){
		MoonOption.target = parent;
		MoonOption.message = moonOptionMethod;
		PhasesOption.target = parent;
		PhasesOption.message = phasesOptionMethod;
		TidesOption.target = parent;
		TidesOption.message = tidesOptionMethod;
		EclipsesOption.target = parent;
		EclipsesOption.message = eclipsesOptionMethod;
	}
	public void ShowMoonMenu(){
		this.MenuMoonOptions.SetActive(true);
	}

	public void HideMoonMenu(){
		this.MenuMoonOptions.SetActive(false);
	}

	/// <summary>
	/// Same label lookup as SetupTitleEarth; the Moon button's text comes from "Names" and the
	/// other three from "Moon_Menu".
	/// </summary>
	public void SetupTitleMoon( ){
		MoonOption.transform.FindChild("Label").GetComponent<UILabel>().text = (Language.Get("moonname", "Names")).ToUpper();
		PhasesOption.transform.FindChild("Label").GetComponent<UILabel>().text = (Language.Get("moonphasestitle", "Moon_Menu")).ToUpper();
		TidesOption.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Get("moontidestitle", "Moon_Menu").ToUpper();
		EclipsesOption.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Get("eclipsetitle", "Moon_Menu").ToUpper();
	}

	/// <summary>
	/// The first method name goes to SunOption, even though the parameter is called
	/// starsOptionMethod.
	/// </summary>
	public void ConfigureStarsButtons(GameObject parent, string starsOptionMethod, string orbitsOptionMethod){
		SunOption.target = parent;
		SunOption.message = starsOptionMethod;
		OrbitsOption.target = parent;
		OrbitsOption.message = orbitsOptionMethod;
	}
	public void ShowStarsMenu(){
		this.MenuStarsOptions.SetActive(true);
	}

	public void HideStarsMenu(){
		this.MenuStarsOptions.SetActive(false);
	}

	/// <summary>
	/// Both Stars labels read from the "Names" table.
	/// </summary>
	public void SetupTitleStars( ){
		SunOption.transform.FindChild("Label").GetComponent<UILabel>().text = (Language.Get("sunname", "Names")).ToUpper();
		OrbitsOption.transform.FindChild("Label").GetComponent<UILabel>().text = (Language.Get("orbitname", "Names")).ToUpper();
	}
	
	/// <summary>
	/// Wires the two Planets buttons to the same target with separate method names.
	/// </summary>
	public void ConfigurePlanetsButtons(GameObject parent, string planetsOptionMethod, string compareOptionMethod){
		PlanetsOption.target = parent;
		PlanetsOption.message = planetsOptionMethod;
		CompareOption.target = parent;
		CompareOption.message = compareOptionMethod;
	}
	public void ShowPlanetsMenu(){
		this.MenuPlanetsOptions.SetActive(true);
	}

	public void HidePlanetsMenu(){
		this.MenuPlanetsOptions.SetActive(false);
	}

	/// <summary>
	/// Both Planets labels read from the "SolarySystemGeneral" table and are upper-cased like the
	/// other groups.
	/// </summary>
	public void SetupTitlePlanets( ){
		PlanetsOption.transform.FindChild("Label").GetComponent<UILabel>().text = (Language.Get("planetsButton", "SolarySystemGeneral")).ToUpper();
		CompareOption.transform.FindChild("Label").GetComponent<UILabel>().text = (Language.Get("titleCompare", "SolarySystemGeneral")).ToUpper();
	}
}
