/*
 * Startup component. It optionally wipes all saved prefs and reapplies a saved ES or EN language
 * if first-run setup has already happened. It then switches to full screen at the current
 * resolution, shows the loading screen, and loads scene index 1. When the app quits on PC, it
 * writes Unity's screen-manager keys so the next launch opens windowed at 1024x768.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Timers;

public class ConnectionLauncher : MonoBehaviour 
{
    public bool enableConnection = false;
    public bool removePersistentData = false;

    void Awake()
    {
        // Sets a windowed 1024x768 resolution first; changeToGameScene below then switches to full
        // screen at the current resolution.
        Screen.SetResolution(1024, 768, false);
		//Cleanner prefs after an uninstall for ios
	    if (removePersistentData)
	    {
	        PlayerPrefs.DeleteAll();
        }
		//check if have already opened the app
	    if (PlayerPrefs.GetInt("firstInitBase") > 0)
	    {
            // Only ES and EN are reapplied here; any other stored value leaves the current
            // language as it is.
            if (PlayerPrefs.GetString("lang") == "ES")
            {
                Language.SwitchLanguage(LanguageCode.ES);
            }
            else if (PlayerPrefs.GetString("lang") == "EN")
            {
                Language.SwitchLanguage(LanguageCode.EN);
            }
        }


        changeToGameScene();
    }
    
    public void changeToGameScene()
    {
        Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        StartCoroutine(launchGameScene());
    }
    
    IEnumerator launchGameScene()
    {
        LoadingScreenAppGUI.instance.show();
        // The two frame waits and one second let the loading screen be drawn before the blocking
        // Application.LoadLevel call.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(1);
        Application.LoadLevel(1);
    }

    void Start()
    {
        //track the init screen
        Analytics.GetInstance().SendScreen("Init");
    }
    
	/// <summary>
	/// Save the PC resolution 
	/// </summary>
	void OnApplicationQuit()
	{
        #region PC stuff
        if(Platform.PC())
        {
            // These are the PlayerPrefs keys that Unity's standalone player reads for its startup
            // window.
            PlayerPrefs.SetInt("Screenmanager Is Fullscreen mode", 0);
            PlayerPrefs.SetInt("Screenmanager Resolution Height", 768);
            PlayerPrefs.SetInt("Screenmanager Resolution Width", 1024);
        }
        #endregion
    }
}
