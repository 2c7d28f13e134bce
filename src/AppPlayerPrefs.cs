/*
 * Exposes the app's saved settings as static typed properties over Unity PlayerPrefs. Booleans are
 * stored as the ints 1 and 0, and enums are stored as their int values. Every setter calls
 * PlayerPrefs.Save straight away. The language setter checks the requested code against the
 * available languages before switching, then stores it and derives textAlignment from it.
 * checkFirstInit writes defaults once, guarded by the "firstInitBase" key, and on every call
 * resets the iOS camera permission and AR.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppPlayerPrefs
{
    private static Dictionary<string, int> cm;

    /// <summary>
    /// Stored as an int under "CurrentProject" through projectName. A missing key reads as 0, which
    /// is NoneSelected. MaxFenvidexProjects is the last member, so its value (8) equals the number
    /// of entries before it.
    /// </summary>
    public enum FenvidexProjects
    {
        NoneSelected,
        Geometry,
        Anatomy,
        Chemistry,
        TortoiseHare,
        Plants,
        SolarSystem,
        Calculus,
        MaxFenvidexProjects
    };

    /// <summary>
    /// The member names are matched against the uppercased language string in the language setter
    /// through Enum.IsDefined and Enum.Parse.
    /// </summary>
    public enum Languages
    {
        EN,
        ES,
        AR
    };
    
    public static bool sound
    {
        get
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so sound reads false until something
            // stores 1; checkFirstInit does that on first run.
            return (PlayerPrefs.GetInt("SoundOnOff") == 1) ? true: false;
        }

        set
        {
            PlayerPrefs.SetInt("SoundOnOff", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public static bool AR
    {
        get
        {
            // When Platform.AR() is false, the getter reports false whatever is stored, and the
            // setter below stores 0 whatever it is given.
            if (!Platform.AR())
            {
                return false;
            }
            else
            {
                return (PlayerPrefs.GetInt("AROnOff") == 1) ? true : false;
            }
        }

        set
        {
           
                if (!Platform.AR())
                {
                    PlayerPrefs.SetInt("AROnOff", 0);
                    PlayerPrefs.Save();
                }
                else
                {
                    PlayerPrefs.SetInt("AROnOff", value ? 1 : 0);
                    PlayerPrefs.Save();
                }
            
        }
    }

    public static bool tips
    {
        get
        {
            return (PlayerPrefs.GetInt("Tips") == 1) ? true: false;
        }

        set
        {
            PlayerPrefs.SetInt("Tips", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public static bool instructions
    {
        get
        {
            return (PlayerPrefs.GetInt("Instructions") == 1) ? true : false;
        }

        set
        {
            PlayerPrefs.SetInt("Instructions", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public static TextAlignment textAlignment
    {
        get
        {
            // A missing key reads as 0, which is TextAlignment.Left.
            return (TextAlignment)PlayerPrefs.GetInt("TextAlignment");
        }

        set
        {
            PlayerPrefs.SetInt("TextAlignment", (int)value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Get the last app language when the app is launched.
    /// </summary>
    public static Languages language2 { get; set; }

    /// <summary>
    /// Provide the actual language of the app.
    /// </summary>
    /// <value>The language.</value>
    public static string language
    {
        get
        {   
            return PlayerPrefs.GetString("lang");
        }

        set
        {
            List<Languages> availablesLanguages = new List<Languages>(CommonData.instance.availableLanguages);

            // Both checks use the uppercased value. IsDefined on a string is case-sensitive, so
            // "es" passes as "ES", but ES must also appear in CommonData's available list. On
            // failure the app switches to EN but "lang" is left unchanged.
            if (!Enum.IsDefined(typeof(Languages), value.ToUpper()) || availablesLanguages.Contains((Languages)Enum.Parse(typeof(Languages), value.ToUpper())) == false)
            {
                Language.SwitchLanguage(LanguageCode.EN);
                Debug.Log("LANGUAGE NOT AVAILABLE");
            }
            else
            {
                // The value is only stored if Language.SwitchLanguage accepts it. The switch below
                // matches the string as given, so only exactly "AR" selects right alignment.
                if (Language.SwitchLanguage(value))
                {
                    PlayerPrefs.SetString("lang", value);
                    PlayerPrefs.Save();
                    switch (value)
                    {
                        case "AR":
                            // ArabianThingie reads this Right value to reflow its labels.
                            textAlignment = TextAlignment.Right;
                            break;
                        default:
                            textAlignment = TextAlignment.Left;
                            break;
                    }
                    Debug.Log(value);
                }
            }
        }
    }

    /// <summary>
    /// Gets the available languages of the app.
    /// </summary>
    /// <value>The available languages.</value>
    public static Languages[] availableLanguages
    {
        get
        {
            return CommonData.instance.availableLanguages;
        }
    }

    public static int background
    {
        get
        {
            return PlayerPrefs.GetInt("backgroundSelected");
        }

        set
        {
            PlayerPrefs.SetInt("backgroundSelected", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Mirror mode on/off 
    /// </summary>
    public static bool cam_mirror
    {
        get
        {
            return (PlayerPrefs.GetInt("MirrorEnabled") == 1) ? true : false;
        }

        set
        {
            PlayerPrefs.SetInt("MirrorEnabled", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Camera selected in mobile device
    /// </summary>
    public static int cam_selected
    {
        get
        {
            return PlayerPrefs.GetInt("camSelected");
        }

        set
        {
            PlayerPrefs.SetInt("camSelected", value);
            PlayerPrefs.Save();
        }
    }

    public static int iOSARPermision
    {
        get
        {
            return PlayerPrefs.GetInt("iOSARPermision");
        }

        set
        {
            PlayerPrefs.SetInt("iOSARPermision", value);
            PlayerPrefs.Save();
        }
    }

    public static bool checkConnectionAR
    {
        get
        {
            return (PlayerPrefs.GetInt("checkConnectionAR") == 1) ? true : false;
        }

        set
        {
            PlayerPrefs.SetInt("checkConnectionAR", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public static bool tutorialARClickPlay
    {
        get
        {
            return (PlayerPrefs.GetInt("tutorialARClickPlay") == 1) ? true : false;
        }
        
        set
        {
            PlayerPrefs.SetInt("tutorialARClickPlay", value ? 1 : 0);
            PlayerPrefs.Save();
        }
        
    }

    public static bool tutorialARNormal
    {
        get
        {
            return (PlayerPrefs.GetInt("tutorialARNormal") == 1) ? true : false;
        }

        set
        {
            PlayerPrefs.SetInt("tutorialARNormal", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Check if the app is already launched for first time
    /// </summary>
    public static void checkFirstInit()
    {        
        if (PlayerPrefs.GetInt("firstInitBase") != 1)
        {
            // Goes through the validating language setter, so textAlignment is also written here.
            language = Language.CurrentLanguage().ToString();
            sound = true;
            cam_mirror = false;
            cam_selected = 0;
            background = 1;
            projectName = FenvidexProjects.NoneSelected;
            iOSARPermision = (int)IOSCameraPermissionStatus.NOT_ASKED;
            tutorialARClickPlay = false;
            tutorialARNormal = false;
            checkConnectionAR = true;

            // This key is not saved here itself; the setters called just after this block call
            // PlayerPrefs.Save, which persists it.
            PlayerPrefs.SetInt("firstInitBase", 1);
        }

        // Runs on every call, not only the first, so the permission status starts as NOT_ASKED and
        // AR starts off on each launch.
        iOSARPermision = (int)IOSCameraPermissionStatus.NOT_ASKED;
        AR = false;

    }

    /// <summary>
    /// Gets the name of the project.
    /// </summary>
    /// <value>The name of the project.</value>
    public static FenvidexProjects projectName
    {
        get
        {
            return (FenvidexProjects)PlayerPrefs.GetInt("CurrentProject");
        }

        set
        {
            PlayerPrefs.SetInt("CurrentProject", (int)value);
            PlayerPrefs.Save();
        }
    }
}
