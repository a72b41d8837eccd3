// Stand-in for the GUI3D kit's popup transitions (GUI3DTransition, GUI3DPopFrontTransition,
// GUI3DOnTransitionEndEvent, GUI3DTransitionUtils): a small working replacement. The intro shows
// the popup and its background, the outro hides the popup when it ends and raises
// TransitionEndEvent. Transitions run in real time, so popups also open and close while the game
// is paused.
using System;
using UnityEngine;

public class GUI3DOnTransitionEndEvent
{
}

public class GUI3DTransition : MonoBehaviour
{
	/// <summary>The dimming background shown behind the popup.</summary>
	public GameObject background;
	public float duration = 0.25f;

	public event Action<GUI3DOnTransitionEndEvent> TransitionEndEvent;

	protected bool backgroundAutoDisable = true;
	protected bool outro;
	private bool running;
	private float elapsed;

	void OnEnable()
	{
		StartIntroTransition();
	}

	public void StartIntroTransition()
	{
		gameObject.SetActive(true);
		BackgroundSetActive(true);
		outro = false;
		Begin();
	}

	public void StartOutroTransition()
	{
		if (outro)
		{
			return;
		}
		outro = true;
		Begin();
	}

	public void BackgroundSetActive(bool active)
	{
		if (background != null)
		{
			background.SetActive(active);
		}
	}

	private void Begin()
	{
		running = true;
		elapsed = 0f;
		Animate(0f);
	}

	void Update()
	{
		if (!running)
		{
			return;
		}
		elapsed += Time.unscaledDeltaTime;
		float progress = Mathf.Clamp01(elapsed / duration);
		Animate(progress);
		if (progress < 1f)
		{
			return;
		}

		running = false;
		if (outro)
		{
			gameObject.SetActive(false);
			if (backgroundAutoDisable)
			{
				BackgroundSetActive(false);
			}
		}
		if (TransitionEndEvent != null)
		{
			TransitionEndEvent(new GUI3DOnTransitionEndEvent());
		}
	}

	/// <summary>Shows the transition's state at progress 0..1 of the intro or outro.</summary>
	protected virtual void Animate(float progress)
	{
	}
}

/// <summary>The popup grows to the front in the intro and shrinks away in the outro.</summary>
public class GUI3DPopFrontTransition : GUI3DTransition
{
	public void SetBackgroundAutoDisable(bool autoDisable)
	{
		backgroundAutoDisable = autoDisable;
	}

	protected override void Animate(float progress)
	{
		float scale = GUI3DTransitionUtils.QuadEaseOut(progress, 0f, 1f, 1f);
		if (outro)
		{
			scale = 1f - scale;
		}
		transform.localScale = Vector3.one * scale;
	}
}

public static class GUI3DTransitionUtils
{
	/// <summary>Quadratic ease-out: time t of duration d, from b by change c.</summary>
	public static float QuadEaseOut(float t, float b, float c, float d)
	{
		t /= d;
		return -c * t * (t - 2f) + b;
	}
}
