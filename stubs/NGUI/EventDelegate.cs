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
	public bool oneShot;

	public EventDelegate() { }
	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public MonoBehaviour target { get => mTarget; set { mTarget = value; mCallback = null; } }
	public string methodName { get => mMethodName; set { mMethodName = value; mCallback = null; } }

	public bool isValid => mCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName));

	public void Set(Callback call)
	{
		mCallback = call;
		mTarget = call?.Target as MonoBehaviour;
		mMethodName = call?.Method.Name;
	}
	public void Set(MonoBehaviour target, string methodName) { mCallback = null; mTarget = target; mMethodName = methodName; }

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

	// Runs every delegate of the list; a callback may change the list; one-shot ones are removed after running;
	// an exception in one is logged and the others still run.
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
				if (del.oneShot) { list.RemoveAt(i); continue; }
			}
			i++;
		}
	}

	public static bool IsValid(List<EventDelegate> list)
	{
		if (list != null) foreach (EventDelegate d in list) if (d != null && d.isValid) return true;
		return false;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate d = new EventDelegate(callback);
		list.Clear();
		list.Add(d);
		return d;
	}
	public static void Set(List<EventDelegate> list, EventDelegate del) { if (list == null) return; list.Clear(); list.Add(del); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) => Add(list, callback, false);
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list) if (d != null && d.Equals(callback)) return d;
		EventDelegate n = new EventDelegate(callback) { oneShot = oneShot };
		list.Add(n);
		return n;
	}
	public static void Add(List<EventDelegate> list, EventDelegate ev) => Add(list, ev, ev != null && ev.oneShot);
	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null || ev == null) return;
		foreach (EventDelegate d in list) if (d != null && d.Equals(ev)) return;
		ev.oneShot = oneShot;
		list.Add(ev);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		int i = list.FindIndex(d => d != null && d.Equals(callback));
		if (i < 0) return false;
		list.RemoveAt(i);
		return true;
	}
	public static bool Remove(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null) return false;
		int i = list.FindIndex(d => d != null && d.Equals(ev));
		if (i < 0) return false;
		list.RemoveAt(i);
		return true;
	}
}
