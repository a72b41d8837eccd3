/*
 * The follow camera on the main camera. In INTRO it holds the pose it had at Start, looking at the
 * intro; in NORMAL it eases toward a fixed offset from the player and looks at the player.
 */
using UnityEngine;

public class FredCamera : MonoBehaviour
{
	public enum Mode { INTRO, NORMAL }

	public Vector3 followOffset = new Vector3(0f, 3f, -6f);
	public float followSpeed = 5f;

	private Mode mode = Mode.INTRO;
	private Vector3 introPosition;
	private Quaternion introRotation;

	void Start()
	{
		introPosition = transform.position;
		introRotation = transform.rotation;
	}

	public void SwitchMode(Mode newMode)
	{
		mode = newMode;
		if (mode == Mode.INTRO)
		{
			transform.position = introPosition;
			transform.rotation = introRotation;
		}
	}

	void Update()
	{
		if (mode != Mode.NORMAL || !CharHelper.IsPlayerAvailable())
		{
			return;
		}

		Vector3 playerPos = CharHelper.GetPlayerTransform().position;
		transform.position = Vector3.Lerp(transform.position, playerPos + followOffset, followSpeed * Time.deltaTime);
		transform.LookAt(playerPos + Vector3.up);
	}
}
