/*
 * Start loads the scene named by LoadScene at once; the date, display and lock fields are not read
 * here.
 */
using UnityEngine;
using System;

public class TimeLock :MonoBehaviour {
    public string LoadScene = null;
    public int Day = 1;
    public int Month = 1;
    public int Year = 2014;
    public bool ShowExpireTime = false;

    private bool locked;
    private DateTime lockTime;

    void Start() {
        Application.LoadLevel(LoadScene);
    }
}
