/*
 * Runs the Sun section in one of two views. Stars shows a single rotating Sun prefab under an
 * orthographic camera, and Orbits shows the solar system prefab with pinch zoom and a translation
 * speed slider. init builds both prefabs and routes both info popups' open and close callbacks to
 * handleInteraction, so the active view's input is blocked while a popup is up. It then enters the
 * view named by the public OptionSelected field, which callers may set before init. AR mode is
 * entered through a coroutine check and hands the active object to SolarSystemAR. Leaving AR
 * destroys that object and rebuilds it, and finish destroys both prefabs and clears every
 * callback.
 */
using System;
using UnityEngine;

public class MenuSunActivity : Activity
{
	/// <summary>
	/// Only Stars and Orbits have cases in this class's switches; Back selects neither view.
	/// </summary>
	public enum SunBarMenuButton
	{
		Back,
		Stars,
		Orbits
	}

	public static MenuSunActivity instance
	{
		get
		{
			return Activity.getInstanceFromParent("MenuSunActivity", ref MenuSunActivity._instance) as MenuSunActivity;
		}
	}

	private void Awake()
	{
		this._infoGUI = GameObject.Find("/UI Root/Camera/InfoGUI").GetComponent<InfoGUI>();
		this._smallInfoGUI = GameObject.Find("/UI Root/Camera/SmallInfoGUI").GetComponent<SmallInfoGUI>();
		this._menuSunGUI = GameObject.Find("/UI Root/Camera/MenuSun").GetComponent<MenuSunGUI>();
		this._menuSunGUI.ConfigureButtons(base.gameObject, "infoButtonMethod", "tipButtonMethod", "backButtonMethod", "playTraslationButtonMethod", "raButtonMethod");
		this._systems = GameObject.Find("/Systems").transform;
	}

	public override bool init()
	{
		if (!base.init())
		{
			return false;
		}
		// Plain assignment replaces every other back handler instead of adding one; finish sets it
		// back to null.
		ActivityManager.getInstance().OnBackRequestTrigger = new ActivityManager.onBackRequest(this.backButtonMethod);
		// Both prefabs are built before the view switch, because initStars and initOrbits show one
		// and hide the other.
		this.instanceSolarSystem();
		this.instanceSun();
		this._menuSunGUI.show();
		// Both popups share the same pair of handlers, so opening either one blocks the current
		// view.
		this._infoGUI.OnOpenPopup = new InfoGUI.OnOpen(this.onOpenInfoGui);
		this._infoGUI.OnClosePopup = new InfoGUI.OnClose(this.onCloseInfoGui);
		this._smallInfoGUI.OnOpenPopup = new SmallInfoGUI.OnOpen(this.onOpenInfoGui);
		this._smallInfoGUI.OnClosePopup = new SmallInfoGUI.OnClose(this.onCloseInfoGui);
		switch (this.OptionSelected)
		{
		case MenuSunActivity.SunBarMenuButton.Stars:
			this.initStars();
			break;
		case MenuSunActivity.SunBarMenuButton.Orbits:
			this.initOrbits();
			break;
		}
		// Called after the view is entered, because the title it sets depends on OptionSelected.
		this.setupBarARMenu();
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
		ActivityManager.getInstance().OnBackRequestTrigger = null;
		this._menuSunGUI.hide();
		// Must run before unloadSolarSystem, because resetTraslationSlider uses
		// _solarSystemControll, which unloading sets to null.
		this.resetTraslationSlider();
		this.unloadSun();
		this.unloadSolarSystem();
		Resources.UnloadUnusedAssets();
		this._infoGUI.OnOpenPopup = null;
		this._infoGUI.OnClosePopup = null;
		this._smallInfoGUI.OnOpenPopup = null;
		this._smallInfoGUI.OnClosePopup = null;
		Resources.UnloadUnusedAssets();
		this.freeze();
		base.setState = Activity.State.CLOSED;
		return true;
	}

	private void setupBarARMenu()
	{
		switch (this.OptionSelected)
		{
		case MenuSunActivity.SunBarMenuButton.Stars:
			this._menuSunGUI.SetTitleSection(Language.Get("sunname", "Names").ToUpper(), "estrellas");
			break;
		case MenuSunActivity.SunBarMenuButton.Orbits:
			this._menuSunGUI.SetTitleSection(Language.Get("orbitstitle", "Stars_Menu").ToUpper(), "orbitasIcon");
			break;
		}
		// Mode 1 on AR-capable platforms and 2 otherwise. InitAR switches to 3, and finishRASun
		// calls this method again to restore the bar.
		if (Platform.AR())
		{
			this._menuSunGUI.switchBarRAMode1(1);
		}
		else
		{
			this._menuSunGUI.switchBarRAMode1(2);
		}
	}

