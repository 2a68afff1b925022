// Stand-in for the ArrayPrefs2 community script (PlayerPrefsX): int arrays kept in PlayerPrefs as a Base64 string
// (a type byte, then each int as 4 little-endian bytes).
using System;
using UnityEngine;

public static class PlayerPrefsX
{
	const byte int32Type = 1;

	public static int[] GetIntArray(string key)
	{
		if (!PlayerPrefs.HasKey(key)) return new int[0];
		byte[] bytes = Convert.FromBase64String(PlayerPrefs.GetString(key));
		if (bytes.Length == 0 || bytes[0] != int32Type || (bytes.Length - 1) % 4 != 0)
		{
			Debug.LogError("Corrupt preference file for " + key);
			return new int[0];
		}
		int[] values = new int[(bytes.Length - 1) / 4];
		for (int i = 0; i < values.Length; i++) values[i] = BitConverter.ToInt32(bytes, 1 + i * 4);
		return values;
	}

	public static bool SetIntArray(string key, int[] values)
	{
		byte[] bytes = new byte[1 + values.Length * 4];
		bytes[0] = int32Type;
		for (int i = 0; i < values.Length; i++) BitConverter.GetBytes(values[i]).CopyTo(bytes, 1 + i * 4);
		PlayerPrefs.SetString(key, Convert.ToBase64String(bytes));
		return true;
	}
}
