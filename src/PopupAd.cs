/*
 * Ad popup: Show stores an optional callback and activates the object. The OK button reports true,
 * records the tap and opens the current ad's link, while the close button reports false; both then
 * close the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupAd : MonoBehaviour 
{
	public Image AdImage;
	public Button OkButton;
	public Button CloseButton;
	
	public delegate void OnClose(bool res);
	
	private OnClose callback;
	
	private GUI3DTransition transition;
	
	// Use this for initialization
	void Awake () 
	{
		OkButton.onClick.AddListener(OnClickOk);
		CloseButton.onClick.AddListener(OnClickClose);
		transition = this.GetComponent<GUI3DTransition>();
	}
	
	public void Show(OnClose cbk = null)
	{
		callback = cbk;
		this.gameObject.SetActive(true);
	}
	
	public void Close()
	{
		transition.BackgroundSetActive(false);
		transition.StartOutroTransition();
	}
	
	void OnClickOk()
	{
		// The callback runs before the popup closes.
		if(callback != null)
		{
			callback(true);
		}
		
		AdManager.Instance.AdWasTapped();
		Application.OpenURL(AdManager.Instance.GetCurrentAd().LinkURL);
		
		Close();
	}
	
	void OnClickClose()
	{
		if(callback != null)
		{
			callback(false);
		}
		Close();
	}
	
}
