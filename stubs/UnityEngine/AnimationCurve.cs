// Stand-in for the Unity engine: AnimationCurve. The curves are drawn in the editor and no code builds keys, so every
// curve here has none and evaluates as an empty curve does, to 0.
using System;

namespace UnityEngine
{
	[Serializable]
	public class AnimationCurve
	{
		public float Evaluate(float time)
		{
			return 0f;
		}
	}
}
