// Stand-in for the Unity engine (UnityEngine): Behaviour, MonoBehaviour with coroutines and Invoke, yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool en = true;
		public bool enabled
		{
			get => en;
			set { if (en == value) return; en = value; if (this is MonoBehaviour mb) Runtime.Refresh(mb); }
		}
		public bool isActiveAndEnabled => en && go != null && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;
		public bool useGUILayout = true;

		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutineNamed(routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Runtime.CallMethod(this, methodName, value, out bool found);
			if (!found) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return r is IEnumerator e ? StartCoroutineNamed(e, methodName) : null;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
		internal Coroutine StartCoroutineNamed(IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (go == null || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine, methodName);
			Runtime.coroutines.Add(c);
			c.Step();
			return c;
		}
		public void StopCoroutine(string methodName) { foreach (Coroutine c in Runtime.coroutines.ToArray()) if (c.owner == this && c.methodName == methodName) c.Stop(); }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Runtime.coroutines.ToArray()) if (c.owner == this && c.Runs(routine)) c.Stop(); }
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.Stop(); }
		public void StopAllCoroutines() => Runtime.StopCoroutines(this);

		public void Invoke(string methodName, float time) => Runtime.invokes.Add(new Runtime.InvokeEntry { owner = this, method = methodName, at = Time.time + time, rate = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Runtime.invokes.Add(new Runtime.InvokeEntry { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
		public void CancelInvoke() => Runtime.invokes.RemoveAll(i => i.owner == this);
		public void CancelInvoke(string methodName) => Runtime.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		public bool IsInvoking() => Runtime.invokes.Exists(i => i.owner == this);
		public bool IsInvoking(string methodName) => Runtime.invokes.Exists(i => i.owner == this && i.method == methodName);
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float until;
		public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting => Time.realtimeSinceStartup < until;
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		Func<bool> p;
		public WaitUntil(Func<bool> predicate) { p = predicate; }
		public override bool keepWaiting => !p();
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		Func<bool> p;
		public WaitWhile(Func<bool> predicate) { p = predicate; }
		public override bool keepWaiting => p();
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;

		public bool isDone => done;
		public float progress => done ? 1f : 0.9f;
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
	}
	public class ResourceRequest : AsyncOperation
	{
		internal Object loaded;
		public Object asset => loaded;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		readonly IEnumerator routine;
		internal bool done;
		object wait;
		int waitFrame;
		float waitUntil;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName) { this.owner = owner; this.routine = routine; this.methodName = methodName; }
		internal bool Runs(IEnumerator e) => ReferenceEquals(routine, e);
		internal void Stop() { done = true; Runtime.coroutines.Remove(this); }
		internal bool WaitsEndOfFrame => wait is WaitForEndOfFrame;

		internal bool Ready(bool endOfFrame)
		{
			if (done) return false;
			switch (wait)
			{
				case WaitForEndOfFrame _: return endOfFrame && Time.frameCount >= waitFrame;
				case WaitForSeconds _: return !endOfFrame && Time.time >= waitUntil && Time.frameCount > waitFrame;
				case Coroutine c: return !endOfFrame && c.done;
				case AsyncOperation op: return !endOfFrame && op.isDone && Time.frameCount > waitFrame;
				case IEnumerator e: return !endOfFrame && !e.MoveNext();
				default: return !endOfFrame && Time.frameCount > waitFrame;
			}
		}

		internal void Step()
		{
			if (done) return;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e, owner); more = false; }
			if (!more || Object.IsNull(owner)) { done = true; Runtime.coroutines.Remove(this); return; }
			wait = routine.Current;
			waitFrame = Time.frameCount;
			if (wait is WaitForSeconds ws) waitUntil = Time.time + ws.seconds;
			else if (wait is WaitForEndOfFrame) waitFrame = Runtime.inFrame ? Time.frameCount : Time.frameCount + 1;
			else if (wait is IEnumerator e && !(e is CustomYieldInstruction)) wait = owner.StartCoroutineNamed(e, null);
		}
	}
}
