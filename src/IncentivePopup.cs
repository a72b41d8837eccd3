/*
 * Wraps a prompt that has OK and close buttons. Show stores an optional callback and activates the
 * object; either button reports its choice to the callback and then starts the fade-out of the
 * GUI3DTransition on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 *  All IncentivePopup have the same structure (GameObject chidlren), so we use the transition animations predefined
 */
public class IncentivePopup : MonoBehaviour {
	public delegate void OnClose(bool res);
    
	public Button OkButton;
    public Button CloseButton;

    /// <summary>
    /// Replaced on every Show, so calling Show with no argument clears the previous callback.
    /// </summary>
    private OnClose callback;

    // transition in and out
    private GUI3DTransition transition;
	
    //-------------------------------------------------------------
    void Awake () {
        OkButton.onClick.AddListener (OnClickOk);
        CloseButton.onClick.AddListener (OnClickClose);
        
        // set up transitions
        transition = GetComponent<GUI3DTransition>();
    } // Awake


    //-------------------------------------------------------------
    public void Show(OnClose cbk = null) {
        callback = cbk;
        gameObject.SetActive(true);
    } // Show

    //-------------------------------------------------------------
    public void Close() {
        transition.BackgroundSetActive(false);
        transition.StartOutroTransition();
    }
    
    //-------------------------------------------------------------
    private void OnClickOk() {
        // The choice is reported before Close starts the outro transition.
        if(callback != null) {
            callback.Invoke(true);
        }
        Close();
    } // OnClickOk

    //-------------------------------------------------------------
    private void OnClickClose() {
        if(callback != null) {
            callback.Invoke(false);
        }
        Close();
    } // OnClickClose
    
} // IncentivePopup
