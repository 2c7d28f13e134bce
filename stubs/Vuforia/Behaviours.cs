// Stand-in for the Vuforia AR tracker (namespace Vuforia): the abstract behaviours that src/Vuforia derives
// from, the runtime utilities, the platform players and the small components the AR scripts add or toggle.
using UnityEngine;

namespace Vuforia
{
	public interface IUnityPlayer { }
	public class NullUnityPlayer : IUnityPlayer { }
	public class AndroidUnityPlayer : IUnityPlayer { }
	public class IOSUnityPlayer : IUnityPlayer { }
	public class PlayModeUnityPlayer : IUnityPlayer { }

	public static class QCARRuntimeUtilities
	{
		/// <summary>The tracker runs on a phone or tablet (Android, iOS) or in the editor's play mode.</summary>
		public static bool IsQCAREnabled()
		{
			return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || IsPlayMode();
		}

		public static bool IsPlayMode() { return Application.isEditor; }
	}

	/// <summary>The AR camera: while it is enabled the camera device runs and the object tracker is started.</summary>
	public abstract class QCARAbstractBehaviour : MonoBehaviour
	{
		/// <summary>No platform code runs here, so the player is not kept.</summary>
		public void SetUnityPlayerImplementation(IUnityPlayer unityPlayer) { }

		protected virtual void OnEnable()
		{
			CameraDevice.Instance.IsRunning = true;
			TrackerManager.Instance.GetTracker<ObjectTracker>().Start();
		}

		protected virtual void OnDisable()
		{
			CameraDevice.Instance.IsRunning = false;
			TrackerManager.Instance.GetTracker<ObjectTracker>().Stop();
		}
	}

	public abstract class MaskOutAbstractBehaviour : MonoBehaviour
	{
		public Material maskMaterial;
	}

	public abstract class KeepAliveAbstractBehaviour : MonoBehaviour { }
	public abstract class TurnOffAbstractBehaviour : MonoBehaviour { }
	public abstract class ReconstructionAbstractBehaviour : MonoBehaviour { }
	public abstract class ReconstructionFromTargetAbstractBehaviour : MonoBehaviour { }
	public abstract class SmartTerrainTrackerAbstractBehaviour : MonoBehaviour { }
	public abstract class TextRecoAbstractBehaviour : MonoBehaviour { }
	public abstract class VideoBackgroundAbstractBehaviour : MonoBehaviour { }
	public abstract class VideoTextureRendererAbstractBehaviour : MonoBehaviour { }
	public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour { }
	public abstract class WebCamAbstractBehaviour : MonoBehaviour { }

	/// <summary>Added by QCARBehaviour.Awake once the player is set.</summary>
	public class ComponentFactoryStarterBehaviour : MonoBehaviour { }

	/// <summary>Draws a target's mesh as lines in the SDK; nothing to draw here, only switched on and off.</summary>
	public class WireframeBehaviour : MonoBehaviour { }
}
