// Stand-in for the Unity engine: coroutine handles and yield instructions (Coroutine, WaitForSeconds).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// Resumes the coroutine after the given seconds of scaled time (never while Time.timeScale is 0).
	public sealed class WaitForSeconds
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal double m_ResumeAt;
		internal Coroutine m_WaitFor;
		internal int m_LastStepFrame;
		internal bool m_Done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Stack.Push(routine);
		}
	}
}
