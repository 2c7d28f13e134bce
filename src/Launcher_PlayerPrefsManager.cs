/*
 * Keeps start-up state in PlayerPrefs through static calls: the device MAC and a binding derived
 * from it, the licence key and its hash, a first-run flag, and each ad campaign's state and day.
 * The binding needs SetMac and SaveDevice to get the same MAC, because IsSavedDevice rebuilds the
 * hash from the stored MAC.
 */
using UnityEngine;

public class Launcher_PlayerPrefsManager : MonoBehaviour
{
    public static void SetMac(string mac)
    {
        PlayerPrefs.SetString("macDevice", mac);
    }

    public static string GetMac()
    {
        return PlayerPrefs.GetString("macDevice");
    }

    public static bool HasKeyCode()
    {
        // PlayerPrefs returns an empty string for a missing key, so a missing key code and an
        // empty one both give false.
        if (PlayerPrefs.GetString("KeyCode") == string.Empty)
            return false;

        string kCode = PlayerPrefs.GetString("KeyCode");

        return true;
    }

    public static void SetKeyCode(string keycode)
    {
        PlayerPrefs.SetString("KeyCode", keycode);
    }

    public static bool HasKeyCodeHash()
    {
        if (PlayerPrefs.GetString("KeyCodeHash") == string.Empty)
            return false;

        return true;
    }

    public static void SetKeyCodeHash(string keycodeHash)
    {
        PlayerPrefs.SetString("KeyCodeHash", keycodeHash);
    }

    public static void SaveDevice(string mac)
    {

        // Hashes the MAC, the device's unique identifier and WebServices._encrypt_Key together, so
        // a later change in any of them makes IsSavedDevice return false.
        PlayerPrefs.SetString("deviceId", StringFunctions.Md5Sum(mac + SystemInfo.deviceUniqueIdentifier + WebServices._encrypt_Key));

    }

    public static bool IsSavedDevice()
    {
        string mac = PlayerPrefs.GetString("macDevice");
        string check = StringFunctions.Md5Sum(GetMac() + SystemInfo.deviceUniqueIdentifier + WebServices._encrypt_Key);
        string currentCheck = PlayerPrefs.GetString("deviceId");
        if (check.Equals(PlayerPrefs.GetString("deviceId")))
            return true;
        return false;
    }

    public static bool IsFirstTime()
    {
        // A missing key reads as 0, so this stays true until EnterFirstTime stores 1.
        if (PlayerPrefs.GetInt("IsFirstTime") < 1)
            return true;
        return false;
    }

    public static void EnterFirstTime()
    {
        PlayerPrefs.SetInt("IsFirstTime", 1);
    }

    public static void SetCampaignState(int idCampaign, Launcher_PreloadAd.CampaignState campaignState)
    {
        // Stores the enum as its int value, under one key per campaign; for example, id 7 writes
        // Campaign_7.
        PlayerPrefs.SetInt("Campaign_" + idCampaign, (int)campaignState);
    }

    public static Launcher_PreloadAd.CampaignState GetCampaignState(int idCampaign)
    {
        // A campaign that was never set reads as 0, which casts to the CampaignState whose value
        // is 0.
        int campaignState = PlayerPrefs.GetInt("Campaign_" + idCampaign);
        return (Launcher_PreloadAd.CampaignState)campaignState;
    }

    public static void SetViewDayOfYear(int idCampaign, int dayOfYear)
    {
        PlayerPrefs.SetInt("WaitingDayOfYear_" + idCampaign, dayOfYear);
    }

    public static int GetViewDayOfYear(int idCampaign)
    {
        return PlayerPrefs.GetInt("WaitingDayOfYear_" + idCampaign);
    }
}
