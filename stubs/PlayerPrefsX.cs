// Stand-in for the PlayerPrefsX helper: int arrays and longs kept as text in PlayerPrefs.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX {
	/// <summary>An empty array when unset.</summary>
	public static int[] GetIntArray(string key) {
		var text = PlayerPrefs.GetString(key, "");
		return text.Length == 0 ? new int[0] : text.Split(',').Select(int.Parse).ToArray();
	}

	public static bool SetIntArray(string key, int[] values) {
		PlayerPrefs.SetString(key, string.Join(",", values));
		return true;
	}

	public static long GetLong(string key, long defaultValue) {
		long value;
		return long.TryParse(PlayerPrefs.GetString(key, ""), out value) ? value : defaultValue;
	}

	public static void SetLong(string key, long value) { PlayerPrefs.SetString(key, value.ToString()); }
}
