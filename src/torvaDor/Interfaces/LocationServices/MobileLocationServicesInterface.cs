/*
 * Passes every location query and the Start and Stop calls straight through to Unity's
 * Input.location service on the device.
 */
using torvaDor.Utilities;
using UnityEngine;

namespace torvaDor.Interfaces.LocationServices
{
    public class MobileLocationServicesInterface : TorvaDorLocationServicesInterface
    {
        public override bool isEnabledByUser
        {
            get
            {
                return Input.location.isEnabledByUser;
            }
        }

        public override LocationServiceStatus status
        {
            get
            {
                return Input.location.status;
            }
        }
        

        public override float latitude
        {
            get
            {
                // lastData holds the latest fix and is meaningful once status reports Running.
                return Input.location.lastData.latitude;
            }
        }

        public override float longitude
        {
            get
            {
                return Input.location.lastData.longitude;
            }
        }

        public override void Start()
        {
            // Unity starts the service asynchronously; status passes through Initializing before
            // Running or Failed.
            Input.location.Start();
        }

        public override void Stop()
        {
            Input.location.Stop();
        }
    }
}
