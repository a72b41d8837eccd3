/*
 * The house-ad client. The ad schedule, the ads to show in turn, comes from the backend's "ga"
 * command as a JSON list of {id, image, link} and is kept in PlayerPrefs for a day.
 * GetAdFromSchedule makes the ad whose turn it is the current one; AdWasShowed reports it with
 * "aws" and passes the turn to the next ad, and AdWasTapped reports a tap the same way with the id
 * negated. The loading flag, also kept in PlayerPrefs, marks an ad whose image was still loading,
 * so that a later launch shows that same ad once its image is in the cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdManager : MonoBehaviour {

	private const string SCHEDULE_KEY = "ads";
	private const string SCHEDULE_DATE_KEY = "adsd";
	private const string NEXT_AD_KEY = "adn";
	private const string LOADING_AD_IMAGE_KEY = "adli";
	private const int SCHEDULE_DAYS = 1;

	public static AdManager Instance;

	private List<AdInfo> schedule;
	private AdInfo currentAd;
	private AdManagerRes scheduleRes;
	private bool waitingSchedule;
	private bool waitingAdShowed;

	void Awake(){
		Instance = this;

		// A schedule fetched less than a day ago is used again, with the ad whose turn it is as
		// the current one.
		string stored = PlayerPrefs.GetString(SCHEDULE_KEY, string.Empty);
		string storedDate = PlayerPrefs.GetString(SCHEDULE_DATE_KEY, string.Empty);
		if(!string.IsNullOrEmpty(stored) && !string.IsNullOrEmpty(storedDate) &&
		   (DateTime.Now - new DateTime(Convert.ToInt64(storedDate))).TotalDays < SCHEDULE_DAYS){
			schedule = ParseSchedule(stored);
			if(schedule != null && schedule.Count > 0){
				currentAd = schedule[PlayerPrefs.GetInt(NEXT_AD_KEY, 0) % schedule.Count];
			}
		}
	}

	/// <summary>
	/// The backend commands are pumped here while they wait for their reply.
	/// </summary>
	void Update(){
		if(waitingSchedule){
			CmdGetAd.Update();
		}
		if(waitingAdShowed){
			CmdAdShowed.Update();
		}
	}

	public bool IsScheduleCached(){
		return schedule != null;
	}

	public AdInfo GetAdFromSchedule(){
		if(schedule == null || schedule.Count == 0){
			return null;
		}
		currentAd = schedule[PlayerPrefs.GetInt(NEXT_AD_KEY, 0) % schedule.Count];
		return currentAd;
	}

	public AdInfo GetCurrentAd(){
		return currentAd;
	}

	public bool GetLoadingAdImageFlag(){
		return PlayerPrefs.GetInt(LOADING_AD_IMAGE_KEY, 0) == 1;
	}

	public void SetLoadingAdImageFlag(bool loading){
		PlayerPrefs.SetInt(LOADING_AD_IMAGE_KEY, loading ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void AdWasShowed(){
		waitingAdShowed = true;
		CmdAdShowed.AdWasShowed(currentAd.Id, onAdShowedRes);
		PlayerPrefs.SetInt(NEXT_AD_KEY, (PlayerPrefs.GetInt(NEXT_AD_KEY, 0) + 1) % schedule.Count);
		PlayerPrefs.Save();
	}

	public void AdWasTapped(){
		waitingAdShowed = true;
		CmdAdShowed.AdWasShowed(-currentAd.Id, onAdShowedRes);
	}

	public Sprite GetSprite(Texture2D tex){
		return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
	}

	public void GetAdScheduleFromWeb(AdManagerRes cbfn){
		scheduleRes = cbfn;
		waitingSchedule = true;
		CmdGetAd.GetAd(onGetAdRes);
	}

	private void onGetAdRes(bool res, string str){
		waitingSchedule = false;
		List<AdInfo> received = null;
		if(res){
			received = ParseSchedule(str);
			if(received == null){
				res = false;
				str = "Invalid ad schedule: " + str;
			}
		}

		if(res){
			schedule = received;
			PlayerPrefs.SetString(SCHEDULE_KEY, str);
			PlayerPrefs.SetString(SCHEDULE_DATE_KEY, DateTime.Now.Ticks.ToString());
			PlayerPrefs.Save();
		}

		scheduleRes(res, str, received);
	}

	private void onAdShowedRes(bool res, string str){
		waitingAdShowed = false;
		Debug.Log(string.Format("AdManager. Ad report. res: {0} str: {1}", res, str));
	}

	/// <summary>
	/// Null when the text is not a JSON list of ads.
	/// </summary>
	private static List<AdInfo> ParseSchedule(string json){
		ArrayList list = MiniJSON.jsonDecode(json) as ArrayList;
		if(list == null){
			return null;
		}
		List<AdInfo> ads = new List<AdInfo>();
		foreach(object entry in list){
			Hashtable ht = entry as Hashtable;
			if(ht == null){
				return null;
			}
			AdInfo info = new AdInfo();
			info.Id = MiniJSONUtils.GetInt32(ht, "id", 0);
			info.ImageURL = MiniJSONUtils.GetString(ht, "image", null);
			info.LinkURL = MiniJSONUtils.GetString(ht, "link", null);
			ads.Add(info);
		}
		return ads;
	}
}
