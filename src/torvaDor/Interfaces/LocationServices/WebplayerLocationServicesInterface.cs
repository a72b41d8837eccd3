/*
 * Location services for the webplayer that do nothing: the user never has them enabled, status is
 * always Failed, coordinates are 0,0, and Start and Stop only log a warning.
 */
using torvaDor.Utilities.Debugging;
using UnityEngine;

namespace torvaDor.Interfaces.LocationServices
{
    public class WebplayerLocationServicesInterface : TorvaDorLocationServicesInterface
    {
        public override bool isEnabledByUser
        {
            get
            {
                return false;
            }
        }

        public override LocationServiceStatus status
        {
            get
            {
                // Failed is returned before and after Start, so code polling status never sees
                // Running.
                return LocationServiceStatus.Failed;
            }
        }

        public override float latitude
        {
            get
            {
                return 0f;
            }
        }

        public override float longitude
        {
            get
            {
                return 0f;
            }
        }

        public override void Start()
        {
            // No state changes; later reads return the same fixed values.
            DebugManager.LogWarning("WebplayerLocationServicesInterface::Start() - Webplayer does not currently support location services");
        }

        public override void Stop()
        {
            DebugManager.LogWarning("WebplayerLocationServicesInterface::Stop() - Webplayer does not currently support location services");
        }
    }
}
