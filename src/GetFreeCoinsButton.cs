/*
 * Handles the free-coins button: on iPhone or Android it opens the free-coins popup when
 * GameManager reports an internet connection, and the no-connection popup otherwise. Every other
 * platform only logs a message.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetFreeCoinsButton : MonoBehaviour
{
    public void OnClick()
    {
        if((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.Android))
        {
            if(GameManager.Instance.IsInternetConnectionAvailable())
            { 
                GameManager.Instance.ShowPopupFreeCoins();
            }
            else
            {
                GameManager.Instance.ShowPopupNoInternetConnection();
            }
        }
        else
        {
            Debug.Log("TapJoy is not supported on editor");
        }
    }
}
