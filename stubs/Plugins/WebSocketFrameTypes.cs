// Stand-in for BestHTTP's WebSocketFrameTypes (the frame kinds a BestHTTP WebSocket frame writer reports). Only the type is
// needed, by IWebSocketFrameWriter in src; nothing else of BestHTTP is used.
namespace BestHTTP.WebSocket.Frames
{
	public enum WebSocketFrameTypes : byte
	{
	}
}
