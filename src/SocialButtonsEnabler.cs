/*
 * A component whose only method, Awake, does nothing.
 */
using UnityEngine;

public class SocialButtonsEnabler : MonoBehaviour {

	void Awake ()
	{
	}
}
