// Stand-in for the Unity engine: Behaviour (enabled) and MonoBehaviour (Invoke, StartCoroutine, StopAllCoroutines); the engine loop sends their messages.
using System.Collections;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		internal bool m_Awoken;          // Awake was sent
		internal bool m_Running;         // OnEnable was sent and OnDisable not yet
		internal bool m_Started;         // Start was sent
		internal bool m_Pending;         // waiting for the end of a scene build

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				Engine.Refresh(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public MonoBehaviour()
		{
		}

		// Calls the method (no parameters, private too) after time seconds of scaled game time.
		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this);
		}
	}
}
