/*
 * HTTP verbs a request can use, and the internal protocol kind: plain HTTP or WebSocket.
 */
namespace BestHTTP {
	public enum HTTPMethods {
		Get = 0,
		Head = 1,
		Post = 2,
		Put = 3,
		Delete = 4,
		Patch = 5
	}

	internal enum SupportedProtocols {
		HTTP = 0,
		WebSocket = 1
	}
}
