// Stand-in for iTween as renamed "iTweenTorvaDor" inside the torvaDor SDK: Init, Hash and ValueTo with
// EaseType.easeInOutQuad. ValueTo adds a tween component to the target that, each frame, sends the eased value
// to the "onupdate" method of the target and, at the end, calls the "oncomplete" method of "oncompletetarget".
using System.Collections;
using UnityEngine;

public class iTweenTorvaDor : MonoBehaviour
{
	public enum EaseType
	{
		easeInOutQuad
	}

	private float from;
	private float to;
	private float time;
	private bool ignoreTimeScale;
	private string onUpdate;
	private string onComplete;
	private GameObject onCompleteTarget;
	private float runningTime;

	// Nothing to prepare: a tween starts with ValueTo.
	public static void Init(GameObject target)
	{
	}

	// Name/value pairs into a table, the names lower-cased, as ValueTo looks them up.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hashTable = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hashTable[((string)args[i]).ToLower()] = args[i + 1];
		}
		return hashTable;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTweenTorvaDor tween = target.AddComponent<iTweenTorvaDor>();
		tween.from = (float)args["from"];
		tween.to = (float)args["to"];
		tween.time = (float)args["time"];
		tween.ignoreTimeScale = (bool)args["ignoretimescale"];
		tween.onUpdate = (string)args["onupdate"];
		tween.onComplete = (string)args["oncomplete"];
		tween.onCompleteTarget = (GameObject)args["oncompletetarget"];
	}

	private void Update()
	{
		runningTime += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float percentage = Mathf.Clamp01(runningTime / time);

		Engine.SendMessage(gameObject, onUpdate, EaseInOutQuad(from, to, percentage));

		if (percentage >= 1f)
		{
			Engine.SendMessage(onCompleteTarget, onComplete, null);
			Destroy(this);
		}
	}

	private static float EaseInOutQuad(float start, float end, float value)
	{
		value /= .5f;
		end -= start;
		if (value < 1)
		{
			return end * 0.5f * value * value + start;
		}
		value--;
		return -end * 0.5f * (value * (value - 2) - 1) + start;
	}
}
