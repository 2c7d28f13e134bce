// Stand-in for the Vuforia AR tracker (namespace Vuforia): tracker manager, object tracker with its data
// sets and image target builder, and the camera device. They keep the state they are given; the frame
// quality the camera sees is what the host sets (VuforiaHost.FrameQuality).
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public abstract class Tracker
	{
		public bool Start() { return true; }
		public void Stop() { }
	}

	public class ObjectTracker : Tracker
	{
		readonly List<DataSet> mDataSets = new List<DataSet>();
		readonly ImageTargetBuilder mBuilder = new ImageTargetBuilder();

		public ImageTargetBuilder ImageTargetBuilder { get { return mBuilder; } }

		public DataSet CreateDataSet()
		{
			var dataSet = new DataSet();
			mDataSets.Add(dataSet);
			return dataSet;
		}

		public bool ActivateDataSet(DataSet dataSet)
		{
			if (dataSet == null || !mDataSets.Contains(dataSet))
				return false;
			dataSet.IsActive = true;
			return true;
		}

		public bool DeactivateDataSet(DataSet dataSet)
		{
			if (dataSet == null || !dataSet.IsActive)
				return false;
			dataSet.IsActive = false;
			return true;
		}
	}

	public class TrackerManager
	{
		static TrackerManager sInstance;
		ObjectTracker mObjectTracker;

		public static TrackerManager Instance { get { return sInstance ?? (sInstance = new TrackerManager()); } }

		internal static void Reset() { sInstance = null; }

		/// <summary>The tracker of that type (created on first use); null for a tracker type that is not stood in for.</summary>
		public T GetTracker<T>() where T : Tracker
		{
			if (!typeof(T).IsAssignableFrom(typeof(ObjectTracker)))
				return null;
			return (T)(Tracker)(mObjectTracker ?? (mObjectTracker = new ObjectTracker()));
		}
	}

	/// <summary>Scans camera frames and builds user-defined targets from them.</summary>
	public class ImageTargetBuilder
	{
		public enum FrameQuality { FRAME_QUALITY_NONE = -1, FRAME_QUALITY_LOW = 0, FRAME_QUALITY_MEDIUM = 1, FRAME_QUALITY_HIGH = 2 }

		TrackableSource mBuilt;

		public bool IsScanning { get; private set; }

		public bool StartScan() { IsScanning = true; return true; }
		public bool StopScan() { IsScanning = false; return true; }

		/// <summary>While scanning, the quality of the frame the camera sees (set by the host); otherwise NONE.</summary>
		public FrameQuality GetFrameQuality()
		{
			return IsScanning ? VuforiaHost.FrameQuality : FrameQuality.FRAME_QUALITY_NONE;
		}

		/// <summary>Builds a target from the current frame; needs scanning and a frame of some quality.</summary>
		public bool Build(string targetName, float sceneSizeWidth)
		{
			FrameQuality quality = GetFrameQuality();
			if (quality == FrameQuality.FRAME_QUALITY_NONE)
				return false;
			mBuilt = new TrackableSource(targetName, sceneSizeWidth);
			return true;
		}

		/// <summary>The target built since the last call, or null.</summary>
		public TrackableSource GetTrackableSource()
		{
			TrackableSource built = mBuilt;
			mBuilt = null;
			return built;
		}
	}

	public class CameraDevice
	{
		public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }

		static CameraDevice sInstance;

		public static CameraDevice Instance { get { return sInstance ?? (sInstance = new CameraDevice()); } }

		internal static void Reset() { sInstance = null; }

		/// <summary>The camera runs while an enabled QCARBehaviour is alive.</summary>
		public bool IsRunning { get; internal set; }

		/// <summary>The focus mode can only be set while the camera runs.</summary>
		public bool SetFocusMode(FocusMode mode)
		{
			return IsRunning;
		}
	}
}