	private void instanceSolarSystem()
	{
		// The null check makes repeated calls harmless. finishRASun depends on unloadSolarSystem
		// clearing the field first so that a fresh copy is built.
		if (this._solarSystem == null)
		{
			this._solarSystem = (UnityEngine.Object.Instantiate(Resources.Load("SolarSystem/SolarSystem")) as GameObject);
			this._solarSystem.transform.parent = this._systems;
			this._solarSystemControll = this._solarSystem.GetComponent<SolarSystemController>();
			this._solarSystemPichZoom = this._solarSystemControll.GetComponent<PichZoomInteraction>();
			// A new solar system always starts with pinch zoom unblocked.
			this._solarSystemPichZoom.BlockInteraction = false;
		}
	}

	private void unloadSolarSystem()
	{
		if (this._solarSystem != null)
		{
			UnityEngine.Object.Destroy(this._solarSystem);
			// The references are cleared so that the next instanceSolarSystem call builds a new
			// prefab instead of reusing a destroyed one.
			this._solarSystem = null;
			this._solarSystemControll = null;
			this._solarSystemPichZoom = null;
		}
	}

	private void instanceSun()
	{
		if (this._sun == null)
		{
			this._sun = (UnityEngine.Object.Instantiate(Resources.Load("SolarSystem/Planets/Sun"), Vector3.zero, Quaternion.identity) as GameObject);
			this._sunInteraction = this._sun.GetComponent<CelestInteraction>();
			// The starting rotation comes from SolarSystemData, looked up with _keySun.
			this._sunInteraction.OrigRotation = SolarSystemData.GetCelestByID(this._keySun).OriginalRotation;
			this._sunInteraction.IsFreeRotate = true;
			this._sunInteraction.CameraInteraction = Main.MainCameraOrthographic;
			this._sunInteraction.ChangeRotationType(CelestInteraction.rotation_type.AUTOMATIC_ROTATE_Y);
			// Init is called last, after rotation, camera and rotation type are set.
			this._sunInteraction.Init();
		}
	}

	private void unloadSun()
	{
		if (this._sun != null)
		{
			UnityEngine.Object.Destroy(this._sun);
			// Only _sun is cleared; _sunInteraction keeps pointing at the destroyed component
			// until instanceSun replaces it.
			this._sun = null;
		}
	}

	private void handleInteraction(bool block)
	{
		switch (this.OptionSelected)
		{
		case MenuSunActivity.SunBarMenuButton.Stars:
			this._sunInteraction.BlockInteraction = block;
			// Blocking also resets the Sun to automatic Y rotation. Unblocking leaves the rotation
			// type as it is.
			if (block)
			{
				this._sunInteraction.ChangeRotationType(CelestInteraction.rotation_type.AUTOMATIC_ROTATE_Y);
			}
			break;
		case MenuSunActivity.SunBarMenuButton.Orbits:
			this._solarSystemPichZoom.BlockInteraction = block;
			break;
		}
	}

	private void onOpenInfoGui()
	{
		this.handleInteraction(true);
	}

	private void onCloseInfoGui()
	{
		// In AR mode, InitAR keeps interaction blocked, so closing a popup there must not unblock
		// it.
		if (!this._menuSunGUI.RAButtonPressed)
		{
			this.handleInteraction(false);
		}
	}

