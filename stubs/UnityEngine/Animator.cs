// Stand-in for the Unity engine: Animator (no clips play; parameters are not kept). Clip events registered with the stand-in hook
// Animator.AddClipEvent(trigger, delay, message) send message to the GameObject delay seconds (scaled time,
// times speed) after SetTrigger(trigger).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		class ClipEvent
		{
			public string trigger;
			public float delay;
			public string message;
		}

		class PendingEvent
		{
			public float remaining;
			public string message;
		}

		static readonly List<ClipEvent> clipEvents = new List<ClipEvent>();

		readonly List<PendingEvent> pending = new List<PendingEvent>();

		public float speed = 1f;
		public bool applyRootMotion;

		public static void AddClipEvent(string trigger, float delay, string message)
		{
			clipEvents.Add(new ClipEvent { trigger = trigger, delay = delay, message = message });
		}

		public static void ClearClipEvents() { clipEvents.Clear(); }

		public void SetTrigger(string name)
		{
			foreach (ClipEvent e in clipEvents)
				if (e.trigger == name) pending.Add(new PendingEvent { remaining = e.delay, message = e.message });
		}

		public void ResetTrigger(string name) { }

		public void SetBool(string name, bool value) { }

		public void SetFloat(string name, float value) { }

		void Update()
		{
			if (pending.Count == 0) return;
			float dt = Time.deltaTime * speed;
			foreach (PendingEvent e in pending.ToArray())
			{
				e.remaining -= dt;
				if (e.remaining <= 0f)
				{
					pending.Remove(e);
					Engine.SendMessage(gameObject, e.message, null);
				}
			}
		}
	}
}
