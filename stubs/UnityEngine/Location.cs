// Stand-in for the Unity engine: the device location service (Input.location). Setting UNITY_LOCATION is "lat,lon"
// (default 0,0) or "off" (location disabled by the user).
using System.Globalization;

namespace UnityEngine
{
	public struct LocationInfo
	{
		internal float m_Latitude, m_Longitude;

		public float latitude { get { return m_Latitude; } }
		public float longitude { get { return m_Longitude; } }
	}

	// Start moves the status to Initializing; the next reading after that finds it Running (Failed when disabled).
	public class LocationService
	{
		LocationServiceStatus m_Status = LocationServiceStatus.Stopped;
		bool m_Seen;

		public bool isEnabledByUser
		{
			get { return Engine.Setting("UNITY_LOCATION") != "off"; }
		}

		public LocationServiceStatus status
		{
			get
			{
				if (m_Status == LocationServiceStatus.Initializing && m_Seen)
					m_Status = LocationServiceStatus.Running;
				m_Seen = true;
				return m_Status;
			}
		}

		public LocationInfo lastData
		{
			get
			{
				LocationInfo info = new LocationInfo();
				string setting = Engine.Setting("UNITY_LOCATION");
				string[] parts = setting == null ? new string[0] : setting.Split(',');
				if (parts.Length == 2)
				{
					info.m_Latitude = float.Parse(parts[0], CultureInfo.InvariantCulture);
					info.m_Longitude = float.Parse(parts[1], CultureInfo.InvariantCulture);
				}
				return info;
			}
		}

		public void Start()
		{
			m_Status = isEnabledByUser ? LocationServiceStatus.Initializing : LocationServiceStatus.Failed;
			m_Seen = false;
		}

		public void Stop()
		{
			m_Status = LocationServiceStatus.Stopped;
		}
	}
}
