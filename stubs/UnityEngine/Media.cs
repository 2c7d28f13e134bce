// Stand-in for the Unity engine (UnityEngine): Animation, Animator and audio; what plays is recorded for the host (EngineHost).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationEvent
	{
		public float time, floatParameter;
		public int intParameter;
		public string functionName, stringParameter;
		public Object objectReferenceParameter;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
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
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public float length => clip != null ? clip.length : 1f;
		public float time
		{
			get => enabled ? (Time.time - startTime) * speed : 0;
			set => startTime = Time.time - value / (speed == 0 ? 1 : speed);
		}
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
		public bool playAutomatically = true;
		public WrapMode wrapMode;

		AnimationState State(string n)
		{
			foreach (AnimationState s in states) if (s.name == n) return s;
			// An unknown name creates a new state with an empty, event-free clip, so the indexer
			// never returns null and Play only fails on a null or empty name. Unity's indexer
			// returns null, and its Play returns false, for a clip the component does not have.
			var st = new AnimationState { owner = this, name = n, clip = clip != null && clip.name == n ? clip : new AnimationClip { name = n } };
			states.Add(st);
			return st;
		}
		public AnimationState this[string name] => State(name);
		public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();
		public bool isPlaying { get { foreach (AnimationState s in states) if (s.Playing) return true; return false; } }

		public bool Play() => Play(clip != null ? clip.name : states.Count > 0 ? states[0].name : "");
		public bool Play(string n) => Play(n, PlayMode.StopSameLayer);
		public bool Play(string n, PlayMode mode)
		{
			if (string.IsNullOrEmpty(n)) return false;
			foreach (AnimationState s in states) s.enabled = false;
			AnimationState st = State(n);
			st.enabled = true;
			st.time = st.speed < 0 ? st.length : 0;
			st.lastTick = -1;
			EngineHost.AnimationsPlayed.Add(name + ":" + n);
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) s.enabled = false; }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0; }

		bool autoPlayed;
		// The object deactivated: its animations stop, and the default clip plays again once it is active.
		internal void Deactivated() { autoPlayed = false; Stop(); }
		// Called each frame (after Update): plays the default clip once active, fires animation events whose time was passed.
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

	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop, playOnAwake = true;
		public float volume = 1f;
		/// <summary>
		/// A muted source records nothing here, whereas Unity still plays a muted source, silently.
		/// </summary>
		void Record(AudioClip c) { if (c != null && !mute && enabled && AudioListener.volume > 0 && !AudioListener.pause) EngineHost.SoundsPlayed.Add(name + ":" + c.name); }
		public void Play() => Record(clip);
		public void PlayOneShot(AudioClip c, float volumeScale) => Record(c);
		/// <summary>
		/// This Stop does nothing, while Unity stops the clip that is playing.
		/// </summary>
		public void Stop() { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
