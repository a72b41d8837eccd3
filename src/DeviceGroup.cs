/*
 * Sorts devices into one of four groups by device identifier modulo 4.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;

public class DeviceGroup
{
	public DeviceGroup ()
	{

	}

	public static long GetGroupNum()
	{
		long deviceIdNum = 0;
		
		// The identifier is hexadecimal (dashes allowed); 16 is a multiple of 4, so its last digit
		// alone gives the group. An empty or non-hexadecimal identifier throws and leaves group 0.
		try {
			deviceIdNum = Convert.ToInt64 (SystemInfo.deviceUniqueIdentifier.Substring (SystemInfo.deviceUniqueIdentifier.Length - 1), 16);
		} catch {

		}
		
		return deviceIdNum % 4;
	}
}
