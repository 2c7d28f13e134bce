/*
 * The launcher's ad campaign preloader. Ad services are not rebuilt: only the campaign states that
 * Launcher_PlayerPrefsManager stores per campaign remain; a campaign never set reads as NOT_SET.
 */
using UnityEngine;

public class Launcher_PreloadAd : MonoBehaviour
{
	public enum CampaignState
	{
		NOT_SET = 0,
		WAITING = 1,
		SHOWN = 2,
		FINISHED = 3
	}
}
