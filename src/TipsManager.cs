/*
 * Hands out localized tips for one chosen section at a time. InitTipsSection sets up the shared
 * instance returned by GetInstance: it maps the section to a key root and a tip count, builds
 * numbered keys and shuffles them. GetTip then walks that order one key per call, looks up the
 * text in the "Tips" table, wraps to the start after the last key and reports each key read to
 * AchieveManager. GetTip returns an empty string until InitTipsSection has run for a section with
 * tips.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TipsManager  {

	/// <summary>
	/// Sections passed to InitTipsSection; each one with a case in setupCurrentSectionTip picks a
	/// key root and count, while None_Section and any value without a case yield no tips.
	/// </summary>
	public enum SectionTip
	{
		None_Section=0,
        Earth_Section = 1,
        Earth_Layers_Section = 2,
        Earht_DayNight_Section = 3,
        Earht_Seasons_Section = 4,
        Mercury_Section = 5,
        Venus_Section = 6,
        Mars_Section = 7,
        Jupiter_Section = 8,
        Saturn_Section = 9,
        Uranus_Section = 10,
        Neptune_Section = 11,
        Orbits_Section = 12,
        Sun_Section = 13,
        Satellites_Section = 14,
        Moon_Phases = 15,
        Moon_Tides = 16,
        Eclipses_Section = 17,
        Moon_Section = 18,
        Commet_Section = 19,
        Asteroid_Section = 20,
        Galaxy_Section = 21,
        Star_Section = 22,
        Meteoroid_Section = 23,
        Universe_Section = 24

    }

	/// <summary>
	/// Shuffled tip keys for the current section, rebuilt on every InitTipsSection call.
	/// </summary>
	List<string> listKeyTips;
	/// <summary>
	/// Number of tips for the current section; keys are numbered from 1 through this value.
	/// </summary>
	int maxTips;
	/// <summary>
	/// Position of the next key GetTip reads; GetTip keeps it below the list count.
	/// </summary>
	int indexTip;
	/// <summary>
	/// Key prefix for the current section; empty means the section has no tips.
	/// </summary>
	string keyRootTip = string.Empty;

	/// <summary>
	/// Private, so the only instance comes from GetInstance.
	/// </summary>
	TipsManager (){
	}

	static TipsManager instance  =  null;
	
	/// <summary>
	/// Creates the instance lazily on the first call; later calls return the same object, so every
	/// caller shares one current section.
	/// </summary>
	public static TipsManager GetInstance (){
		if (instance == null){
			instance = new TipsManager();
		}
		return instance;
	}

    /// <summary>
    /// Must run before GetTip. Replaces the previous list even when the new section has no tips, so
    /// GetTip then returns empty.
    /// </summary>
    public void InitTipsSection(SectionTip section){

		setupCurrentSectionTip (section);

		 listKeyTips  = new List<string>();
		

		if (maxTips > 0 && keyRootTip != string.Empty) {
			
			List<string> tipKeys = new List<string>();
			// For Earth_Section the root "earthtip" and count 20 give the keys "earthtip1" through
			// "earthtip20".
			for (int i = 1; i <= maxTips; i++) {
				tipKeys.Add(keyRootTip+i);
				
			}
			
			if (tipKeys.Count > 0){
				// The as-cast leaves listKeyTips null if Shuffle returns another list type, which
				// is why GetTip checks for null.
				listKeyTips = ListUtils.Shuffle(tipKeys) as List<string>;
				
			}
			// Restart at the first shuffled key of the new section.
			indexTip = 0;

		}
	}


	public string GetTip(){
		string result = string.Empty;

		string keyTip = string.Empty;
		if (listKeyTips != null && listKeyTips.Count > 0 && indexTip < listKeyTips.Count ){
			keyTip = listKeyTips[indexTip];
			result = Language.Get (keyTip, "Tips");

			// A missing translation gets placeholder text naming the key, so a non-empty result
			// comes back for a key with no text.
			if (result == string.Empty) result = " TIP "+keyTip+" ==> NOT FILL YET ;) ";

			// With 5 keys the index runs 0, 1, 2, 3, 4 and then back to 0, repeating the same
			// shuffled order until InitTipsSection shuffles again.
			if (indexTip + 1 < listKeyTips.Count){
				indexTip++;
			}else {
				indexTip = 0;
			}
		}


		// keyTip stays empty when no key was read, so progress is saved only for a tip actually
		// returned.
		if (result != string.Empty){
			AchieveManager.saveTipsProgress(keyTip);
		}


		return result;
	}

	/// <summary>
	/// Returns the raw key root such as "earthtip", not a translated title.
	/// </summary>
	public string GetTitleTip(){
		return keyRootTip;
	}

	/// <summary>
	/// Sets maxTips and keyRootTip together; a section without a case leaves an empty root and a
	/// zero count.
	/// </summary>
	void setupCurrentSectionTip(SectionTip section){
		string theKeyRootTip = string.Empty;
		int theMaxTips = 0;

		switch (section) {
		case SectionTip.Earth_Section:
			theKeyRootTip = "earthtip";
			theMaxTips = 20;
				break;
            case SectionTip.Earth_Layers_Section:
                theKeyRootTip = "earthlayerstip";
                theMaxTips = 6;
                break;
            case SectionTip.Earht_DayNight_Section:
                theKeyRootTip = "daynighttip";
                theMaxTips = 5;
                break;
            case SectionTip.Earht_Seasons_Section:
                theKeyRootTip = "seasonstip";
                theMaxTips = 10;
                break;
            case SectionTip.Mercury_Section:
                theKeyRootTip = "mercurytip";
                theMaxTips = 9;
                break;
            case SectionTip.Venus_Section:
                theKeyRootTip = "venustip";
                theMaxTips = 10;
                break;
            case SectionTip.Mars_Section:
                theKeyRootTip = "marstip";
                theMaxTips = 13;
                break;
            case SectionTip.Jupiter_Section:
                theKeyRootTip = "jupitertip";
                theMaxTips = 11;
                break;
            case SectionTip.Saturn_Section:
                theKeyRootTip = "saturntip";
                theMaxTips = 11;
                break;
            case SectionTip.Uranus_Section:
                theKeyRootTip = "uranustip";
                theMaxTips = 8;
                break;
                case SectionTip.Neptune_Section:
                theKeyRootTip = "neptunetip";
                theMaxTips = 10;
                break;
            case SectionTip.Orbits_Section :
                theKeyRootTip = "orbitstip";
                theMaxTips = 10;
                break;
            case SectionTip.Sun_Section:
                theKeyRootTip = "suntip";
                theMaxTips = 22;
                break;
            case SectionTip.Satellites_Section:
                theKeyRootTip = "satellitestip";
                theMaxTips = 12;
                break;
            case SectionTip.Moon_Phases:
                theKeyRootTip = "moonphasestip";
                theMaxTips = 5;
                break;
            case SectionTip.Moon_Tides:
                theKeyRootTip = "moontidestip";
                theMaxTips = 5;
                break;
            case SectionTip.Eclipses_Section:
                theKeyRootTip = "eclipsestip";
                theMaxTips = 6;
                break;
            case SectionTip.Moon_Section:
                theKeyRootTip = "moontip";
                theMaxTips = 15;
                break;
            case SectionTip.Commet_Section:
                theKeyRootTip = "comettip";
                theMaxTips = 15;
                break;
            case SectionTip.Asteroid_Section:
                theKeyRootTip = "asteroidtip";
                theMaxTips =7;
                break;
            case SectionTip.Galaxy_Section:
                theKeyRootTip = "galaxytip";
                theMaxTips = 11;
                break;
            case SectionTip.Star_Section:
                theKeyRootTip = "startip";
                theMaxTips = 5;
                break;
            case SectionTip.Meteoroid_Section:
                theKeyRootTip = "meteoroidtip";
                theMaxTips = 5;
                break;
            case SectionTip.Universe_Section:
                theKeyRootTip = "moontip";
                theMaxTips = 15;
                break;
    }

    maxTips = theMaxTips ;
	keyRootTip = theKeyRootTip;

	}



	
}
