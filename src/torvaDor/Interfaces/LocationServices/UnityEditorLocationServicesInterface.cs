/*
 * Simulates location services in the editor: readings and status come from the editor
 * configuration's location settings, and Start and Stop only flip a flag that picks between the
 * configured on and off statuses. InitializeOnAwake must run first, because every property reads
 * editorConfiguration.
 */
using torvaDor.Utilities.Debugging;
using UnityEngine;

namespace torvaDor.Interfaces.LocationServices
{
    public class UnityEditorLocationServicesInterface : TorvaDorLocationServicesInterface
    {
        /// <summary>
        /// Set in InitializeOnAwake; every property dereferences it.
        /// </summary>
        private EditorConfiguration editorConfiguration;
        /// <summary>
        /// Toggled by Start and Stop and read only by status.
        /// </summary>
        private bool locationServicesStarted = false;
        
        public override bool isEnabledByUser
        {
            get
            {
                return editorConfiguration.locationServicesConfiguration.isEnabledByUser;
            }
        }

        public override float latitude
        {
            get
            {
                return editorConfiguration.locationServicesConfiguration.latitude;
            }
        }

        public override float longitude
        {
            get
            {
                return editorConfiguration.locationServicesConfiguration.longitude;
            }
        }

        public override LocationServiceStatus status
        {
            get
            {
                // For example, with onStatus Running and offStatus Stopped, status reads Stopped
                // until Start is called and Running afterwards.
                if (locationServicesStarted)
                {
                    return editorConfiguration.locationServicesConfiguration.onStatus;
                }
                else
                {
                    return editorConfiguration.locationServicesConfiguration.offStatus;
                }
            }
        }

        public override void InitializeOnAwake(Configuration configuration)
        {
            base.InitializeOnAwake(configuration);
            // The as cast yields null for any other Configuration type instead of throwing.
            editorConfiguration = configuration as EditorConfiguration;
            if (editorConfiguration == null)
            {
                DebugManager.LogError(
                    "EditorLocationServicesInterface::InitializeOnAwake() - received Configuration which wasn't an EditorConfiguration. Getting Editor configuration from TorvaDorManager");
                // Falls back to the editor configuration held by the TorvaDorManager singleton,
                // after logging the mismatch.
                editorConfiguration = Utilities.PersistentSingleton<TorvaDorManager>.Instance.configurations.editor;
            }
        }

        public override void Start()
        {
            locationServicesStarted = true;
        }

        public override void Stop()
        {
            locationServicesStarted = false;
        }
    }
}
