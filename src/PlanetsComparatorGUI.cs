/*
 * Drives the NGUI panel for comparing two celestial bodies on left and right drop surfaces. Awake
 * caches the surface title labels and each body's name label by child name, then hides the panel.
 * Each show resets the panel to empty surfaces with cleared titles and sets the localized heading.
 * setPlanetsNames fills the item labels from SolarSystemData. The Change*ItemDragComp methods turn
 * a lowercase body id into a sprite name and apply it to the first drag item on that side.
 */
using System;
using UnityEngine;

public class PlanetsComparatorGUI : Gui
{
    public enum DROP_OPTION { NONE = 0, PLANET = 1, SUN = 2 }

    public UIWidget surfaceLeft;
    private UILabel labelTitleSurfaceLeft;

    public UIWidget surfaceRigth;
    private UILabel labelTitleSurfaceRigth;

    public GameObject InteriorPlanetsPanel;
    public GameObject MercuryItem;
    private UILabel labelMercuryItem;
    public GameObject VenusItem;
    private UILabel labelVenusItem;
    public GameObject EarthItem;
    private UILabel labelEarthItem;
    public GameObject MarsItem;
    private UILabel labelMarsItem;

    public GameObject OutsidePlanetsPanel;
    public GameObject JupiterItem;
    private UILabel labelJupiterItem;
    public GameObject SaturnItem;
    private UILabel labelSaturnItem;
    public GameObject UranusItem;
    private UILabel labelUranusItem;
    public GameObject NeptuneItem;
    private UILabel labelNeptuneItem;

    public GameObject SunItem;
    private UILabel labelSunItem;

    public GameObject BackButton;
    public UILabel labeTitle;

    [Header("Surfaces DragDrop Comparator")]
    public DragDropComparatorSurface DragDropLeftComparatorSurface;
    public GameObject ItemLeftDragKid1;
    public GameObject ItemLeftDragKid2;

    public DragDropComparatorSurface DragDropRightComparatorSurface;
    public GameObject ItemRightDragKid1;
    public GameObject ItemRightDragKid2;


    protected override void Awake()
    {
        base.Awake();
        // Anchors the panel to the NGUI root with zero offsets.
        GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject), 0, 0, 0, 0);
        // Labels are found by child name once; the setters below write to these cached fields.
        labelTitleSurfaceLeft = surfaceLeft.transform.FindChildByName("labelTitleSurfaceLeft").GetComponent<UILabel>();
        labelTitleSurfaceRigth = surfaceRigth.transform.FindChildByName("labelTitleSurfaceRigth").GetComponent<UILabel>();

        labelMercuryItem = MercuryItem.transform.FindChildByName("labelTitleMercury").GetComponent<UILabel>();
        labelVenusItem = VenusItem.transform.FindChildByName("labelTitleVenus").GetComponent<UILabel>();
        labelEarthItem = EarthItem.transform.FindChildByName("labelTitleEarth").GetComponent<UILabel>();
        labelMarsItem = MarsItem.transform.FindChildByName("labelTitleMars").GetComponent<UILabel>();

        labelJupiterItem = JupiterItem.transform.FindChildByName("labelTitleJupiter").GetComponent<UILabel>();
        labelSaturnItem = SaturnItem.transform.FindChildByName("labelTitleSaturn").GetComponent<UILabel>();
        labelUranusItem = UranusItem.transform.FindChildByName("labelTitleUranus").GetComponent<UILabel>();
        labelNeptuneItem = NeptuneItem.transform.FindChildByName("labelTitleNeptune").GetComponent<UILabel>();

        labelSunItem = SunItem.transform.FindChildByName("labelTitleSun").GetComponent<UILabel>();

        // Hides after caching, so the panel starts hidden but with every label resolved.
        hide();
    }

    // AUXILIAR METHODS FOR NGUI	
    public override void show()
    {
        base.show();
        // Deactivates all four drag items so each showing starts with nothing placed on either
        // surface.
        ItemLeftDragKid1.SetActive(false);
        ItemLeftDragKid2.SetActive(false);
        ItemRightDragKid1.SetActive(false);
        ItemRightDragKid2.SetActive(false);
        labelTitleSurfaceLeft.text = string.Empty;
        labelTitleSurfaceRigth.text = string.Empty;
        // ToUpper without a culture argument uses the current culture's casing rules.
        labeTitle.text = Language.Get("titleCompare","SolarySystemGeneral").ToUpper();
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
    /// Only the back button is routed; it sends backButtonMethod to parent.
    /// </summary>
    public void ConfigureButtons(GameObject parent, string backButtonMethod)
    {
        ButtonSendMessage backButton = BackButton.GetComponent<ButtonSendMessage>();
        backButton.target = parent;
        backButton.message = backButtonMethod;
    }

    public void setPlanetsNames()
    {

        // Uses the same lowercase ids that getNameSpriteName switches on; each label shows the
        // NameCelestBody of the looked-up body.
        labelSunItem.text = SolarSystemData.GetCelestByID("sun").NameCelestBody;
        labelMercuryItem.text = SolarSystemData.GetCelestByID("mercury").NameCelestBody;
        labelVenusItem.text = SolarSystemData.GetCelestByID("venus").NameCelestBody;
        labelEarthItem.text = SolarSystemData.GetCelestByID("earth").NameCelestBody;
        labelMarsItem.text = SolarSystemData.GetCelestByID("mars").NameCelestBody;

        labelJupiterItem.text = SolarSystemData.GetCelestByID("jupiter").NameCelestBody;
        labelSaturnItem.text = SolarSystemData.GetCelestByID("saturn").NameCelestBody;
        labelUranusItem.text = SolarSystemData.GetCelestByID("uranus").NameCelestBody;
        labelNeptuneItem.text = SolarSystemData.GetCelestByID("neptune").NameCelestBody;
       
    }

    public void setLabelSurfaceLeft(string name)
    {
        // The text stays until show clears it or this is called again.
        labelTitleSurfaceLeft.text = name;
    }

    public void setLabelSurfaceRigth(string name)
    {
        labelTitleSurfaceRigth.text = name;
    }

    /// <summary>
    /// Every id maps to itself except "sun", which maps to "sol"; an id outside the listed cases
    /// returns the initial "mars".
    /// </summary>
    private string getNameSpriteName(string namePlanet)
    {
        string nameSprite = "mars";
        switch (namePlanet)
        {
            case "earth":
                nameSprite = "earth";       
                break;
            case "jupiter":
                nameSprite = "jupiter";
                break;
            case "mars":
                nameSprite = "mars";
                break;
            case "mercury":
                nameSprite = "mercury";
                break;
            case "neptune":
                nameSprite = "neptune";
                break;
            case "saturn":
                nameSprite = "saturn";
                break;
            case "sun":
                nameSprite = "sol";
                break;
            case "uranus":
                nameSprite = "uranus";
                break;
            case "venus":
                nameSprite = "venus";
                break;
        }
        return nameSprite;
    }

    public void ChangeLeftItemDragComp(string namePlanet)
    {
        string nameSprite = getNameSpriteName(namePlanet);

        // For "sun" the first left drag item keeps its current sprite.
        if (namePlanet != "sun")
        {
            ItemLeftDragKid1.GetComponent<UISprite>().spriteName = nameSprite;
        }
    }

    public void ChangeRightItemDragComp(string namePlanet)
    {
        string nameSprite = getNameSpriteName(namePlanet);

        // For "sun" the first right drag item keeps its current sprite, as on the left side.
        if (namePlanet != "sun")
        {
            ItemRightDragKid1.GetComponent<UISprite>().spriteName = nameSprite;
        }
    }

}