	private void initStars()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0f, false, 1f);
		this.OptionSelected = MenuSunActivity.SunBarMenuButton.Stars;
		// Switching to Stars stops the orbit motion by resetting the slider and setting the
		// multiplier to 0.
		this.resetTraslationSlider();
		this._sun.SetActive(true);
		this._menuSunGUI.ShowRotationSlider(false);
		Main.EnableOrthograpicCamera(this._positionCameraSun, Quaternion.identity, 8f);
		this._solarSystem.SetActive(false);
		// The hidden solar system's pinch zoom is finished so it stops handling input.
		this._solarSystemPichZoom.Finish();
		TipsManager.GetInstance().InitTipsSection(TipsManager.SectionTip.Sun_Section);
	}

	private void initOrbits()
	{
		// Re-armed on every entry to Orbits, so the next BlockOrbitsInteraction call unblocks
		// instead of blocking.
		this._isFirstTimeInOrbits = true;
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0f, false, 1f);
		this.OptionSelected = MenuSunActivity.SunBarMenuButton.Orbits;
		this._sun.SetActive(false);
		this._menuSunGUI.ShowRotationSlider(true);
		this._solarSystem.SetActive(true);
		this._solarSystemPichZoom.Init();
		TipsManager.GetInstance().InitTipsSection(TipsManager.SectionTip.Orbits_Section);
	}

	private void infoButtonMethod()
	{
		string section = "Stars_Menu";
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0f, false, 1f);
		this._infoGUI.showDescription(true);
		if (this.OptionSelected == MenuSunActivity.SunBarMenuButton.Stars)
		{
			AchieveManager.saveSectionProgress(this._sectionType, "sun");
			this._infoGUI.setInfo(Language.Get("startitle", section), Language.Get("stardesc", section));
		}
		if (this.OptionSelected == MenuSunActivity.SunBarMenuButton.Orbits)
		{
			AchieveManager.saveSectionProgress(this._sectionType, "orbits");
			this._infoGUI.setInfo(Language.Get("orbitstitle", section), Language.Get("orbitsdesc", section));
		}
	}

	private void tipButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0f, false, 1f);
		this._smallInfoGUI.setInfo(Language.Get("tipsTitle", "SolarySystemGeneral"), TipsManager.GetInstance().GetTip(), true);
		this._smallInfoGUI.showDescription();
	}

	private void raButtonMethod()
	{
		// InitAR is reached only through the name string passed to the coroutine here.
		base.StartCoroutine(ARManager.GetInstance().CoroutineCheckARBlock(base.gameObject, "InitAR"));
	}

	private void InitAR()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0f, false, 1f);
		// The same button toggles AR: the first press sets it up, and the next press, while
		// RAButtonPressed is true, tears it down.
		if (!this._menuSunGUI.RAButtonPressed)
		{
			this._menuSunGUI.switchBarRAMode1(3);
			this._menuSunGUI.PressRAButton(true);
			this._menuSunGUI.HideTitleSection();
			// The back bar button is hidden in AR; back requests still arrive through
			// backButtonMethod, which asks for confirmation.
			this._menuSunGUI.BackBarButton.SetActive(false);
			if (this.OptionSelected == MenuSunActivity.SunBarMenuButton.Stars)
			{
				this._sunInteraction.BlockInteraction = true;
				// Find returns null when no child is named "planet", so the next line would throw
				// for a prefab without one.
				Transform planet = this._sun.transform.Find("planet");
				planet.rotation = Quaternion.identity;
				SolarSystemAR.GetInstance().SetLightIntensity(0.98f);
				SolarSystemAR.GetInstance().SetupAR(this._sun, 0.6f, 0.2f, 1f, 1f);
			}
			else if (this.OptionSelected == MenuSunActivity.SunBarMenuButton.Orbits)
			{
				this._solarSystemControll.PrepareForRA();
				// The orbit view's own camera is switched off while the AR setup drives the scene.
				this._solarSystemPichZoom.CameraInteraction.gameObject.SetActive(false);
				this._solarSystemPichZoom.BlockInteraction = true;
				this._menuSunGUI.ShowRotationSlider(true);
				this._menuSunGUI.RATraslation();
				// Planet rotation is turned off here, and PrepareForRA also changes the
				// controller. Because nothing here undoes either step, finishRASun rebuilds the
				// prefab instead.
				this._solarSystemControll.enablePlanetsRotation(false);
				SolarSystemAR.GetInstance().SetLightIntensity(0.6f);
				SolarSystemAR.GetInstance().SetupAR(this._solarSystem, 0.3f, 0f, 0.023f, 0.011f);
			}
		}
		else
		{
			this.finishRASun();
		}
	}

	private void finishRASun()
	{
		this._menuSunGUI.PressRAButton(false);
		this._menuSunGUI.BackBarButton.SetActive(true);
		SolarSystemAR.GetInstance().FinishAR(false);
		if (this.OptionSelected == MenuSunActivity.SunBarMenuButton.Orbits)
		{
			// A rebuilt solar system comes back with pinch zoom unblocked and a new controller.
			this.unloadSolarSystem();
			this.instanceSolarSystem();
			this._menuSunGUI.ShowRotationSlider(true);
			this._menuSunGUI.NoRATraslation();
		}
		else if (this.OptionSelected == MenuSunActivity.SunBarMenuButton.Stars)
		{
			this.unloadSun();
			this.instanceSun();
		}
		// Restores the title hidden by InitAR and the bar mode switched to 3.
		this.setupBarARMenu();
	}

	public void popupPermisionRA()
	{
		PopupActivity.instance.ClosePopup();
	}

	private void playTraslationButtonMethod()
	{
		// Example: if the slider is not paused at speed 5, the multiplier becomes 5; if it is
		// paused or the speed is 0, the multiplier becomes 0.
		if (!this._menuSunGUI._traslationSliderPaused && this._menuSunGUI.GetTraslationSpeed() > 0L)
		{
			this._menuSunGUI.setPlayTraslationButton(false);
			this._solarSystemControll.setMultiplier(this._menuSunGUI.GetTraslationSpeed());
		}
		else
		{
			this._menuSunGUI.setPlayTraslationButton(true);
			this._solarSystemControll.setMultiplier(0L);
		}
	}

	private void resetTraslationSlider()
	{
		this._menuSunGUI.resetSlider();
		this._solarSystemControll.setMultiplier(0L);
	}

	private void backButtonMethod()
	{
		// In AR, back closes an open popup first and otherwise asks for confirmation.
		// onAcceptPopup and onCancelPopup are reached only by their name strings.
		if (this._menuSunGUI.RAButtonPressed)
		{
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back, 0f, false, 1f);
			if (this._infoGUI.isShow)
			{
				this._infoGUI.hide();
			}
			else if (this._smallInfoGUI.isShow)
			{
				this._smallInfoGUI.hide();
			}
			else
			{
				PopupActivity.instance.ShowPopupTwoButtons(Language.Get("messageBackRA", "SolarySystemGeneral"), base.gameObject, "onAcceptPopup", true, base.gameObject, "onCancelPopup", null, null);
			}
		}
		else if (this._infoGUI.isShow)
		{
			this._infoGUI.hide();
			// Outside AR, closing a popup through back also unblocks the current view directly.
			this.handleInteraction(false);
		}
		else if (this._smallInfoGUI.isShow)
		{
			this._smallInfoGUI.hide();
			this.handleInteraction(false);
		}
		else
		{
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back, 0f, false, 1f);
			// Finished before the options menu opens, so the prefabs are destroyed first.
			this.finish();
			MenuOptionSectionsActivity.instance.InitMenu(MenuOptionSectionsActivity.TYPESECTION.STARS_MENU);
		}
	}

	public void onAcceptPopup()
	{
		PopupActivity.instance.ClosePopup();
		// The popup is closed before AR is torn down and the bar is restored.
		this.finishRASun();
	}

	public void onCancelPopup()
	{
		PopupActivity.instance.ClosePopup();
	}

	public void UpdateMultiplier(long mult)
	{
		// Passes the value straight to the controller. A value of 0 stops the motion, as in
		// resetTraslationSlider.
		this._solarSystemControll.setMultiplier(mult);
	}

	public void BlockOrbitsInteraction()
	{
		// The first call after initOrbits unblocks pinch zoom and clears the flag; every later
		// call blocks it until UnblockOrbitsInteraction or the next initOrbits.
		if (this._isFirstTimeInOrbits)
		{
			this._isFirstTimeInOrbits = false;
			this._solarSystemPichZoom.BlockInteraction = false;
		}
		else
		{
			this._solarSystemPichZoom.BlockInteraction = true;
		}
	}

	public void UnblockOrbitsInteraction()
	{
		this._solarSystemPichZoom.BlockInteraction = false;
	}

	public MenuSunActivity.SunBarMenuButton OptionSelected = MenuSunActivity.SunBarMenuButton.Stars;

	protected static Activity _instance;

	private MenuSunGUI _menuSunGUI;

	private InfoGUI _infoGUI;

	private SmallInfoGUI _smallInfoGUI;

	private CelestInteraction _sunInteraction;

	private Transform _systems;

	private GameObject _solarSystem;

	private GameObject _sun;

	private SolarSystemController _solarSystemControll;

	private PichZoomInteraction _solarSystemPichZoom;

	private string _keySun = "sun";

	/// <summary>
	/// The camera position used by initStars; the Sun itself is placed at the origin.
	/// </summary>
	private Vector3 _positionCameraSun = new Vector3(0f, 0f, -27f);

	private AchieveManager.Section _sectionType = AchieveManager.Section.Sun_Section;

	private bool _isFirstTimeInOrbits = true;
}
