/*
 * Concrete iOS browser-based platform class that uses the device location service and otherwise
 * inherits the HTTP fallback; its own overrides only log a plugin error.
 */
using UnityEngine;
using torvaDor.Utilities;
using torvaDor.Utilities.Debugging;
using torvaDor.Data;
using torvaDor.Interfaces;
using torvaDor.Interfaces.LocationServices;
using torvaDor.HTTPRequests;

namespace torvaDor.Interfaces
{
    /// <summary>
    /// Fixing L to MobileLocationServicesInterface makes InitializeOnAwake create Unity-backed
    /// location services.
    /// </summary>
    public class IOSBrowserBasedInterface : HTTPBasedInterface<MobileLocationServicesInterface>
    {

        public IOSBrowserBasedInterface() {}

        /// <summary>
        /// Replaces the base Login, so unlike it no LoginStatusChanged event fires; listeners are
        /// not told the login failed.
        /// </summary>
        public override void Login()
        {
            DebugManager.LogError(
                "IOSBrowserBasedInterface::Login() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }

        public override void ViewProfile()
        {
            DebugManager.LogError(
                "IOSBrowserBasedInterface::ViewProfile() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }

        /// <summary>
        /// Supplies the ViewHomepage that HTTPBasedInterface leaves abstract, which lets this class
        /// be concrete.
        /// </summary>
        public override void ViewHomepage()
        {
            DebugManager.LogError(
                "IOSBrowserBasedInterface::ViewHomepage() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }
    }
}
