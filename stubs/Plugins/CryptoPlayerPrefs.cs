// Stand-in for the CryptoPlayerPrefs plugin: ints kept in UnityEngine.PlayerPrefs under an obscured key with an
// obscured value (a missing key reads 0).
using System.Text;
using UnityEngine;

public static class CryptoPlayerPrefs
{
	static string Key(string key)
	{
		var sb = new StringBuilder("c");
		byte[] b = Encoding.UTF8.GetBytes(key);
		for (int i = 0; i < b.Length; i++) sb.Append(((byte)(b[i] ^ (0x5A + 7 * i))).ToString("x2"));
		return sb.ToString();
	}

	static int Mask(string key)
	{
		unchecked
		{
			int h = 17;
			foreach (char c in key) h = h * 31 + c;
			return h ^ 0x3C6EF372;
		}
	}

	public static bool HasKey(string key) => PlayerPrefs.HasKey(Key(key));
	public static int GetInt(string key) => HasKey(key) ? PlayerPrefs.GetInt(Key(key)) ^ Mask(key) : 0;
	public static void SetInt(string key, int val) => PlayerPrefs.SetInt(Key(key), val ^ Mask(key));
}
