// Stand-in for the types of the Google Play Games plug-in that its files in src refer to (IEventsClient,
// InvitationReceivedDelegate). The game never calls into them, so they have no members.
namespace GooglePlayGames.BasicApi
{
	public enum ResponseStatus
	{
	}
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}
}
