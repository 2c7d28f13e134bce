// Stand-in for the NGUI UI library: EventDelegate, a callback or a target + method name, kept in lists that
// widgets run on their events (onClick, onChange, onFinished).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
		mTarget = call?.Target as MonoBehaviour;
		mMethodName = call?.Method.Name;
	}
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	public bool isValid => mCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName));

	// Runs the callback (or the target's method of that name, private ones too, with no argument);
	// false when it is not valid or its target was destroyed.
	public bool Execute()
	{
		if (mCallback != null)
		{
			if (mCallback.Target is UnityEngine.Object o && o == null) return false;
			mCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m == null) continue;
			try { m.Invoke(mTarget, null); }
			catch (TargetInvocationException e) when (e.InnerException != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}
		Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName + "()");
		return false;
	}

	public override bool Equals(object obj)
	{
		if (obj == null) return !isValid;
		if (obj is Callback c)
		{
			if (mCallback != null) return mCallback.Equals(c);
			return ReferenceEquals(c.Target, mTarget) && c.Method.Name == mMethodName;
		}
		if (obj is EventDelegate d) return ReferenceEquals(d.mTarget, mTarget) && d.mMethodName == mMethodName && Equals(d.mCallback, mCallback);
		return false;
	}
	public override int GetHashCode() => (mMethodName ?? "").GetHashCode();
	public override string ToString() => mTarget != null ? mTarget.GetType().Name + "/" + mMethodName : (mCallback != null ? "[delegate]" : "[none]");

	// Runs every delegate of the list; a callback may change the list; an exception in one is logged and the
	// others still run.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count;)
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				try { del.Execute(); }
				catch (Exception e) { Debug.LogException(e); }
				if (i >= list.Count) break;
				if (list[i] != del) continue;
			}
			i++;
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list) if (d != null && d.Equals(callback)) return d;
		EventDelegate n = new EventDelegate(callback);
		list.Add(n);
		return n;
	}
}
