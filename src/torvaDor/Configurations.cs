/*
 * Groups the serialized settings objects. It holds an editor configuration plus a sandbox and a
 * live Configuration for each of four player targets, together with the location-check options and
 * the location-service values that an EditorConfiguration carries.
 */
using torvaDor;

namespace torvaDor {
	[System.Serializable]
	public class Configurations {
		public EditorConfiguration editor;
		public SandboxConfiguration webplayerSandbox;
		public Configuration webplayer;
		public SandboxConfiguration iOSSandbox;
		public Configuration iOS;
		public SandboxConfiguration androidSandbox;
		public Configuration android;
		public SandboxConfiguration WSASandbox;
		public Configuration WSA;
	}

	[System.Serializable]
	public class LocationCheckConfiguration {
		public bool requireAuthorizationToPlay = false;
		public bool bypassAuthorization = false;
		public float timeout = 10;
	}

	[System.Serializable]
	public class EditorLocationServicesConfiguration {
		public UnityEngine.LocationServiceStatus offStatus;
		public bool isEnabledByUser = true;
		public UnityEngine.LocationServiceStatus onStatus = UnityEngine.LocationServiceStatus.Running;
		public float latitude = 34.05f;
		public float longitude = 118.25f;
	}
}
