// Stand-in for Unity's legacy Animation component: named states over clips, played in scaled time
// for the clip's length (backwards from the end at a negative speed), sending the clip's events.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public bool enabled;

		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		public List<string> clipNames = new List<string>();
		public List<AnimationClip> clips = new List<AnimationClip>();
		private readonly List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip clip, string newName)
		{
			clipNames.Add(newName);
			clips.Add(clip);
		}

		public AnimationState this[string name] { get { return States().Find(s => s.name == name); } }

		public bool isPlaying { get { return States().Exists(s => s.enabled); } }

		public IEnumerator GetEnumerator()
		{
			return States().GetEnumerator();
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return false;
			foreach (AnimationState s in states)
				if (s != state)
					s.enabled = false;
			if (!state.enabled)
				state.time = state.speed < 0f ? state.length : 0f;
			state.enabled = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in States()) {
				s.enabled = false;
				s.time = 0f;
			}
		}

		private List<AnimationState> States()
		{
			for (int i = 0; i < clips.Count; i++)
				Add(clipNames[i], clips[i]);
			if (clip != null)
				Add(clip.name, clip);
			return states;
		}

		private void Add(string name, AnimationClip c)
		{
			if (c != null && !states.Exists(s => s.name == name))
				states.Add(new AnimationState { name = name, clip = c });
		}

		private void Update()
		{
			// Only the component's wrapMode is used, where Unity also lets each state and clip set
			// its own; PingPong here stops and rewinds like Once, unlike Unity, which plays the
			// clip back and forth.
			WrapMode mode = wrapMode == WrapMode.Default ? WrapMode.Once : wrapMode;
			foreach (AnimationState s in States().ToArray()) {
				if (!s.enabled)
					continue;
				float from = s.time;
				s.time += Time.deltaTime * s.speed;
				s.clip.SendEvents(gameObject, Math.Min(from, s.time), Math.Min(Math.Max(from, s.time), s.length));
				if (s.time >= 0f && s.time < s.length)
					continue;
				if (mode == WrapMode.Loop && s.length > 0f)
					s.time = (s.time % s.length + s.length) % s.length;
				else if (mode == WrapMode.ClampForever)
					s.time = Math.Max(0f, Math.Min(s.time, s.length));
				else {
					s.enabled = false;
					s.time = 0f;
				}
			}
		}
	}
}
