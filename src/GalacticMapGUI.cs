/*
 * Full-screen map menu with four destination buttons and a back button. Awake anchors the panel to
 * the UI root, finds each button's label through fixed child names, and hides the panel. refresh
 * writes localized names into those labels and the section title. ConfigureButtons points every
 * button at a method name on one caller-chosen object.
 */
using UnityEngine;

public class GalacticMapGUI : Gui {
    public GameObject EarthButton;
    public GameObject EarthTitle;
    /// <summary>
    /// Cached in Awake from the button's child hierarchy; the other three button labels are found
    /// the same way.
    /// </summary>
    UILabel _earthButtonLabel;

    public GameObject UniverseButton;
    public GameObject UniverseTitle;
    UILabel _universeButtonLabel;

    public GameObject MilkyWayButton;
    public GameObject MilkyWayTitle;
    UILabel _milkywayButtonLabel;

    public GameObject SolarSystemButton;
    public GameObject SolarSystemTitle;
    UILabel _solarsystemButtonLabel;

    public GameObject BackButton;

    public UILabel TitleSection;
    
    protected override void Awake()
    {
        base.Awake();
        GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject).gameObject, 0, 0, 0, 0);

        // Each lookup goes button, then title child, then label child by exact name, so these
        // names must match the scene hierarchy for every button.
        _earthButtonLabel = EarthButton.transform.FindChildByName("TitleEarth").transform.FindChildByName("LabelTitleEarth").GetComponent<UILabel>();
        _universeButtonLabel = UniverseButton.transform.FindChildByName("TitleUniverse").transform.FindChildByName("LabelTitleUniverse").GetComponent<UILabel>();
        _milkywayButtonLabel = MilkyWayButton.transform.FindChildByName("TitleMilkyWay").transform.FindChildByName("LabelTitleMilkyWay").GetComponent<UILabel>();
        _solarsystemButtonLabel = SolarSystemButton.transform.FindChildByName("TitleSolarSystem").transform.FindChildByName("LabelTitleSolarSystem").GetComponent<UILabel>();

        hide();
    }

    public override void show()
    {
        base.show();
    }

    public override void hide()
    {
        base.hide();
    }

    public override void refresh()
    {
        base.refresh();
        setupTitles();
    }

    void setupTitles()
    {
        // The four button names come from the "Names" sheet; the section title comes from a
        // different sheet and is upper-cased, while the button names keep the sheet's casing.
        _earthButtonLabel.text = Language.Get("earthname", "Names");
        _universeButtonLabel.text = Language.Get("universename", "Names");
        _milkywayButtonLabel.text = Language.Get("milkywayname", "Names");
        _solarsystemButtonLabel.text = Language.Get("solarsystemname", "Names");

        TitleSection.text = Language.Get("titleGalacticMap", "SolarySystemGeneral").ToUpper();
    }

    /// <summary>
    /// Overwrites target and message on the ButtonSendMessage already on the button, so calling
    /// ConfigureButtons again redirects all five buttons. Each button object must carry that
    /// component.
    /// </summary>
    void setupButtonSendMessage(GameObject gameObj, GameObject parent, string nameMethod)
    {
        ButtonSendMessage _buttonSend = gameObj.GetComponent<ButtonSendMessage>();
        _buttonSend.target = parent;
        _buttonSend.message = nameMethod;
    }

    public void ConfigureButtons(GameObject parent, string earthButtonMethod, string universeButtonMethod, string milkywayButtonMethod, string solarsystemButtonMethod, string backButtonMethod)
    {
        setupButtonSendMessage(EarthButton, parent, earthButtonMethod);
        setupButtonSendMessage(UniverseButton, parent, universeButtonMethod);
        setupButtonSendMessage(MilkyWayButton, parent, milkywayButtonMethod);
        setupButtonSendMessage(SolarSystemButton, parent, solarsystemButtonMethod);
        setupButtonSendMessage(BackButton, parent, backButtonMethod);

    }
}
