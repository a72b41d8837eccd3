/*
 * A platform interface built on HTTPBasedInterface with mobile location services. Its login,
 * profile and homepage actions do nothing except log two errors each, naming the plugins and
 * scripting define symbols that must be set up. All other behaviour comes from the base class.
 */
using torvaDor.Utilities;
using torvaDor.Utilities.Debugging;
using torvaDor.Data;
using torvaDor.HTTPRequests;
using torvaDor.Interfaces.LocationServices;

namespace torvaDor.Interfaces
{
    public class UniWebViewBasedInterface :
        HTTPBasedInterface<MobileLocationServicesInterface>
    {
        #region Public Methods

        /// <summary>
        /// No login is attempted, so a caller waiting on login status gets no event from this
        /// method.
        /// </summary>
        public override void Login()
        {
            // Both messages go through DebugManager.LogError and the method then simply returns;
            // nothing is thrown.
            DebugManager.LogError("UniWebViewBasedManager::Login() - Error: UniWebView Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"USE_UNIWEBVIEW_FOR_TORVADOR_LOGIN\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
            DebugManager.LogError("UniWebViewBasedManager::Login() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }

        /// <summary>
        /// View user profile
        /// </summary>
        public override void ViewProfile()
        {
            // Nothing is opened; the two configuration errors are the only effect.
            DebugManager.LogError("UniWebViewBasedManager::ViewProfile() - Error: UniWebView Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"USE_UNIWEBVIEW_FOR_TORVADOR_LOGIN\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
            DebugManager.LogError("UniWebViewBasedManager::ViewProfile() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }

        /// <summary>
        /// Launch the player's web homepage
        /// </summary>
        public override void ViewHomepage()
        {
            // As with the other two overrides, nothing is opened, so none of the three gives the
            // user a visible result.
            DebugManager.LogError("IOSBrowserBasedInterface::ViewHomepage() - Error: UniWebView Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"USE_UNIWEBVIEW_FOR_TORVADOR_LOGIN\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
            DebugManager.LogError("UniWebViewBasedManager::ViewHomepage() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }

        #endregion
    }
}
