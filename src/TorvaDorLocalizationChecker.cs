/*
 * Decides at startup whether to fetch startup settings before opening the main scene. Start calls
 * CheckStartupInfo, which sends the startup query only when the network is reachable and either
 * the first-user flow is set or a whole day has passed since the last saved check; otherwise it
 * passes on the saved settings and goes to LoadScene. The query callback saves the new settings
 * and check date, refreshes the shop when items arrived, passes on the new settings (or the saved
 * ones when none came back), then loads the scene.
 */
using System;
using UnityEngine;

public class TorvaDorLocalizationChecker : MonoBehaviour
{
	private float AccumulateTime;

	public float TimeOut = 30.0f;
	private bool loading = false;
	private bool checkLocation = false;
    private bool IsEnable = true;

    void Awake()
    {
        ConfigParams.LoadSettings();
        IsEnable = true;
    }
    

    // Use this for initialization
    void Start()
    {
        CheckStartupInfo();
    }

    void CheckStartupInfo()
    {
        if (ShouldCheckStartupInfo())
        {
            StartupQuery.SendStartupInfo(OnSendStartupInfo);
        }
        else
        {
            SolnoLioTapJoy.Instance.SetStartupInfo(PlayerAccount.Instance.StartupInfo);
            LoadScene();
        }
    }

    bool ShouldCheckStartupInfo()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return false;

        // Days counts whole days only, so a check made 23 hours ago gives 0 and the query is
        // skipped.
        if (PlayerAccount.Instance.FirstUserFlow == true || (DateTime.Now - PlayerAccount.Instance.LastStartupInfoCheckDate).Days >= 1)
        {
            return true;
        }

        return false;
    }

    void OnSendStartupInfo(bool res, StartupInfo startupInfo)
    {
        
        if (res && startupInfo != null)
        {
            PlayerAccount.Instance.StartupInfo = startupInfo;
            PlayerAccount.Instance.LastStartupInfoCheckDate = DateTime.Now;
            PlayerAccount.Instance.Save();

            //Update the shop items
            if(PlayerAccount.Instance.StartupInfo != null && PlayerAccount.Instance.StartupInfo.shopItems != null && PlayerAccount.Instance.StartupInfo.shopItems.Length > 0)
            {
                Shop.Instance.RefreshShopItems(PlayerAccount.Instance.StartupInfo.shopItems);
            }
        }

        if (startupInfo == null)
        {
            startupInfo = PlayerAccount.Instance.StartupInfo;
        }
        
        SolnoLioTapJoy.Instance.SetStartupInfo(startupInfo);
        
        LoadScene();
    }

    void LoadScene()
    {
        Debug.Log("LoadScene: " + Input.location.status);
        IsEnable = false;
        LocationServicesManager.Instance.SetStatus(Input.location.status);
        Application.LoadLevelAsync("MainScene");
        loading = true;
    }
}
