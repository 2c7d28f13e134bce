/*
 * Tracks the player's progress in PlayerPrefs and turns milestones into unlocked room objects,
 * robot states and insignias, showing a message on the achievement GUI when one is reached.
 * Sections complete when saveSectionProgress has stored every subsection key that checkSection
 * requires. Tips raise a saved counter, and exact multiples of ten unlock further room objects. An
 * unlocked room object is a PlayerPrefs key set to "firstShow", which firstGlow consumes once.
 * Robot states come from SolarySystemPlayerPrefs.PercentQuiz thresholds, and insignias keep an int
 * flag where 1 means blocked and 0 unblocked.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AchieveManager
{
    private static Dictionary<string, int> dx;

    /// <summary>
    /// These twelve strings do two jobs: each is a PlayerPrefs key whose presence marks that room
    /// object as unlocked, and each is the entry stored in _roomObjects.
    /// </summary>
    private static string _tableCentral = "TableCentral";
    private static string _bed = "Bed";
    private static string _spaceShip = "SpaceShip";
    private static string _planets = "Planets";
    private static string _pictures = "Pictures";
    private static string _ball = "Ball";
    private static string _carpet = "Carpet";
    private static string _shelf = "Shelf";
    private static string _stickerWardrobe = "StickerWardrobe";
    private static string _desk = "Desk";
    private static string _floatingLibrary = "FloatingLibrary";
    private static string _satellite = "SatelliteCenter";

    /// <summary>
    /// Each value's ToString name, for example "Sun_Section", is the PlayerPrefs int key that
    /// checkSection sets to 1 and getSectionProgress reads.
    /// </summary>
    public enum Section
    {
        None_Section,
        Sun_Section,
        Earth_Section,
        Planets_Section,
        Moon_Section,
        Satellites_Section
        
    }

    /// <summary>
    /// Read once when the class is initialized; PlayerPrefs.GetInt gives 0 when the key is missing,
    /// so a fresh install starts counting at 0.
    /// </summary>
    static int _totalTips = PlayerPrefs.GetInt("totalTips");
    private static List<string> _tips = new List<string>();

    /// <summary>
    /// In-memory list filled by GetRoomObjectsList and saveRoomObject; getUnlockedRoomObject reads
    /// it instead of PlayerPrefs.
    /// </summary>
    public static List<string> _roomObjects = new List<string>();
    // state robot
    public enum RobotX15State
    {
        No_State,
        State_1,
        State_2,
        State_3
    }

    public enum TypeAchieveInsignia
    {
        Achieve_none,
        Achieve_Earth_Silver,
        Achieve_Earth_Gold,
        Achieve_Moon_Silver,
        Achieve_Moon_Gold,
    }

    /// <summary>
    /// Found by scene path when the class is first used, so that GUI object must already exist;
    /// otherwise GetComponent is called on null and the class fails to initialize.
    /// </summary>
    private static AchivementGUI _achievementGUI = GameObject.Find("/UI Root/Camera/AchievementGUI").GetComponent < AchivementGUI > ();

    /// <summary>
    /// save in playerPrefs the progress in the section
    /// </summary>
    /// <param name="section"></param>
    /// <param name="subSection"></param>
    public static void saveSectionProgress(Section section, string subSection)
    {
        // Only the key's presence matters, so it is stored with an empty value and an existing key
        // is left as it is. checkSection runs on every call, so a section completes on whichever
        // call records its last subsection, in any order.
        if (!PlayerPrefs.HasKey(subSection))
        {
            PlayerPrefs.SetString(subSection, string.Empty);
        }
        checkSection(section);
    }

    /// <summary>
    /// get section progress 0: no visit , 1: completed
    /// </summary>
    /// <param name="section"></param>
    /// <returns></returns>
    public static int getSectionProgress(Section section)
    {
        // Returns 1 once checkSection has marked the section, otherwise the GetInt default of 0.
        return PlayerPrefs.GetInt(section.ToString());
    }

    /// <summary>
    /// save tips
    /// </summary>
    public static void saveTipsProgress(string tip_ID)
    {
        // The guard counts each tip once. For example, with 9 tips stored, a new id raises the
        // count to 10 and unlocks Pictures; saving the same id again leaves the count at 10.
        if (!PlayerPrefs.HasKey(tip_ID))
        {
            PlayerPrefs.SetString(tip_ID, string.Empty);
            _tips.Add(tip_ID);
            _totalTips++;
            checkTipsProgress(_totalTips);
        }
        // Written on every call, repeats included, so the stored total always matches _totalTips
        // after a call.
        PlayerPrefs.SetInt("totalTips", _totalTips);
    }

    /// <summary>
    /// returns the number of tips readed
    /// </summary>
    /// <returns></returns>
    public static int getTotalTips()
    {
        // Reads the stored value rather than _totalTips; the two agree once saveTipsProgress has
        // run.
        return PlayerPrefs.GetInt("totalTips");
    }

    //check if the key is unlocked
    public static bool getUnlockedRoomObject(string key)
    {
        // Returns false for every key until GetRoomObjectsList or saveRoomObject has filled the
        // list.
        if (_roomObjects.Contains(key))
        { return true; }
        return false;
    }

    //return true if is the first detection
    public static bool firstGlow(string key)
    {
        // saveRoomObject stores "firstShow", so this returns true once per object. The value is
        // cleared to an empty string rather than deleted so that HasKey stays true and
        // GetRoomObjectsList still lists the object.
        if ( PlayerPrefs.GetString(key) == "firstShow")
        {
            PlayerPrefs.SetString(key, string.Empty);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gets the room objects list.
    /// </summary>
    /// <returns>The room objects list.</returns>
    public static List <string> GetRoomObjectsList()
    {
        // Builds a new list each time from the stored keys, in this fixed order whatever the
        // unlock order. A list returned by an earlier call does not see later additions.
        _roomObjects = new List<string>();
        if ( PlayerPrefs.HasKey(_tableCentral))
        {
            _roomObjects.Add(_tableCentral);
        }
        if (PlayerPrefs.HasKey(_bed))
        {
            _roomObjects.Add(_bed);
        }
        if (PlayerPrefs.HasKey(_spaceShip))
        {
            _roomObjects.Add(_spaceShip);
        }
        if (PlayerPrefs.HasKey(_planets))
        {
            _roomObjects.Add(_planets);
        }
        if (PlayerPrefs.HasKey(_pictures))
        {
            _roomObjects.Add(_pictures);
        }
        if (PlayerPrefs.HasKey(_ball))
        {
            _roomObjects.Add(_ball);
        }
        if (PlayerPrefs.HasKey(_carpet))
        {
            _roomObjects.Add(_carpet);
        }
        if (PlayerPrefs.HasKey(_shelf))
        {
            _roomObjects.Add(_shelf);
        }
        if (PlayerPrefs.HasKey(_stickerWardrobe))
        {
            _roomObjects.Add(_stickerWardrobe);
        }
        if (PlayerPrefs.HasKey(_desk))
        {
            _roomObjects.Add(_desk);
        }
        if (PlayerPrefs.HasKey(_floatingLibrary))
        {
            _roomObjects.Add(_floatingLibrary);
        }
        if (PlayerPrefs.HasKey(_satellite))
        {
            _roomObjects.Add(_satellite);
        }
        return _roomObjects;
    }

    public static RobotX15State GetStateRobotX15()
    {
        // Each later check overwrites the earlier one. For example, 75 gives State_2, 80 gives
        // State_3 and 39 stays No_State.
        RobotX15State _state = RobotX15State.No_State;
        if (SolarSystemPlayerPrefs.PercentQuiz >= 40)
        {
            _state = RobotX15State.State_1;
        }
        if (SolarSystemPlayerPrefs.PercentQuiz >= 60)
        {
            _state = RobotX15State.State_2;
        }
        if (SolarSystemPlayerPrefs.PercentQuiz >= 80)
        {
            _state = RobotX15State.State_3;
        }
        return _state;
    }
    
    /// <summary>
    /// Shows any given text, unlike the methods below, which look up their message with
    /// Language.Get.
    /// </summary>
    public static void showRobot(string text)
    {
        _achievementGUI.setInfoAchivement(text);
        _achievementGUI.show();
    }

    public static void showRobotAchivements()
    {
        // The three bands do not overlap, so one call shows at most one message, and each
        // RobotStateN key stops its message from repeating. For example, at 65 percent only
        // RobotState2 is set and shown.
        if (SolarSystemPlayerPrefs.PercentQuiz >= 40 && SolarSystemPlayerPrefs.PercentQuiz < 60 && !PlayerPrefs.HasKey("RobotState1"))
        {
            PlayerPrefs.SetString("RobotState1", "RobotState1");
            _achievementGUI.show();
            _achievementGUI.setInfoAchivement(Language.Get("robotState1Achievement", "SolarySystemGeneral"));
        }

        if (SolarSystemPlayerPrefs.PercentQuiz >= 60 && SolarSystemPlayerPrefs.PercentQuiz < 80 && !PlayerPrefs.HasKey("RobotState2"))
        {
            PlayerPrefs.SetString("RobotState2", "RobotState2");
            _achievementGUI.show();
            _achievementGUI.setInfoAchivement(Language.Get("robotState2Achievement", "SolarySystemGeneral"));
        }

        if (SolarSystemPlayerPrefs.PercentQuiz >= 80 && !PlayerPrefs.HasKey("RobotState3"))
        {
            PlayerPrefs.SetString("RobotState3", "RobotState3");
            _achievementGUI.show();
            _achievementGUI.setInfoAchivement(Language.Get("robotState3Achievement", "SolarySystemGeneral"));
        }
    }

    // insignias achieves methods
    public static bool GetIsBlockInsignia(TypeAchieveInsignia achieveI)
    {
        /*
         * 0 => achieve unblock
         * 1 => achieve block
         */
        string _key = string.Empty;
        // Maps the insignia to its stored int key; Achieve_none matches no case.
        switch (achieveI)
        {
            case TypeAchieveInsignia.Achieve_Earth_Gold:
                _key = "achieveEarthGold";
                break;
            case TypeAchieveInsignia.Achieve_Earth_Silver:
                _key = "achieveEarthSilver";
                break;
            case TypeAchieveInsignia.Achieve_Moon_Gold:
                _key = "achieveMoonGold";
                break;
            case TypeAchieveInsignia.Achieve_Moon_Silver:
                _key = "achieveMoonSilver";
                break;
        }
        bool _isBlock = true;
        // A key that has never been stored is created as 1 and saved, so an insignia reads as
        // blocked until UnblockInsignia writes 0. Any value other than 0 counts as blocked.
        if (!PlayerPrefs.HasKey(_key))
        {            
            PlayerPrefs.SetInt(_key, 1);
            PlayerPrefs.Save();
            _isBlock = true;
        }
        else
        {
            if (PlayerPrefs.GetInt(_key) == 0)
            {                
                _isBlock = false;
            }
            else
            {                
                _isBlock = true;
            }
        }
        return _isBlock;
    }

    public static TypeAchieveInsignia GetKeyInsignia(string name)
    {
        TypeAchieveInsignia _key = TypeAchieveInsignia.Achieve_none;
        // Matching is exact and case-sensitive; any other name returns Achieve_none.
        switch (name)
        {
            case "AchieveEarthGold":
                _key = TypeAchieveInsignia.Achieve_Earth_Gold;
                break;
            case "AchieveEarthSilver":
                _key = TypeAchieveInsignia.Achieve_Earth_Silver;
                break;
            case "AchieveMoonGold":
                _key = TypeAchieveInsignia.Achieve_Moon_Gold;
                break;
            case "AchieveMoonSilver":
                _key = TypeAchieveInsignia.Achieve_Moon_Silver;
                break;
        }
        return _key;
    }

    public static string GetKeyDescInsignia(TypeAchieveInsignia achieveI)
    {
        string _key = string.Empty;
        string _key2 = string.Empty;
        // Returns a localization key with a Block or Unblock suffix, not translated text.
        switch (achieveI)
        {
            case TypeAchieveInsignia.Achieve_Earth_Gold:
                _key = "achieveEarthGoldBlock";
                _key2 = "achieveEarthGoldUnblock";
                break;
            case TypeAchieveInsignia.Achieve_Earth_Silver:
                _key = "achieveEarthSilverBlock";
                _key2 = "achieveEarthSilverUnblock";
                break;
            case TypeAchieveInsignia.Achieve_Moon_Gold:
                _key = "achieveMoonGoldBlock";
                _key2 = "achieveMoonGoldUnblock";
                break;
            case TypeAchieveInsignia.Achieve_Moon_Silver:
                _key = "achieveMoonSilverBlock";
                _key2 = "achieveMoonSilverUnblock";
                break;
        }
        string _str = string.Empty;
        // GetIsBlockInsignia may store the int key as a side effect when it is missing.
        if (GetIsBlockInsignia(achieveI))
        {
            _str = _key;
        }
        else
        {
            _str = _key2;
        }
        return _str;
    }    

    public static void UnblockInsignia(TypeAchieveInsignia achieveI)
    {
        string _key = string.Empty;
        switch (achieveI)
        {
            case TypeAchieveInsignia.Achieve_Earth_Gold:
                _key = "achieveEarthGold";                
                break;
            case TypeAchieveInsignia.Achieve_Earth_Silver:
                _key = "achieveEarthSilver";                
                break;
            case TypeAchieveInsignia.Achieve_Moon_Gold:
                _key = "achieveMoonGold";                
                break;
            case TypeAchieveInsignia.Achieve_Moon_Silver:
                _key = "achieveMoonSilver";                
                break;
        }        
        // 0 is the unblocked value that GetIsBlockInsignia checks for; Save writes PlayerPrefs to
        // disk straight away.
        PlayerPrefs.SetInt(_key, 0);
        PlayerPrefs.Save();
    }

    public static void BlockInsignia(TypeAchieveInsignia achieveI)
    {
        string _key = string.Empty;
        switch (achieveI)
        {
            case TypeAchieveInsignia.Achieve_Earth_Gold:
                _key = "achieveEarthGold";
                break;
            case TypeAchieveInsignia.Achieve_Earth_Silver:
                _key = "achieveEarthSilver";
                break;
            case TypeAchieveInsignia.Achieve_Moon_Gold:
                _key = "achieveMoonGold";
                break;
            case TypeAchieveInsignia.Achieve_Moon_Silver:
                _key = "achieveMoonSilver";
                break;
        }
        // 1 is the blocked value, the same one GetIsBlockInsignia stores by default.
        PlayerPrefs.SetInt(_key, 1);
        PlayerPrefs.Save();
    }

    public static void showAchivementInsignia(TypeAchieveInsignia achieveI)
    {
        string _key = string.Empty;
        // Each case uses its own "...Unlocked" string key, separate from the int block key, so
        // each insignia's message appears only once even if it is blocked and unblocked again.
        // Achieve_none shows nothing.
        switch (achieveI)
        {
            case TypeAchieveInsignia.Achieve_Earth_Gold:
                _key = "achieveEarthGoldUnlocked";
                if ( !PlayerPrefs.HasKey(_key))
                {
                    PlayerPrefs.SetString(_key, _key);
                    _achievementGUI.show();
                    _achievementGUI.setInfoAchivement(Language.Get("achieveEarthGoldUnblock", "SolarySystemGeneral"));
                }
                break;
            case TypeAchieveInsignia.Achieve_Earth_Silver:
                _key = "achieveEarthSilverUnlocked";
                if (!PlayerPrefs.HasKey(_key))
                {
                    PlayerPrefs.SetString(_key, _key);
                    _achievementGUI.show();
                    _achievementGUI.setInfoAchivement(Language.Get("achieveEarthSilverUnblock", "SolarySystemGeneral"));
                }
                break;
            case TypeAchieveInsignia.Achieve_Moon_Gold:
                _key = "achieveMoonGoldUnlocked";
                if (!PlayerPrefs.HasKey(_key))
                {
                    PlayerPrefs.SetString(_key, _key);
                    _achievementGUI.show();
                    _achievementGUI.setInfoAchivement(Language.Get("achieveMoonGoldUnblock", "SolarySystemGeneral"));
                }
                break;
            case TypeAchieveInsignia.Achieve_Moon_Silver:
                _key = "achieveMoonSilverUnlocked";
                if (!PlayerPrefs.HasKey(_key))
                {
                    PlayerPrefs.SetString(_key, _key);
                    _achievementGUI.show();
                    _achievementGUI.setInfoAchivement(Language.Get("achieveMoonSilverUnblock", "SolarySystemGeneral"));
                }
                break;
        }
    }    

    private static void checkSection(Section section)
    {
        switch (section)
        {
            case Section.Sun_Section:
                // A section completes only if it is not already 1 and all its subsection keys
                // exist; for the Sun these are "sun" and "orbits". Setting it to 1 stops the
                // message from being shown again.
                if (PlayerPrefs.GetInt(section.ToString()) != 1 && PlayerPrefs.HasKey("sun") && PlayerPrefs.HasKey("orbits"))
                {
                    PlayerPrefs.SetInt(section.ToString(), 1);                    
                    _achievementGUI.show();
                    _achievementGUI.setInfoAchivement(Language.Get("achieveBallonTableCentralunlocked", "SolarySystemGeneral"));
                    saveRoomObject(_tableCentral);
                }
                break;
            case Section.Earth_Section:
                if (PlayerPrefs.GetInt(section.ToString()) != 1 && PlayerPrefs.HasKey("features") && PlayerPrefs.HasKey("layers") && PlayerPrefs.HasKey("day") && PlayerPrefs.HasKey("seasons"))
                {
                    PlayerPrefs.SetInt(section.ToString(), 1);                    
                    _achievementGUI.show();
                    _achievementGUI.setInfoAchivement(Language.Get("achieveBallonBedunlocked", "SolarySystemGeneral"));
                    saveRoomObject(_bed);
                }
                break;
            case Section.Planets_Section:
                if (PlayerPrefs.GetInt(section.ToString()) != 1 && PlayerPrefs.HasKey("planet") && PlayerPrefs.HasKey("venus") && PlayerPrefs.HasKey("mercury") &&
                    PlayerPrefs.HasKey("earth") && PlayerPrefs.HasKey("mars") && PlayerPrefs.HasKey("jupiter") && PlayerPrefs.HasKey("saturn") &&
                    PlayerPrefs.HasKey("uranus") && PlayerPrefs.HasKey("neptune"))
                {
                    PlayerPrefs.SetInt(section.ToString(), 1);                    
                    _achievementGUI.show();
                    _achievementGUI.setInfoAchivement(Language.Get("achieveBallonPlanetsunlocked", "SolarySystemGeneral"));
                    saveRoomObject(_planets);
                }
                break;
            case Section.Moon_Section:
                if (PlayerPrefs.GetInt(section.ToString()) != 1 && PlayerPrefs.HasKey("moonfeatures") && PlayerPrefs.HasKey("phases") && PlayerPrefs.HasKey("tides") && PlayerPrefs.HasKey("eclipses"))
                {
                    PlayerPrefs.SetInt(section.ToString(), 1);                    
                    _achievementGUI.show();
                    _achievementGUI.setInfoAchivement(Language.Get("achieveBallonSpaceShipunlocked", "SolarySystemGeneral"));
                    saveRoomObject(_spaceShip);
                }
                break;
            case Section.Satellites_Section:
                if (PlayerPrefs.GetInt(section.ToString()) != 1 && PlayerPrefs.HasKey("naturalsatellite") && PlayerPrefs.HasKey("artificial") && 
                    PlayerPrefs.HasKey("comet") && PlayerPrefs.HasKey("asteroid") && PlayerPrefs.HasKey("meteroid"))
                {
                    PlayerPrefs.SetInt(section.ToString(), 1);                    
                    _achievementGUI.show();
                    _achievementGUI.setInfoAchivement(Language.Get("achieveSatelliteCenterunlocked", "SolarySystemGeneral"));
                    saveRoomObject(_satellite);
                }
                break;

            // None_Section and any other value do nothing.
            default:
                break;
        }
    }

    private static void checkTipsProgress(int tTips)
    {
        // Matching exact totals works because saveTipsProgress raises the count by one per new
        // tip, so each multiple of ten from 10 to 70 is reached exactly once. Totals above 70
        // unlock nothing more.
        switch (tTips)
        {
            case 10:
                _achievementGUI.show();
                _achievementGUI.setInfoAchivement(Language.Get("achieveBallonPicturesunlocked", "SolarySystemGeneral"));
                saveRoomObject(_pictures);
                break;
            case 20:
                _achievementGUI.show();
                _achievementGUI.setInfoAchivement(Language.Get("achieveBallonBallunlocked", "SolarySystemGeneral"));
                saveRoomObject(_ball);
                break;
            case 30:
                _achievementGUI.show();               
                _achievementGUI.setInfoAchivement(Language.Get("achieveBallonCarpetunlocked", "SolarySystemGeneral"));
                saveRoomObject(_carpet);
                break;
            case 40:
                _achievementGUI.show();               
                _achievementGUI.setInfoAchivement(Language.Get("achieveBallonShelfunlocked", "SolarySystemGeneral"));
                saveRoomObject(_shelf);
                break;
            case 50:
                _achievementGUI.show();                
                _achievementGUI.setInfoAchivement(Language.Get("achieveBallonStickerWardrobeunlocked", "SolarySystemGeneral"));
                saveRoomObject(_stickerWardrobe);
                break;
            case 60:
                _achievementGUI.show();                
                _achievementGUI.setInfoAchivement(Language.Get("achieveBallonDeskunlocked", "SolarySystemGeneral"));
                saveRoomObject(_desk);
                break;
            case 70:
                _achievementGUI.show();                
                _achievementGUI.setInfoAchivement(Language.Get("achieveBallonFloatingLibraryunlocked", "SolarySystemGeneral"));
                saveRoomObject(_floatingLibrary);
                break;
            default:
                break;
        }
    }

    //save key room item in list
    private static void saveRoomObject(string key)
    {
		// The guard keeps an object from being added twice and from having its "firstShow" flag
		// set again after firstGlow has used it.
		if( !PlayerPrefs.HasKey(key))
		{
	        PlayerPrefs.SetString(key, "firstShow");
			_roomObjects.Add(key);
		}
    }
}
