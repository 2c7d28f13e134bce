// Stand-in for the Vuforia AR tracker (namespace Vuforia): user-defined target building. While scanning,
// the frame quality the host sets is reported to the registered handlers when it changes; a capture builds
// a TrackableSource that is handed to them on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public interface IUserDefinedTargetEventHandler
	{
		void OnInitialized();
		void OnFrameQualityChanged(ImageTargetBuilder.FrameQuality frameQuality);
		void OnNewTrackableSource(TrackableSource trackableSource);
	}

	public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour
	{
		[NonSerialized] List<IUserDefinedTargetEventHandler> mHandlers;
		[NonSerialized] bool mInitialized;
		[NonSerialized] ImageTargetBuilder.FrameQuality mReported = ImageTargetBuilder.FrameQuality.FRAME_QUALITY_NONE;

		List<IUserDefinedTargetEventHandler> Handlers { get { return mHandlers ?? (mHandlers = new List<IUserDefinedTargetEventHandler>()); } }

		static ImageTargetBuilder Builder { get { return TrackerManager.Instance.GetTracker<ObjectTracker>().ImageTargetBuilder; } }

		/// <summary>A handler registered after the builder started is told at once that it is initialised.</summary>
		public void RegisterEventHandler(IUserDefinedTargetEventHandler handler)
		{
			if (Handlers.Contains(handler))
				return;
			Handlers.Add(handler);
			if (mInitialized)
				EventHandlers.Tell(new[] { handler }, h => h.OnInitialized());
		}

		public void StartScanning() { Builder.StartScan(); }

		public void StopScanning() { Builder.StopScan(); }

		/// <summary>Builds a target from the frame the camera sees now (needs scanning and a frame quality other than NONE).</summary>
		public void BuildNewTarget(string targetName, float sceneSizeWidth)
		{
			if (!Builder.Build(targetName, sceneSizeWidth))
				Debug.LogWarning("UserDefinedTargetBuilding: no frame to build " + targetName + " from");
		}

		protected virtual void Start()
		{
			mInitialized = true;
			EventHandlers.Tell(Handlers, h => h.OnInitialized());
		}

		protected virtual void Update()
		{
			if (!mInitialized)
				return;
			ImageTargetBuilder.FrameQuality quality = Builder.GetFrameQuality();
			if (quality != mReported) {
				mReported = quality;
				EventHandlers.Tell(Handlers, h => h.OnFrameQualityChanged(quality));
			}
			TrackableSource source = Builder.GetTrackableSource();
			if (source != null)
				EventHandlers.Tell(Handlers, h => h.OnNewTrackableSource(source));
		}
	}
}
