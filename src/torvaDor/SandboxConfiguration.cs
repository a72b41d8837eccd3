/*
 * Points every URL builder at the sandbox host by overriding WebBaseUrl; the editor variant adds
 * location-service settings.
 */
namespace torvaDor {
	[System.Serializable]
	public class SandboxConfiguration : Configuration {
		public override string WebBaseUrl { get { return SANDBOX_BASE_URL; } }
	}

	[System.Serializable]
	public class EditorConfiguration : SandboxConfiguration {
		public EditorLocationServicesConfiguration locationServicesConfiguration;
	}
}
