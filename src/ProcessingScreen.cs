/*
 * Processing overlay whose cancel button is hidden on each enable and shown when the manager
 * reports an offer cancel; Escape while active cancels processing.
 */
using UnityEngine;

public class ProcessingScreen : MonoBehaviour 
{

	public GameObject ButtonCancel;

	// Use this for initialization
	void Start () 
	{
		TorvaDorManager.Instance.onOfferCancel = OnOfferCancel;
	}

	void OnEnable()
	{
		if (ButtonCancel != null) {
			ButtonCancel.SetActive(false);
		}
	}

	void OnOfferCancel()
	{
		if (ButtonCancel != null) {
			ButtonCancel.SetActive(true);
		}
	}

	void Update()
	{
		if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape)) {
			GameManager.Instance.UIOnCancelTorvaDorProcessing();	
		}
	}
}
