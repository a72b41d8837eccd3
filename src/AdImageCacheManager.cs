/*
 * Keeps the house-ad images on disk, one file per image URL under the app's persistent data
 * folder, so an image downloaded on one launch can be shown on a later one. LoadImageFromWeb
 * downloads an image with WWW, polled in Update, stores it and reports the texture to the
 * callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class AdImageCacheManager : MonoBehaviour {

	private const string CACHE_FOLDER = "AdImages";

	private class Download {
		public string url;
		public WWW www;
		public OnImageLoadedRes callback;
	}

	public static AdImageCacheManager Instance;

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
					Directory.CreateDirectory(Path.GetDirectoryName(GetCachePath(download.url)));
					File.WriteAllBytes(GetCachePath(download.url), download.www.bytes);
					download.callback(true, download.url, download.www.texture);
				}else{
					download.callback(false, download.www.error, null);
				}
				download.www.Dispose();
			}
		}
	}

	public bool IsImageInCache(string url){
		return File.Exists(GetCachePath(url));
	}

	public Texture2D LoadImageFromCache(string url){
		Texture2D tex = new Texture2D(2, 2);
		tex.LoadImage(File.ReadAllBytes(GetCachePath(url)));
		return tex;
	}

	public void LoadImageFromWeb(string url, OnImageLoadedRes cbfn){
		Download download = new Download();
		download.url = url;
		download.callback = cbfn;
		download.www = new WWW(url);
		downloads.Add(download);
	}

	/// <summary>
	/// The file is named by the MD5 of the URL, so any URL gives a valid file name.
	/// </summary>
	private static string GetCachePath(string url){
		byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(url));
		return Path.Combine(Path.Combine(Application.persistentDataPath, CACHE_FOLDER), BitConverter.ToString(hash).Replace("-", string.Empty));
	}
}
