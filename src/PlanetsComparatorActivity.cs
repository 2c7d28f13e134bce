/*
 * Shows two celestial bodies side by side at sizes proportional to their radii. Awake finds the
 * GUI panel and starts a coroutine that, a few frames later, maps both comparison surfaces into
 * world space, sets the size of the bigger body, and builds backing planes and a light under one
 * parent. ManageCompareLeft and ManageCompareRight place a body on one side, and once both sides
 * hold one, compare rescales the pair. The drag methods hide a body while it is dragged and
 * restore or remove it on release. init and finish open and close the screen, destroying any
 * placed bodies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlanetsComparatorActivity : Activity
{
    #region Static and constants vars

    /// <summary>
    /// Cache for the singleton, passed by reference to Activity.getInstanceFromParent by the
    /// instance property.
    /// </summary>
    protected static Activity _instance;
    
    #endregion

    #region Private declarations

    private PlanetsComparatorGUI _planetsComparatorGUI;
    /// <summary>
    /// World scale given to the larger of the two bodies, with the smaller one scaled down from it.
    /// It stays 1.0 until initComparator has measured the GUI surface.
    /// </summary>
    private float _relativeScaleBiggerCB = 1.0f;
    private Camera _nguiCamera;
    /// <summary>
    /// World-space centres of the two GUI surfaces, worked out in initComparator. Bodies are placed
    /// at these x and y with z 0.
    /// </summary>
    private Vector3 _leftSidePosition;
    private Vector3 _rigthSidePosition;
    /// <summary>
    /// True while a body is placed on that side. compare only runs when both are set.
    /// </summary>
    private bool _isObjectLeftSide;
    private bool _isObjectRigthSide;
    private GameObject _celestBodyLeftSide;
    private GameObject _celestBodyRigthSide;
    /// <summary>
    /// Celestial IDs for SolarSystemData lookups and for instancePlanet, kept so compare can read
    /// the radius of both sides.
    /// </summary>
    private string _keyLeftSide = string.Empty;
    private string _keyRightSide = string.Empty;
    /// <summary>
    /// Parent of the backing planes and the light, so init and finish can show or hide them with
    /// one SetActive call.
    /// </summary>
    private GameObject _comparatorObject;
    /// <summary>
    /// Which surface is being dragged. StartDragCompareSurface sets at most one, and the release
    /// and drag handlers read them to choose a side.
    /// </summary>
    private bool _isDragggingLeftSide;
    private bool _isDragggingRightSide;

    private GameObject _planeComparatorLeftSide;
    private GameObject _planeComparatorRightSide;

    #endregion

    #region Properties
    public static PlanetsComparatorActivity instance
    {
        get
        {
            // Resolves the instance through the parent Activity, using the cached _instance field.
            return (PlanetsComparatorActivity)Activity.getInstanceFromParent("PlanetsComparatorActivity", ref _instance);
        }
    }

    public bool IsObjectLeftSide
    {
        get
        {
            return _isObjectLeftSide;
        }
    }

    public bool IsObjectRigthSide
    {
        get
        {
            return _isObjectRigthSide;
        }
    }

    #endregion

    #region Public Mehods
    void Awake()
    {
        // The panel is found by its full hierarchy path, and its back button is routed to
        // backButtonMethod on this object by name.
        _planetsComparatorGUI = GameObject.Find("/UI Root/Camera/PlanetsComparatorPanel").GetComponent<PlanetsComparatorGUI>();
        _planetsComparatorGUI.ConfigureButtons(gameObject, "backButtonMethod");
        _nguiCamera = GameObject.Find("/UI Root/Camera").camera;

        // Started by name, so the surface measurements arrive a few frames after Awake rather than
        // right away.
        StartCoroutine("initComparator");
    }

    public override bool init()
    {
        if (!base.init()) return false;
        // Routes the manager's back request to this screen's back handler while it is open. finish
        // clears it again.
        ActivityManager.getInstance().OnBackRequestTrigger = backButtonMethod;
        _isObjectLeftSide = false;
        _isObjectRigthSide = false;
        _isDragggingLeftSide = false;
        _isDragggingRightSide = false;

        _planetsComparatorGUI.show();

        _planetsComparatorGUI.setPlanetsNames();

        // The object is null if init runs before initComparator has created it, so there is
        // nothing to re-enable in that case.
        if (_comparatorObject != null)
        {
            _comparatorObject.SetActive(true);
        }

        // Places the orthographic camera at z -27 looking along +z. Bodies at z 0 and planes at z
        // 15 therefore sit in front of the camera, with the planes behind the bodies.
        Main.EnableOrthograpicCamera(new Vector3(0, 0, -27.0f), Quaternion.identity, 12);
        unfreeze();
        setState = State.OPENED;
        return true;
    }

    public override bool finish()
    {
        if (!base.finish()) return false;
        ActivityManager.getInstance().OnBackRequestTrigger = null;
        if (_comparatorObject != null)
        {
            _comparatorObject.SetActive(false);
        }

        // Both bodies are destroyed and their fields nulled, so the next visit starts with empty
        // surfaces. UnloadUnusedAssets then runs after the destroys.
        if (_celestBodyLeftSide != null)
        {
            Destroy(_celestBodyLeftSide);
            _celestBodyLeftSide = null;
        }

        if (_celestBodyRigthSide != null)
        {
            Destroy(_celestBodyRigthSide);
            _celestBodyRigthSide = null;
        }
        Resources.UnloadUnusedAssets();

        _planetsComparatorGUI.hide();
        freeze();
        setState = State.CLOSED;
        return true;
    }
    #endregion

    #region Local Methods
    private void backButtonMethod()
    {
        // Plays the back sound, closes this screen, then opens the planets menu section.
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back);
        finish();
        MenuOptionSectionsActivity.instance.InitMenu(MenuOptionSectionsActivity.TYPESECTION.PLANETS_MENU);
    }

    private IEnumerator initComparator()
    {
        // Waits three end-of-frames before reading the GUI surface's size and position, so those
        // values are taken after the panel has run for several frames.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // The surface's drawn size is divided by 424 to get the scale for the bigger body. For
        // example, a drawingDimensions magnitude of 848 gives 2.0.
        _relativeScaleBiggerCB = _planetsComparatorGUI.surfaceLeft.drawingDimensions.magnitude / 424;
        // Each surface is mapped from the NGUI camera to screen coordinates, then from the screen
        // into the main camera's world space, so 3D objects line up with the 2D surfaces.
        Vector3 leftScreenPoint = _nguiCamera.WorldToScreenPoint(_planetsComparatorGUI.surfaceLeft.transform.position);
        Vector3 rightScreenPoint = _nguiCamera.WorldToScreenPoint(_planetsComparatorGUI.surfaceRigth.transform.position);        
        _leftSidePosition = Camera.main.ScreenToWorldPoint(leftScreenPoint);
        _rigthSidePosition = Camera.main.ScreenToWorldPoint(rightScreenPoint);
        _isObjectLeftSide = false;
        _isObjectRigthSide = false;

        _comparatorObject = new GameObject("comparatorObject");

        // The planes are placed at z 15, behind the bodies at z 0 as seen from the camera at z
        // -27.
        _planeComparatorLeftSide = Instantiate(Resources.Load("Others/planeComparator"), new Vector3(_leftSidePosition.x, _leftSidePosition.y,15), Quaternion.identity) as GameObject;
        _planeComparatorRightSide  = Instantiate(Resources.Load("Others/planeComparator"), new Vector3(_rigthSidePosition.x, _rigthSidePosition.y, 15), Quaternion.identity) as GameObject;

        // Both planes use the left plane's prefab x scale times the measured ratio. Their depth is
        // kept at 0.2.
        float scalePlanet = _planeComparatorLeftSide.transform.localScale.x * _relativeScaleBiggerCB;
        _planeComparatorLeftSide.transform.localScale = new Vector3(scalePlanet,scalePlanet,0.2f);
        _planeComparatorRightSide.transform.localScale = new Vector3(scalePlanet, scalePlanet, 0.2f);

        GameObject light = Instantiate(Resources.Load("Others/ligthComparator")) as GameObject;

        light.transform.parent = _comparatorObject.transform;
        _planeComparatorLeftSide.transform.parent = _comparatorObject.transform;
        _planeComparatorRightSide.transform.parent = _comparatorObject.transform;
    }

    /// <summary>
    /// The body with the larger RadiusComparedToEarthKM gets the full _relativeScaleBiggerCB, and
    /// the other gets its radius ratio times that scale. For example, with A = 11.2, B = 1 and a
    /// scale of 2, left becomes 2 and right becomes 2 × 1 / 11.2 ≈ 0.179. Equal radii take the else
    /// branch, and both end up at full scale.
    /// </summary>
    private void compare(string keyA, string keyB)
    {
        float resultA = SolarSystemData.GetCelestByID(keyA).RadiusComparedToEarthKM;
        float resultB = SolarSystemData.GetCelestByID(keyB).RadiusComparedToEarthKM;
        if (resultA > resultB)
        {
            float resultCompared = (resultB * _relativeScaleBiggerCB) / resultA;
            _celestBodyLeftSide.transform.localScale = new Vector3(_relativeScaleBiggerCB, _relativeScaleBiggerCB, _relativeScaleBiggerCB);
            _celestBodyRigthSide.transform.localScale = new Vector3(resultCompared, resultCompared, resultCompared);
        }
        else
        {
            float resultCompared = (resultA * _relativeScaleBiggerCB) / resultB;
            _celestBodyRigthSide.transform.localScale = new Vector3(_relativeScaleBiggerCB, _relativeScaleBiggerCB, _relativeScaleBiggerCB);
            _celestBodyLeftSide.transform.localScale = new Vector3(resultCompared, resultCompared, resultCompared);
            
        }
    }

    /// <summary>
    /// Clones the prefab that MenuPlanetsActivity holds for the given ID at the given position. Any
    /// key not in the switch leaves the result null.
    /// </summary>
    private GameObject instancePlanet(string keyCelestBody, Vector3 position)
    {
        GameObject celestBody = null;
        switch (keyCelestBody)
        {
                    #region solarsystem and planets
            case "earth":
                celestBody = Instantiate(MenuPlanetsActivity.instance.EarthResourceComp, position, Quaternion.identity) as GameObject;
                break;
            case "jupiter":
                celestBody = Instantiate(MenuPlanetsActivity.instance.JupiterResource, position, Quaternion.identity) as GameObject;
                break;
            case "mars":
                celestBody = Instantiate(MenuPlanetsActivity.instance.MarsResource, position, Quaternion.identity) as GameObject;
                break;
            case "mercury":
                celestBody = Instantiate(MenuPlanetsActivity.instance.MercuryResource, position, Quaternion.identity) as GameObject;
                break;
            case "moon":
                celestBody = Instantiate(MenuPlanetsActivity.instance.MoonResource, position, Quaternion.identity) as GameObject;
                break;
            case "neptune":
                celestBody = Instantiate(MenuPlanetsActivity.instance.NeptuneResource, position, Quaternion.identity) as GameObject;
                break;
            case "saturn":
                celestBody = Instantiate(MenuPlanetsActivity.instance.SaturnResource, position, Quaternion.identity) as GameObject;
                break;
            case "sun":
                celestBody = Instantiate(MenuPlanetsActivity.instance.SunResource, position, Quaternion.identity) as GameObject;
                break;
            case "uranus":
                celestBody = Instantiate(MenuPlanetsActivity.instance.UranusResource, position, Quaternion.identity) as GameObject;
                break;
            case "venus":
                celestBody = Instantiate(MenuPlanetsActivity.instance.VenusResource, position, Quaternion.identity) as GameObject;
                break;
                    #endregion
               
        }
        return celestBody;
    }

    /// <summary>
    /// Adjusts a freshly cloned body for the comparison view. It hides the "misc" child under
    /// "planet" and the ring of saturn or uranus, and for venus it sets the automatic rotation to
    /// LEFT.
    /// </summary>
    private void manageExceptionsCompare(string key, GameObject parent)
    {
        Transform planet = parent.transform.FindChild("planet");

        if (planet != null)
        {
            Transform misc = planet.FindChild("misc");
            if (misc != null)
            {
                misc.gameObject.SetActive(false);
            }

            if (key == "saturn")
            {
                Transform ringSaturnSearch = planet.FindChildByName("ringSaturn");
                GameObject ringSaturn = ringSaturnSearch.gameObject;
                ringSaturn.SetActive(false);
            }

            if (key == "uranus")
            {
                Transform ringUranusSearch = planet.FindChildByName("ringUranus");
                GameObject ringUranus = ringUranusSearch.gameObject;
                ringUranus.SetActive(false);
            }    
        }

        if (key == "venus")
        {
            CelestInteraction celestInteraction = parent.GetComponent<CelestInteraction>();
            celestInteraction.AutomaticRotationYDirection = CelestInteraction.rotationDirection.LEFT;
        }
    }

    #endregion

    #region Manage Drag
    /// <summary>
    /// Hides the drag indicator pair of whichever side is being dragged. The left side is checked
    /// first, and the right is hidden only when the left is not being dragged.
    /// </summary>
    public void StartDragItem()
    {
        if (_isDragggingLeftSide)
        {
            _planetsComparatorGUI.ItemLeftDragKid1.SetActive(false);
            _planetsComparatorGUI.ItemLeftDragKid2.SetActive(false);            
        }
        else if(_isDragggingRightSide)
        {
            _planetsComparatorGUI.ItemRightDragKid1.SetActive(false);
            _planetsComparatorGUI.ItemRightDragKid2.SetActive(false);            
        }
    }

    /// <summary>
    /// Marks only the named surface as dragged and hides its body and indicators while the drag
    /// lasts. Any other name changes nothing.
    /// </summary>
    public void StartDragCompareSurface(string surfaceName)
    {
        if (surfaceName == "surfaceLeft")
        {
            _isDragggingLeftSide = true;
            _isDragggingRightSide = false;
            
            _planetsComparatorGUI.ItemLeftDragKid1.SetActive(false);
            _planetsComparatorGUI.ItemLeftDragKid2.SetActive(false);

            _celestBodyLeftSide.SetActive(false);
        }
        else if (surfaceName == "surfaceRigth")
        {
            _isDragggingLeftSide = false;
            _isDragggingRightSide = true;
            
            _planetsComparatorGUI.ItemRightDragKid1.SetActive(false);
            _planetsComparatorGUI.ItemRightDragKid2.SetActive(false);

            _celestBodyRigthSide.SetActive(false);
        }

    }

    /// <summary>
    /// A drop back onto the same surface that was dragged shows the body again and restores its
    /// label.
    /// </summary>
    public void ReleaseDragCompareSurface(GameObject otherSurfaceRelease)
    {
        bool noObjectsSurfaces = false;

        // A null target, or a drop on any other object, counts as dragging the body off its
        // surface.
        if (otherSurfaceRelease != null)
        {
            if (otherSurfaceRelease.name == "surfaceLeft" && _isDragggingLeftSide)
            {
                noObjectsSurfaces = false;
                _celestBodyLeftSide.SetActive(true);
                _planetsComparatorGUI.setLabelSurfaceLeft(SolarSystemData.GetCelestByID(_keyLeftSide).NameCelestBody);
            }
            else if (otherSurfaceRelease.name == "surfaceRigth" && _isDragggingRightSide)
            {
                noObjectsSurfaces = false;
                _celestBodyRigthSide.SetActive(true);
                _planetsComparatorGUI.setLabelSurfaceRigth(SolarSystemData.GetCelestByID(_keyRightSide).NameCelestBody);
            }
            else
            {
                noObjectsSurfaces = true;
            }
        }
        else
        {
            noObjectsSurfaces = true;
        }

        // The dragged side's body is destroyed, its flag cleared and its label emptied, so that
        // side is empty again.
        if (noObjectsSurfaces)
        {
            if (_isDragggingLeftSide)
            {
                if (_celestBodyLeftSide != null)
                {
                    Destroy(_celestBodyLeftSide);
                    _celestBodyLeftSide = null;
                    _isObjectLeftSide = false;
                    _planetsComparatorGUI.setLabelSurfaceLeft(string.Empty);
                }
            }
            else if (_isDragggingRightSide)
            {
                if (_isObjectRigthSide)
                {
                    Destroy(_celestBodyRigthSide);
                    _celestBodyRigthSide = null;
                    _isObjectRigthSide = false;
                    _planetsComparatorGUI.setLabelSurfaceRigth(string.Empty);
                }
            }
        }

        // Both drag flags are cleared and the dragged side's indicators hidden whatever the drop
        // outcome was, ending the drag.
        if (_isDragggingLeftSide)
        {
            _isDragggingLeftSide = false;
            _isDragggingRightSide = false;

            _planetsComparatorGUI.ItemLeftDragKid1.SetActive(false);
            _planetsComparatorGUI.ItemLeftDragKid2.SetActive(false);            
        }
        else if (_isDragggingRightSide)
        {
            _isDragggingLeftSide = false;
            _isDragggingRightSide = false;

            _planetsComparatorGUI.ItemRightDragKid1.SetActive(false);
            _planetsComparatorGUI.ItemRightDragKid2.SetActive(false);            
        }
    }
    #endregion

    #region Manage Compare
    /// <summary>
    /// Replaces any body already on the left with a new clone of the chosen body, shown at full
    /// scale until compare runs.
    /// </summary>
    public void ManageCompareLeft(string keyCelestBody)
    {
        if (_isObjectLeftSide)
        {
            if (_celestBodyLeftSide != null)
            {
                Destroy(_celestBodyLeftSide);
                _celestBodyLeftSide = null;
            }
        }

        _keyLeftSide = keyCelestBody;
        _celestBodyLeftSide = instancePlanet(_keyLeftSide, new Vector3(_leftSidePosition.x, _leftSidePosition.y, 0.0f));
        _celestBodyLeftSide.transform.localScale = new Vector3(_relativeScaleBiggerCB, _relativeScaleBiggerCB, _relativeScaleBiggerCB);
        // The body's own "lights" child is switched off, and zooming through CelestInteraction is
        // blocked.
        _celestBodyLeftSide.transform.FindChild("lights").gameObject.SetActive(false);
        _celestBodyLeftSide.GetComponent<CelestInteraction>().BlockZoom = true;
        manageExceptionsCompare(keyCelestBody, _celestBodyLeftSide);

        _planetsComparatorGUI.ChangeLeftItemDragComp(keyCelestBody);

        // The left surface's drop option is set to SUN for the sun and to PLANET for any other
        // key.
        if (keyCelestBody == "sun")
        {
            _planetsComparatorGUI.DragDropLeftComparatorSurface.Option = (int)PlanetsComparatorGUI.DROP_OPTION.SUN;
        }
        else
        {
            _planetsComparatorGUI.DragDropLeftComparatorSurface.Option = (int)PlanetsComparatorGUI.DROP_OPTION.PLANET;
        }

        _isDragggingLeftSide = false;
        _isObjectLeftSide = true;

        _planetsComparatorGUI.setLabelSurfaceLeft(SolarSystemData.GetCelestByID(_keyLeftSide).NameCelestBody);
        // Once both sides hold a body, both are rescaled relative to each other.
        if (_isObjectLeftSide && _isObjectRigthSide)
        {
            compare(_keyLeftSide, _keyRightSide);
        }
    }

    /// <summary>
    /// Same sequence as ManageCompareLeft for the right surface. Here the old body is destroyed
    /// based on _isObjectRigthSide alone, and manageExceptionsCompare runs after the drop option is
    /// set.
    /// </summary>
    public void ManageCompareRight(string keyCelestBody)
    {
        if (_isObjectRigthSide)
        {
            Destroy(_celestBodyRigthSide);
            _celestBodyRigthSide = null;
        }

        _keyRightSide = keyCelestBody;
        _celestBodyRigthSide = instancePlanet(_keyRightSide, new Vector3(_rigthSidePosition.x, _rigthSidePosition.y, 0.0f));
        _celestBodyRigthSide.transform.localScale = new Vector3(_relativeScaleBiggerCB, _relativeScaleBiggerCB, _relativeScaleBiggerCB);
        _celestBodyRigthSide.transform.FindChild("lights").gameObject.SetActive(false);
        _celestBodyRigthSide.GetComponent<CelestInteraction>().BlockZoom = true;
        

        _planetsComparatorGUI.ChangeRightItemDragComp(keyCelestBody);

        if (keyCelestBody == "sun")
        {
            _planetsComparatorGUI.DragDropRightComparatorSurface.Option = (int)PlanetsComparatorGUI.DROP_OPTION.SUN;
        }
        else
        {
            _planetsComparatorGUI.DragDropRightComparatorSurface.Option = (int)PlanetsComparatorGUI.DROP_OPTION.PLANET;
        }

        _isDragggingLeftSide = false;
        manageExceptionsCompare(keyCelestBody, _celestBodyRigthSide);
        _planetsComparatorGUI.setLabelSurfaceRigth(SolarSystemData.GetCelestByID(_keyRightSide).NameCelestBody);
        _isObjectRigthSide = true;

        // Rescales both sides once a body is placed on each.
        if (_isObjectLeftSide && _isObjectRigthSide)
        {
            compare(_keyLeftSide, _keyRightSide);
        }
    }
    #endregion
}
