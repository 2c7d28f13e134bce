/*
 * Holds the expected option for one drop target and records whether the last option dropped on it
 * matches.
 */
using UnityEngine;

public class AsociationContainer : MonoBehaviour
{
    public string CorrectOption = string.Empty;
    public bool IsCorrect = false;
    public string ExtraMessage = string.Empty;

    public AsociationContainer()
    { }

    public void CheckCorrect(string cOption)
    {
        IsCorrect = CorrectOption == cOption;
    }
}
