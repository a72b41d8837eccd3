/*
 * Puts the given string into the description text field, and does nothing when no field is
 * assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class Popup : MonoBehaviour {

    public Text descriptionTxt;

    //--------------------------------------------------
    public void SetText( string text) {
        if( descriptionTxt != null) {
            descriptionTxt.text = text;
        }
    } // SetText
    
} // Popup
