/*
 * Forwards Unity's Start and Update calls to the assigned AppManager's InitManager and
 * UpdateManager.
 */
using Vuforia;
using UnityEngine;

public class SceneViewManager : MonoBehaviour
{
    public AppManager mAppManager;
	void Start()
	{
		mAppManager.InitManager();
	}
	
	private void Update()
    {
		mAppManager.UpdateManager();
	}
}
