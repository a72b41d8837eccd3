/*
 * Shows a no-connection notice, activating it only when inactive; the close button or Escape plays
 * the outro transition without changing game state.
 */
using UnityEngine;

public class PopupNoInternetConnection : MonoBehaviour {

	public GUI3DPopFrontTransition transition;

	// Update is called once per frame
	void Update () {
		if (gameObject.activeSelf)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				Close();
			}
		}
	}

	public void Show()
	{
		if( !gameObject.activeSelf){
			gameObject.SetActive(true);	
		}
	}

	#region UI Actions
	public void UIOnClose()
	{	
		Close();
	}

	#endregion
	
	void Close()
	{
		transition.StartOutroTransition();
	}
}
