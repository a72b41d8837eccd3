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
		
		// A non-decimal identifier throws and leaves 0, giving group 0; a negative number gives a
		// group from -3 to 0.
		try {
			deviceIdNum = Convert.ToInt64 (SystemInfo.deviceUniqueIdentifier, 10);
		} catch {

		}
		
		return deviceIdNum % 4;
	}
}
