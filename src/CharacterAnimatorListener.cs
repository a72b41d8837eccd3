/*
 * Receives animation callbacks from the model and forwards them to IntroManager. After the camera
 * release it resets the character's intro interpolation and waits INTRODUCTION_WAIT_TIME before
 * ending the release.
 */
using UnityEngine;

public class CharacterAnimatorListener : MonoBehaviour
{
	public static float INTRODUCTION_WAIT_TIME = 0.2f;

	private CounterTimer timer;

	public void OnRelease()
	{
		IntroManager.Instance.OnRelease();
	}

	protected void ReleaseCharacter()
	{
		IntroManager.Instance.OnEndRelease();
		this.timer = null;
	}
	
	public void OnEndReleaseCamera()
	{
		if (Camera.main != null)
		{
			FredCamera fredCam = Camera.main.GetComponent<FredCamera>();
			if (fredCam)
			{
				fredCam.SwitchMode(FredCamera.Mode.NORMAL);
			}
		}

		CharHelper.GetPlayerCharacter().ResetInterpolationTimer();
		
		this.timer = new CounterTimer(INTRODUCTION_WAIT_TIME);
	}

	public void Update ()
	{
		// The timer is tested through its implicit bool conversion and cleared by
		// ReleaseCharacter, so the release fires once.
		if (this.timer)
		{
			this.timer.Update(Time.deltaTime);
			if (this.timer.Finished)
			{
				this.ReleaseCharacter();
			}
		}
	}
}
