/*
 * Base64 and ASCII helpers for device ids, receipts and backend payloads. The base64 helpers
 * carry the text as UTF-8.
 */
using System;
using System.Text;

public static class StringUtil
{
	public static string EncodeTo64(string text)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
	}

	public static string DecodeFrom64(string base64)
	{
		return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
	}

	public static string ASCIIGetString(byte[] bytes)
	{
		return Encoding.ASCII.GetString(bytes);
	}
}
