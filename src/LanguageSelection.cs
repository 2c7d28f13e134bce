/*
 * Fills the popup list with Localization's known languages and selects the current language; on
 * each change, it sets Localization.language to the chosen item.
 */
using UnityEngine;

/// <summary>
/// This script automatically populates the popup list with known languages that can be chosen in game.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
    UIPopupList mList;

    void Start()
    {
        mList = GetComponent<UIPopupList>();

        // When there are no known languages, the list keeps the items it was authored with, but
        // the change handler is still added.
        if (Localization.knownLanguages != null)
        {
            mList.items.Clear();
            for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
                mList.items.Add(Localization.knownLanguages[i]);

            mList.value = Localization.language;
        }

        EventDelegate.Add(mList.onChange, OnChange);
    }

    void OnChange()
    {
        Localization.language = UIPopupList.current.value;
    }
}
