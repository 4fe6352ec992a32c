// Stand-in for Unity's Mecanim Animator, clips and animation events. States are full names ("base.run");
// a bool or trigger parameter "toX" leads to the state "base.x". The state of the true bool plays (looping);
// a trigger plays its state once for its clip's length, then the state of the true bool resumes. Clip events
// are sent as messages when their time passes. The host gives clips with AddClip(stateName, clip).
// The animator steps in FixedUpdate (Unity's "Animate Physics" mode), so each state lasts at least one step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public string functionName;
		public float time;
		public string stringParameter;
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	public class AnimationClip : Object
	{
		public float length;
		private readonly List<AnimationEvent> clipEvents = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt)
		{
			clipEvents.Add(evt);
		}

		// sends the events with from <= time < to (and time == to at the clip's end)
		internal void SendEvents(GameObject target, float from, float to)
		{
			foreach (AnimationEvent e in clipEvents.ToArray()) {
				if (target == null || e.time < from || e.time > to || e.time == to && to < length)
					continue;
				if (e.objectReferenceParameter != null)
					target.SendMessage(e.functionName, e.objectReferenceParameter);
				else if (!string.IsNullOrEmpty(e.stringParameter))
					target.SendMessage(e.functionName, e.stringParameter);
				else if (e.floatParameter != 0f)
					target.SendMessage(e.functionName, e.floatParameter);
				else if (e.intParameter != 0)
					target.SendMessage(e.functionName, e.intParameter);
				else
					target.SendMessage(e.functionName);
			}
		}
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
		public float normalizedTime;
		public float length;

		public bool IsName(string name)
		{
			return nameHash != 0 && Animator.StringToHash(name) == nameHash;
		}
	}

	public class Animator : Behaviour
	{
		public List<string> stateNames = new List<string>();
		public List<AnimationClip> stateClips = new List<AnimationClip>();

		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		private readonly List<string> trueBools = new List<string>();
		private string current;
		private float time;
		private bool playingAction;
		private string next;

		public void AddClip(string stateName, AnimationClip clip)
		{
			stateNames.Add(stateName);
			stateClips.Add(clip);
		}

		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name)
				h = (h ^ c) * 16777619;
			return (int)h;
		}

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
			trueBools.Remove(name);
			if (value)
				trueBools.Add(name);
		}

		public bool GetBool(string name)
		{
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}

		public void SetTrigger(string name)
		{
			next = StateOf(name);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return Info(current, time);
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
		{
			return Info(next, 0f);
		}

		private static string StateOf(string parameter)
		{
			if (parameter.StartsWith("to", StringComparison.Ordinal) && parameter.Length > 2)
				return "base." + char.ToLowerInvariant(parameter[2]) + parameter.Substring(3);
			return "base." + parameter;
		}

		private AnimationClip ClipOf(string state)
		{
			int i = stateNames.IndexOf(state);
			return i < 0 ? null : stateClips[i];
		}

		private AnimatorStateInfo Info(string state, float t)
		{
			if (state == null)
				return new AnimatorStateInfo();
			AnimationClip clip = ClipOf(state);
			float length = clip == null ? 0f : clip.length;
			return new AnimatorStateInfo { nameHash = StringToHash(state), length = length, normalizedTime = length > 0f ? t / length : 1f };
		}

		private void FixedUpdate()
		{
			if (next != null) {
				current = next;
				next = null;
				time = 0f;
				playingAction = true;
				return;
			}
			string boolState = trueBools.Count > 0 ? StateOf(trueBools[trueBools.Count - 1]) : null;
			if (!playingAction && boolState != null && boolState != current) {
				current = boolState;
				time = 0f;
				return;
			}
			if (current == null)
				return;
			AnimationClip clip = ClipOf(current);
			float length = clip == null ? 0f : clip.length;
			float from = time;
			time += Time.deltaTime;
			if (time < length) {
				if (clip != null)
					clip.SendEvents(gameObject, from, time);
				return;
			}
			if (clip != null)
				clip.SendEvents(gameObject, from, length);
			if (playingAction) {
				playingAction = false;
				if (boolState != null)
					current = boolState;
				time = 0f;
			} else {
				time = length > 0f ? time % length : 0f;
				if (clip != null)
					clip.SendEvents(gameObject, 0f, time);
			}
		}
	}
}
