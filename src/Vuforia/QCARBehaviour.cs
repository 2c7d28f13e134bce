/*
 * Awake picks a player for the running platform and registers it, then adds the component factory
 * starter. Android and iOS come first, editor play mode next, and any other platform keeps the
 * null player.
 */
using UnityEngine;


namespace Vuforia
{
	public class QCARBehaviour : QCARAbstractBehaviour
	{
		protected void Awake()
		{
			// Create the player implementation first.
			// Make sure to assign a player that doesn't modify the platform-specific code.
			IUnityPlayer unityPlayer = new NullUnityPlayer();
			
			if (Application.platform == RuntimePlatform.Android) {
				unityPlayer = new AndroidUnityPlayer();
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				unityPlayer = new IOSUnityPlayer();
			} else if (QCARRuntimeUtilities.IsPlayMode()) {
				unityPlayer = new PlayModeUnityPlayer();
			}

			SetUnityPlayerImplementation(unityPlayer);
			// Added after SetUnityPlayerImplementation, so the player is already registered when
			// the starter comes alive.
			gameObject.AddComponent<ComponentFactoryStarterBehaviour>();
		}
	}
}
