// Stand-in for the Vuforia AR tracker (namespace Vuforia): what the camera would see, for the host and the
// tests (not Vuforia's API). Targets come into view or leave it only through these calls.
using UnityEngine;

namespace Vuforia
{
	public static class VuforiaHost
	{
		/// <summary>Quality of the frame the camera sees; reported to user-defined target handlers while scanning.</summary>
		public static ImageTargetBuilder.FrameQuality FrameQuality = ImageTargetBuilder.FrameQuality.FRAME_QUALITY_NONE;

		/// <summary>Puts the target in view: its status becomes TRACKED and its handlers are told. False when it
		/// cannot be tracked (behaviour disabled, object inactive or its data set inactive).</summary>
		public static bool BringIntoView(TrackableBehaviour target)
		{
			if (target == null || !target.CanBeTracked)
				return false;
			target.SetStatus(TrackableBehaviour.Status.TRACKED);
			return true;
		}

		/// <summary>Same, for the target on the object of that name (e.g. "marker1", "marker2").</summary>
		public static bool BringIntoView(string objectName)
		{
			return BringIntoView(Find(objectName));
		}

		/// <summary>Takes the target out of view: its status becomes NOT_FOUND and its handlers are told.</summary>
		public static void TakeOutOfView(TrackableBehaviour target)
		{
			if (target != null)
				target.SetStatus(TrackableBehaviour.Status.NOT_FOUND);
		}

		public static void TakeOutOfView(string objectName)
		{
			TakeOutOfView(Find(objectName));
		}

		/// <summary>Forgets the trackers, data sets, camera state and frame quality.</summary>
		public static void Reset()
		{
			FrameQuality = ImageTargetBuilder.FrameQuality.FRAME_QUALITY_NONE;
			TrackerManager.Reset();
			CameraDevice.Reset();
			DataSet.sNextId = 0;
		}

		static TrackableBehaviour Find(string objectName)
		{
			GameObject go = GameObject.Find(objectName);
			return go != null ? go.GetComponent<TrackableBehaviour>() : null;
		}
	}
}
