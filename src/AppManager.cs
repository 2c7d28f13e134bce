/*
 * Base of the app controller that SceneViewManager starts and updates each frame; UDTAppManager
 * fills it in for the user-defined target.
 */
using UnityEngine;

public class AppManager : MonoBehaviour
{
	public virtual void InitManager()
	{
	}

	public virtual void UpdateManager()
	{
	}
}
