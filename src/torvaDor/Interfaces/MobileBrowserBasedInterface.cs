/*
 * Concrete mobile browser platform class, built like the iOS one: device location services plus
 * the HTTP fallback, with Login, ViewProfile and ViewHomepage overridden only to log a plugin
 * error.
 */
using torvaDor.Utilities;
using torvaDor.Utilities.Debugging;
using torvaDor.Data;
using torvaDor.Interfaces.LocationServices;
using torvaDor.HTTPRequests;

namespace torvaDor.Interfaces
{
    /// <summary>
    /// Same location binding as IOSBrowserBasedInterface, with no explicit constructor.
    /// </summary>
    public class MobileBrowserBasedInterface : HTTPBasedInterface<MobileLocationServicesInterface>
    {

        /// <summary>
        /// Overrides the base Login, which also raised LoginStatusChanged; here only the log line
        /// remains, so no event fires.
        /// </summary>
        public override void Login()
        {
            DebugManager.LogError(
                "MobileBrowserBasedInterface::Login() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }

        public override void ViewProfile()
        {
            DebugManager.LogError(
                "MobileBrowserBasedInterface::ViewProfile() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }

        /// <summary>
        /// Supplies the ViewHomepage that HTTPBasedInterface leaves abstract.
        /// </summary>
        public override void ViewHomepage()
        {
            DebugManager.LogError(
                "MobileBrowserBasedInterface::ViewHomepage() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }
    }
}
