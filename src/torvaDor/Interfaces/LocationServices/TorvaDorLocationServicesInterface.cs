using torvaDor.Interfaces;
using torvaDor.Utilities.Debugging;
using UnityEngine;

namespace torvaDor.Interfaces.LocationServices
{
    /// <summary>
    /// Abstract base class for all TorvaDorLocationServicesInterface interfaces
    /// Integrates with Unity's `UnityEngine.Input.location` plugin. This provides all of the native platform location services interfaces.
    /// 
    /// At runtime-- on Start()-- the game application will call `UnityEngine.Input.location.Start()`, after which the application can
    /// then start querying the device's latitude and longitude properties.
    /// </summary>
    public abstract class TorvaDorLocationServicesInterface
    {
        public abstract bool isEnabledByUser { get; }
        public abstract LocationServiceStatus status { get; }
        public abstract float latitude { get; }
        public abstract float longitude { get; }

        protected Configuration configuration;
        
        public virtual void InitializeOnAwake(Configuration configuration)
        {
            this.configuration = configuration;
        }

        public virtual void InitializeOnStart()
        {
        }

        public virtual void Start()
        {
        }

        public virtual void Stop()
        {
        }
    }
}
