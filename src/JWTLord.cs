/*
 * Signs a payload with HMAC-SHA256 under a key and returns the signature as unpadded base64url
 * text.
 */
using System.Security.Cryptography;
using System.Text;

public class JWTLord
{
	public static string Encode(string payload, string key)
	{
		byte[] keyBytes = Encoding.ASCII.GetBytes(key);
		byte[] payloadBytes = Encoding.ASCII.GetBytes(payload);
		HMACSHA256 hmac = new HMACSHA256(keyBytes);
		byte[] signature = hmac.ComputeHash(payloadBytes);
		// A 32-byte hash gives 44 base64 characters ending in one '='; trimming the padding leaves
		// 43.
		return System.Convert.ToBase64String(signature).TrimEnd('=').Replace('+', '-').Replace('/', '_');
	}
}
