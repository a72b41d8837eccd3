/*
 * An editor-side platform interface on HTTPBasedInterface with editor location services. Its
 * login, profile and homepage actions only log an error about a missing scripting define symbol,
 * and all other behaviour comes from the base class.
 */
using torvaDor.Utilities;
using torvaDor.Utilities.Debugging;
using torvaDor.Data;
using torvaDor.HTTPRequests;
using torvaDor.Interfaces.LocationServices;

namespace torvaDor.Interfaces
{
    public class UnityEditorInterface : 
        HTTPBasedInterface<UnityEditorLocationServicesInterface>
    {
        #region Public Methods

        public override void Login()
        {
            // Logs one error and returns; no login status event is raised here, so login does not
            // complete through this path.
            DebugManager.LogError("EditorInterface::Login() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }

        /// <summary>
        /// View user profile
        /// </summary>
        public override void ViewProfile()
        {
            // Nothing is opened; the error is the only effect.
            DebugManager.LogError("EditorInterface::ViewProfile() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }

        /// <summary>
        /// Launch the player's web homepage
        /// </summary>
        public override void ViewHomepage()
        {
            // Nothing is opened; the error is the only effect.
            DebugManager.LogError("EditorInterface::ViewHomepage() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }

        #endregion
    }
}
