/*
 * Ways an HTTP form can be encoded; Automatic is 0 and is the default.
 */
namespace BestHTTP.Forms {
	public enum HTTPFormUsage {
		Automatic = 0,
		UrlEncoded = 1,
		Multipart = 2,
		Unity = 3
	}
}
