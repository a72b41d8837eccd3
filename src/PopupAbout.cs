/*
 * About popup: opening it hides the disclaimer, and Escape or the close button plays the outro
 * transition.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupAbout : MonoBehaviour
{
	public GameObject Disclaimer;
	
	public GUI3DPopFrontTransition transition;

	void OnEnable()
	{
		if(Disclaimer != null)
			Disclaimer.SetActive(false);
	}
	
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Close ();
		}
	}
	
	public void UIClose()
	{
		Close();
	}
	
	private void Close()
	{
		transition.StartOutroTransition();
	}
}
