// Stand-in for the Unity engine (UnityEngine): Animation, Animator and audio; what plays is recorded for the host (EngineHost).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend, Additive }

	public class AnimationEvent
	{
		public float time, floatParameter;
		public int intParameter;
		public string functionName, stringParameter;
		public Object objectReferenceParameter;
	}

	public class AnimationClip : Object
	{
		public float length = 1f, frameRate = 30f;
		public WrapMode wrapMode;
		public bool legacy = true;
		readonly List<AnimationEvent> evs = new List<AnimationEvent>();
		public AnimationEvent[] events { get => evs.ToArray(); set { evs.Clear(); if (value != null) evs.AddRange(value); } }
		public void AddEvent(AnimationEvent e) => evs.Add(e);
	}

	public class AnimationState
	{
		internal Animation owner;
		internal float startTime, lastTick = -1;
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float weight { get; set; } = 1f;
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public float length => clip != null ? clip.length : 1f;
		public int layer { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		float timeSet = -1;
		public float time
		{
			get => enabled ? (timeSet >= 0 ? timeSet : (Time.time - startTime) * speed) : 0;
			set { startTime = Time.time - value / (speed == 0 ? 1 : speed); timeSet = -1; }
		}
		public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
		internal bool Playing
		{
			get
			{
				if (!enabled) return false;
				WrapMode w = wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode;
				if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
				float t = time;
				return speed >= 0 ? t < length : t > 0;
			}
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true, animatePhysics;
		public WrapMode wrapMode;

		AnimationState State(string n, bool create)
		{
			foreach (AnimationState s in states) if (s.name == n) return s;
			if (!create) return null;
			var st = new AnimationState { owner = this, name = n, clip = clip != null && clip.name == n ? clip : new AnimationClip { name = n } };
			states.Add(st);
			return st;
		}
		public AnimationState this[string name] => State(name, true);
		public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();
		public int GetClipCount() => states.Count;
		public AnimationClip GetClip(string n) => State(n, false)?.clip;
		public void AddClip(AnimationClip c, string n) { AnimationState s = State(n, true); s.clip = c; }
		public void RemoveClip(string n) => states.RemoveAll(s => s.name == n);
		public bool isPlaying { get { foreach (AnimationState s in states) if (s.Playing) return true; return false; } }
		public bool IsPlaying(string n) => State(n, false)?.Playing ?? false;

		public bool Play() => Play(clip != null ? clip.name : states.Count > 0 ? states[0].name : "");
		public bool Play(PlayMode mode) => Play();
		public bool Play(string n) => Play(n, PlayMode.StopSameLayer);
		public bool Play(string n, PlayMode mode)
		{
			if (string.IsNullOrEmpty(n)) return false;
			foreach (AnimationState s in states) s.enabled = false;
			AnimationState st = State(n, true);
			st.enabled = true;
			st.time = st.speed < 0 ? st.length : 0;
			st.lastTick = -1;
			EngineHost.AnimationsPlayed.Add(name + ":" + n);
			return true;
		}
		public void CrossFade(string n) => Play(n);
		public void CrossFade(string n, float fade) => Play(n);
		public void CrossFade(string n, float fade, PlayMode mode) => Play(n);
		public AnimationState PlayQueued(string n) { Play(n); return State(n, false); }
		public AnimationState PlayQueued(string n, QueueMode q) => PlayQueued(n);
		public void Blend(string n) => Play(n);
		public void Blend(string n, float w) => Play(n);
		public void Stop() { foreach (AnimationState s in states) s.enabled = false; }
		public void Stop(string n) { AnimationState s = State(n, false); if (s != null) s.enabled = false; }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0; }
		public void Rewind(string n) { AnimationState s = State(n, false); if (s != null) s.time = 0; }
		public void Sample() { }

		bool autoPlayed;
		// Called each frame (after Update): plays the default clip at first, fires animation events whose time was passed.
		internal void Tick()
		{
			if (!autoPlayed) { autoPlayed = true; if (playAutomatically && clip != null && !isPlaying) Play(); }
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled || s.clip == null) { s.lastTick = -1; continue; }
				float t = Math.Min(s.time, s.length), from = s.lastTick;
				s.lastTick = t;
				foreach (AnimationEvent e in s.clip.events)
					if (e.time <= t && e.time > from)
					{
						object arg = e.objectReferenceParameter != null ? e.objectReferenceParameter : !string.IsNullOrEmpty(e.stringParameter) ? e.stringParameter
							: e.intParameter != 0 ? e.intParameter : e.floatParameter != 0 ? (object)e.floatParameter : null;
						if (!string.IsNullOrEmpty(e.functionName)) go.SendMessage(e.functionName, arg, SendMessageOptions.DontRequireReceiver);
					}
			}
		}
	}

	public class RuntimeAnimatorController : Object { }
	public struct AnimatorStateInfo
	{
		internal string stateName;
		public float normalizedTime { get; internal set; }
		public float length => 1f;
		public bool IsName(string n) => stateName == n || (stateName != null && stateName.EndsWith("." + n));
		public int nameHash => stateName?.GetHashCode() ?? 0;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state = "";
		float stateStart;
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		void Record(string what) => EngineHost.AnimationsPlayed.Add(name + ":" + what);
		public void Play(string stateName) => Play(stateName, -1, 0);
		public void Play(string stateName, int layer) => Play(stateName, layer, 0);
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; stateStart = Time.time - normalizedTime; Record(stateName); }
		public void CrossFade(string stateName, float t) => Play(stateName);
		public void SetTrigger(string n) { parameters[n] = true; Record(n); }
		public void ResetTrigger(string n) => parameters[n] = false;
		public void SetBool(string n, bool v) { parameters[n] = v; Record(n + "=" + v); }
		public bool GetBool(string n) => parameters.TryGetValue(n, out object v) && v is bool b && b;
		public void SetFloat(string n, float v) => parameters[n] = v;
		public float GetFloat(string n) => parameters.TryGetValue(n, out object v) && v is float f ? f : 0;
		public void SetInteger(string n, int v) { parameters[n] = v; Record(n + "=" + v); }
		public int GetInteger(string n) => parameters.TryGetValue(n, out object v) && v is int i ? i : 0;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { stateName = state, normalizedTime = (Time.time - stateStart) * speed };
		public static int StringToHash(string n) => n.GetHashCode();
	}

	public enum AudioType { UNKNOWN, WAV = 20, OGGVORBIS = 14, MPEG = 13 }

	public class AudioClip : Object
	{
		public float length = 1f;
		public int samples = 44100, channels = 1, frequency = 44100;
		public bool isReadyToPlay => true;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = lengthSamples / (float)Math.Max(1, frequency) };
	}

	public class AudioSource : Behaviour
	{
		float playStart = -1;
		bool paused;
		public AudioClip clip;
		public bool mute, loop, playOnAwake = true, ignoreListenerVolume, bypassEffects;
		public float volume = 1f, pitch = 1f, panStereo, spatialBlend, minDistance = 1, maxDistance = 500;
		public int priority = 128;
		public float time { get => playStart < 0 ? 0 : Time.time - playStart; set => playStart = Time.time - value; }
		public bool isPlaying => playStart >= 0 && !paused && (loop || clip == null || Time.time - playStart < clip.length);
		void Record(AudioClip c) { if (c != null && !mute && enabled && AudioListener.volume > 0 && !AudioListener.pause) EngineHost.SoundsPlayed.Add(name + ":" + c.name); }
		public void Play() { playStart = Time.time; paused = false; Record(clip); }
		public void Play(ulong delay) => Play();
		public void PlayDelayed(float delay) => Play();
		public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
		public void PlayOneShot(AudioClip c, float volumeScale) => Record(c);
		public void Stop() { playStart = -1; paused = false; }
		public void Pause() => paused = true;
		public void UnPause() => paused = false;
		public static void PlayClipAtPoint(AudioClip c, Vector3 p) { if (c != null && AudioListener.volume > 0) EngineHost.SoundsPlayed.Add("(point):" + c.name); }
		public static void PlayClipAtPoint(AudioClip c, Vector3 p, float v) => PlayClipAtPoint(c, p);
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
