/*
 * Plays the click sound each time the Button on this object is clicked, registering the listener
 * once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonFeedbackSound : MonoBehaviour {

	private Button button;
	
	void Awake() {
		if (button == null) {
			button = gameObject.GetComponent<Button>();
			
			if (button != null) {
				button.onClick.AddListener(() => { OnClick(); });
			}
		}
	}
	
	void OnClick() {
		SoundManager.PlaySound(SndId.SND_CLICK);
	}

}
