/*
 * Keeps the downloaded house-ad images by URL for the rest of the session. LoadImageFromWeb
 * downloads an image with WWW, polled in Update, stores its texture and reports it to the
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdImageCacheManager : MonoBehaviour {

	private class Download {
		public string url;
		public WWW www;
		public OnImageLoadedRes callback;
	}

	public static AdImageCacheManager Instance;

	private static Dictionary<string, Texture2D> cache = new Dictionary<string, Texture2D>();

	private List<Download> downloads = new List<Download>();

	void Awake(){
		Instance = this;
	}

	void Update(){
		for(int i = downloads.Count - 1; i >= 0; i--){
			Download download = downloads[i];
			if(download.www.isDone){
				downloads.RemoveAt(i);
				if(download.www.error == null){
					cache[download.url] = download.www.texture;
					if(download.callback != null){
						download.callback(true, download.url, cache[download.url]);
					}
				}else{
					if(download.callback != null){
						download.callback(false, download.www.error, null);
					}
				}
				download.www.Dispose();
			}
		}
	}

	public bool IsImageInCache(string url){
		return cache.ContainsKey(url);
	}

	public Texture2D LoadImageFromCache(string url){
		return cache[url];
	}

	public void LoadImageFromWeb(string url, OnImageLoadedRes cbfn){
		Download download = new Download();
		download.url = url;
		download.callback = cbfn;
		download.www = new WWW(url);
		downloads.Add(download);
	}
}
