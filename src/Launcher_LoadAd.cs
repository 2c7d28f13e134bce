/*
 * The ad shown while the app scene loads. Ad services are not rebuilt: the component only holds
 * the place LoadMainScene keeps for it.
 */
using UnityEngine;

public class Launcher_LoadAd : MonoBehaviour
{
}
