/*
 * DataSource chooses whether reads may use a cache or must use the network; invitation callbacks
 * also get an auto-accept flag.
 */
namespace GooglePlayGames.BasicApi {
	public enum DataSource {
		ReadCacheOrNetwork = 0,
		ReadNetworkOnly = 1
	}

	public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
