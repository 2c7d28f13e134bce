// Stand-in for the Vuforia AR tracker (namespace Vuforia): trackable targets. No camera: a target's status
// changes only when the host or a test brings it into view or out of it (VuforiaHost), and each change is
// passed to the target's registered ITrackableEventHandlers
// (EventHandlers.Tell, which the user-defined target building uses too).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	/// <summary>A target the tracker knows, as a data set holds it.</summary>
	public interface Trackable
	{
		int ID { get; }
		string Name { get; }
	}

	internal static class EventHandlers
	{
		/// <summary>Calls each of the handlers registered now; an exception in one is logged and the others are still called.</summary>
		internal static void Tell<T>(IEnumerable<T> handlers, Action<T> call)
		{
			foreach (T handler in new List<T>(handlers)) {
				try {
					call(handler);
				} catch (Exception e) {
					Debug.LogError(e.ToString());
				}
			}
		}
	}

	public abstract class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

		protected internal string mTrackableName = "";
		[NonSerialized] Status mStatus = Status.NOT_FOUND;
		[NonSerialized] List<ITrackableEventHandler> mHandlers;
		[NonSerialized] internal DataSet mDataSet;

		public string TrackableName { get { return string.IsNullOrEmpty(mTrackableName) ? name : mTrackableName; } }

		List<ITrackableEventHandler> Handlers { get { return mHandlers ?? (mHandlers = new List<ITrackableEventHandler>()); } }

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
		{
			if (!Handlers.Contains(handler))
				Handlers.Add(handler);
		}

		/// <summary>A target can be seen while it is enabled, its object active and its data set (if any) active.</summary>
		internal bool CanBeTracked { get { return enabled && gameObject.activeInHierarchy && (mDataSet == null || mDataSet.IsActive); } }

		internal void SetStatus(Status newStatus)
		{
			if (newStatus == mStatus)
				return;
			Status previous = mStatus;
			mStatus = newStatus;
			EventHandlers.Tell(Handlers, h => h.OnTrackableStateChanged(previous, newStatus));
		}

		/// <summary>A disabled or deactivated target is no longer tracked.</summary>
		protected virtual void OnDisable()
		{
			SetStatus(Status.NOT_FOUND);
		}
	}

	public abstract class DataSetTrackableBehaviour : TrackableBehaviour { }

	public abstract class ImageTargetAbstractBehaviour : DataSetTrackableBehaviour
	{
		protected Vector2 mSize = new Vector2(1f, 1f);

		public Vector2 GetSize() { return mSize; }

		/// <summary>Sets the width, keeping the aspect ratio.</summary>
		public void SetWidth(float width)
		{
			float aspect = mSize.x != 0f ? mSize.y / mSize.x : 1f;
			mSize = new Vector2(width, width * aspect);
		}
	}

	public class ImageTargetBehaviour : ImageTargetAbstractBehaviour { }

	public abstract class MarkerAbstractBehaviour : DataSetTrackableBehaviour { }
	public abstract class MultiTargetAbstractBehaviour : DataSetTrackableBehaviour { }
	public abstract class ObjectTargetAbstractBehaviour : DataSetTrackableBehaviour { }
	public abstract class PropAbstractBehaviour : TrackableBehaviour { }
	public abstract class SurfaceAbstractBehaviour : TrackableBehaviour { }
	public abstract class WordAbstractBehaviour : TrackableBehaviour { }

	/// <summary>What a user-defined target capture produced: the target's name and width.</summary>
	public class TrackableSource
	{
		public readonly string Name;
		public readonly float Width;

		internal TrackableSource(string name, float width)
		{
			Name = name;
			Width = width;
		}
	}

	public class DataSet
	{
		class Target : Trackable
		{
			public int ID { get; set; }
			public string Name { get; set; }
			public TrackableBehaviour Behaviour;
		}

		internal static int sNextId;
		readonly List<Target> mTargets = new List<Target>();

		public bool IsActive { get; internal set; }

		public IEnumerable<Trackable> GetTrackables()
		{
			return mTargets.ConvertAll(t => (Trackable)t);
		}

		/// <summary>Turns the given object (a copy of the template target) into the trackable built from the source.
		/// The data set must be inactive. Returns the object's target behaviour, or null.</summary>
		public DataSetTrackableBehaviour CreateTrackable(TrackableSource source, GameObject gameObject)
		{
			if (IsActive || source == null || gameObject == null) {
				Debug.LogError("DataSet.CreateTrackable: the data set must be inactive and the source and object given");
				return null;
			}
			ImageTargetAbstractBehaviour target = gameObject.GetComponent<ImageTargetAbstractBehaviour>();
			if (target == null)
				target = gameObject.AddComponent<ImageTargetBehaviour>();
			target.SetWidth(source.Width);
			target.mTrackableName = source.Name;
			var entry = new Target { ID = ++sNextId, Name = source.Name, Behaviour = target };
			target.mDataSet = this;
			mTargets.Add(entry);
			return target;
		}

		/// <summary>Removes a trackable (the data set must be inactive), destroying its object when asked.</summary>
		public bool Destroy(Trackable trackable, bool destroyGameObject)
		{
			Target entry = trackable as Target;
			if (IsActive || entry == null || !mTargets.Remove(entry))
				return false;
			if (entry.Behaviour != null) {
				entry.Behaviour.mDataSet = null;
				if (destroyGameObject)
					UnityEngine.Object.Destroy(entry.Behaviour.gameObject);
			}
			return true;
		}
	}
}
