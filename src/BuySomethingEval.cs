/*
 * Shows the buy prompt at most once per four hours, and only when something is affordable; the
 * last time it was shown is kept as text in PlayerPrefs.
 */
using UnityEngine;
using System;


public class BuySomethingEval : PriorityEvaluatorBase { 
    //-------------------------------------------------------------------------
    private const string dateKey = "lbse";
        
    //-------------------------------------------------------------------------
    /*
     * It will only be shown when user leaves the store screen
     */
    public override bool Evaluate() { 
        string storedDate = PlayerPrefs.GetString( dateKey, string.Empty);
        bool saveDate = false;
        if( string.IsNullOrEmpty( storedDate)) {
            saveDate = true;          // Use the first entrance
        } else {
            // Parses the text saved by DateTime.Now.ToString below; e.g. saved at 10:00 and now
            // 14:30 gives 4.5 hours, which passes the check.
            DateTime auxDate = DateTime.Parse( storedDate);
            // show it anyway every 4 hours
            if( (DateTime.Now - auxDate).TotalHours > 4) {
                saveDate = true;
            }
        }

        // If nothing is affordable the date is left unchanged, so the next call can still pass.
        if( saveDate && Shop.Instance.CanBuyAnyItem()) {
            PlayerPrefs.SetString( dateKey, DateTime.Now.ToString());
            return true;
        }
        return false;
    } // Evaluate 

} // BuySomethingEval
