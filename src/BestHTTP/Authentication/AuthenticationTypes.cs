/*
 * Kinds of HTTP authentication; Unknown is 0 and is the default.
 */
namespace BestHTTP.Authentication {
	public enum AuthenticationTypes {
		Unknown = 0,
		Basic = 1,
		Digest = 2
	}
}
