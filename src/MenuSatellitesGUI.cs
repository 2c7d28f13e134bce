/*
 * Builds a satellites menu with five category buttons, each paired with a separate title object,
 * plus a bar holding back and tip buttons. ConfigureButtons points each button and its title at
 * the same parent method, so pressing either one has the same effect. Awake caches each category's
 * title label by a two-level name lookup, and refresh refills them from the "Satellits" table.
 * PressButton colors one bar button as pressed after resetting both.
 */
using UnityEngine;

public class MenuSatellitesGUI : Gui
{	
	public GameObject BarMenu;
	public GameObject BackBarButton;	
	public GameObject TipBarButton;
		
	/// <summary>
	/// Container for the category buttons; unlike BarMenu, it has no show/hide method here.
	/// </summary>
	public GameObject SatellitesMenu;
	public GameObject NaturalSatelliteButton;	
	public GameObject NaturalSatelliteTitle;	
	private UILabel LabelTitleNaturalSatellites;
	public GameObject ArtificialSatelliteButton;	
	public GameObject ArtificialSatelliteTitle;	
	private UILabel LabelTitleArtificialSatellites;
	public GameObject CometButton;
	public GameObject CometTitle;	
	private UILabel LabelTitleComet;
	public GameObject AsteroidButton;
	public GameObject AsteroidTitle;	
	private UILabel LabelTitleAsteroid;
	public GameObject MeteroidButton;
	public GameObject MeteroidTitle;	
	private UILabel LabelTitleMeteroid;

	
	protected override void Awake()
	{
		base.Awake();		
		this.GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject), 0, 0, 0, 0);

		// Each button needs a child title object containing a named label, for example
		// "TitleComet" then "LabelTitleComet"; the meteroid button looks up
		// "TitleMeteoroid"/"LabelTitleMeteoroid".
		this.LabelTitleNaturalSatellites = this.NaturalSatelliteButton.transform.FindChildByName("TitleNaturalSatellite").transform.FindChildByName("LabelTitleNaturalSatellite").GetComponent<UILabel>();
		this.LabelTitleArtificialSatellites = this.ArtificialSatelliteButton.transform.FindChildByName("TitleArtificialSatellite").transform.FindChildByName("LabelTitleArtificialSatellite").GetComponent<UILabel>();
		this.LabelTitleComet = this.CometButton.transform.FindChildByName("TitleComet").transform.FindChildByName("LabelTitleComet").GetComponent<UILabel>();
		this.LabelTitleAsteroid = this.AsteroidButton.transform.FindChildByName("TitleAsteroid").transform.FindChildByName("LabelTitleAsteroid").GetComponent<UILabel>();
		this.LabelTitleMeteroid = this.MeteroidButton.transform.FindChildByName("TitleMeteoroid").transform.FindChildByName("LabelTitleMeteoroid").GetComponent<UILabel>();
	}
	public override void show()
	{
		base.show();
	}
	public override void hide()
	{
		base.hide();		
	}
	/// <summary>
	/// Titles are written only here, not in Awake or show, so the labels keep their scene text
	/// until the first refresh.
	/// </summary>
	public override void refresh()
	{
		base.refresh();
		this.setupTitles();
	}

	/// <summary>
	/// All five keys come from the "Satellits" table, and the text is used as returned, without
	/// upper-casing.
	/// </summary>
	private void setupTitles(){
		LabelTitleNaturalSatellites.text = Language.Get("satnattitle","Satellits");
		LabelTitleArtificialSatellites.text = Language.Get("satarttitle","Satellits");
		LabelTitleComet.text = Language.Get("comettitle","Satellits");	
		LabelTitleAsteroid.text = Language.Get("asteroidtitle","Satellits");
		LabelTitleMeteroid.text = Language.Get("meteoroidtitle","Satellits");
	}

	/// <summary>
	/// Requires each passed GameObject, title objects included, to carry a ButtonSendMessage
	/// component.
	/// </summary>
	private void setupButtonSendMessage(GameObject gameObj, GameObject parent, string nameMethod){
		ButtonSendMessage button = gameObj.GetComponent<ButtonSendMessage>();
		button.target = parent;
		button.message = nameMethod;
	}

	public void ConfigureButtons(GameObject parent, 
				 string naturalSatelliteButtonMethod, 
				 string artificialSatelliteButtonMethod,
				 string cometButtonMethod,
				 string asteroidButtonMethod,
				 string meteroidButtonMethod,
				 string backButtonMethod,
				 string tipButtonMethod){
		
		this.setupButtonSendMessage(this.BackBarButton, parent, backButtonMethod);
		this.setupButtonSendMessage(NaturalSatelliteButton, parent, naturalSatelliteButtonMethod);
		this.setupButtonSendMessage(ArtificialSatelliteButton, parent, artificialSatelliteButtonMethod);
		this.setupButtonSendMessage(CometButton, parent, cometButtonMethod);		
		this.setupButtonSendMessage(AsteroidButton, parent, asteroidButtonMethod);
		this.setupButtonSendMessage(MeteroidButton, parent, meteroidButtonMethod);
		this.setupButtonSendMessage(this.TipBarButton, parent, tipButtonMethod);

		// Title objects receive the same method names as their buttons, so either one opens the
		// same category.
		this.setupButtonSendMessage(NaturalSatelliteTitle, parent, naturalSatelliteButtonMethod);
		this.setupButtonSendMessage(ArtificialSatelliteTitle, parent, artificialSatelliteButtonMethod);
		this.setupButtonSendMessage(CometTitle, parent, cometButtonMethod);		
		this.setupButtonSendMessage(AsteroidTitle, parent, asteroidButtonMethod);
		this.setupButtonSendMessage(MeteroidTitle, parent, meteroidButtonMethod);
	}

	/// <summary>
	/// Shows or hides the whole bar holding the back and tip buttons.
	/// </summary>
	public void ShowBarMenu(bool show){
		this.BarMenu.SetActive(show);
	}

	private void switchColorBarButton(GameObject button, Color32 colorSwitch){
		UISprite sprite = button.GetComponent<UISprite>();
		sprite.color = colorSwitch;
	}

	/// <summary>
	/// Both bar buttons are returned to the same fixed opaque color before any highlight is
	/// applied.
	/// </summary>
	private void resetAllBarButtons(){
		Color32 colorReset = new Color32(7,45,64,255);
		this.switchColorBarButton(this.BackBarButton, colorReset );
		this.switchColorBarButton(this.TipBarButton, colorReset );
	}

	/// <summary>
	/// Reset first, then highlight the chosen button in a different fixed opaque color. Any value
	/// other than Back or Tip leaves both buttons in the reset color.
	/// </summary>
	public void PressButton(MenuSatellitesActivity.SatellitesBarMenuButton tButton){
		this.resetAllBarButtons();
		
		Color32 colorSwitch = new Color32(62,168,221,255);
		switch(tButton){
			case MenuSatellitesActivity.SatellitesBarMenuButton.Back:
				this.switchColorBarButton(this.BackBarButton, colorSwitch);
				break;
			case MenuSatellitesActivity.SatellitesBarMenuButton.Tip:
				this.switchColorBarButton(this.TipBarButton, colorSwitch);
				break;
		}
	}

	/// <summary>
	/// Shows or hides only the tip button; its color state from PressButton is left as is.
	/// </summary>
	public void ShowTipButton(bool show){
		this.TipBarButton.SetActive(show);
	}

}
