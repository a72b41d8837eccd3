/// <summary>
/// Shared constants: a timeout of 10, a backend address, and opening and closing error markers.
/// </summary>
public class ServerDateBackEndInfo
{
	public const float TIMEOUT = 10f;

	public const string RF_BACKEND = "http://game-backend.example/running_fred";

	public const string RESERR_BEGIN = "[err]";
	
	public const string RESERR_END = "[/err]";
}
