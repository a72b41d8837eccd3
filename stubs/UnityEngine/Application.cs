// Stand-in for the Unity engine: Application, AsyncOperation, Screen and SystemInfo.
using System;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		// Stand-in hooks: what Quit and OpenURL were asked for.
		public static bool QuitRequested;
		public static string LastOpenedURL;

		/// <summary>
		/// Fixed here; Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string persistentDataPath { get { return PlayerPrefs.Folder; } }

		public static NetworkReachability internetReachability
		{
			get
			{
				return Engine.Setting("UNITY_INTERNET") == "none"
					? NetworkReachability.NotReachable
					: NetworkReachability.ReachableViaLocalAreaNetwork;
			}
		}

		public static void OpenURL(string url)
		{
			Console.Out.WriteLine("OpenURL: " + url);
			LastOpenedURL = url;
		}

		public static void Quit()
		{
			QuitRequested = true;
			Engine.Quit();
		}

		public static void LoadLevel(string name) { Engine.LoadScene(name); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.LoadScene(name);
			return new AsyncOperation();
		}

		public static void ExternalCall(string functionName, params object[] args)
		{
			StringBuilder line = new StringBuilder("ExternalCall: ").Append(functionName).Append('(');
			for (int i = 0; i < args.Length; i++)
			{
				if (i > 0) line.Append(", ");
				line.Append(args[i]);
			}
			Console.Out.WriteLine(line.Append(')').ToString());
		}

		// Called by Engine.Reset.
		internal static void Reset()
		{
			QuitRequested = false;
			LastOpenedURL = null;
		}
	}

	/// <summary>
	/// Empty here, unlike Unity's, which has isDone and progress.
	/// </summary>
	public class AsyncOperation
	{
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed here; Unity gives the real screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = Engine.Setting("UNITY_DEVICE_ID");
				return string.IsNullOrEmpty(id) ? "standin-device" : id;
			}
		}
	}
}
