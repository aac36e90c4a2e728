/*
 * Stores a high score and a money value in PlayerPrefs together with an HMAC-SHA256 hex digest of
 * the key and both numbers. One second later it reads all three back and recomputes the digest
 * from the loaded numbers into hashedString.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

[Serializable]
public class IncriptTest : MonoBehaviour
{
	public string prehash;

	public string hashedString;

	public int stepNumber;

	public string secretKey;

	public int highscoretest;

	public int moneytest;

	public string loadedString;

	public IncriptTest()
	{
		stepNumber = 2;
		secretKey = "PleaseChangeThis";
	}

	public virtual void Start()
	{
	}

	public virtual void Save()
	{
		// The numbers are joined without separators, so the digest input is the key followed by
		// both decimal strings.
		prehash = $"{secretKey}{highscoretest}{moneytest}";
		hashedString = ComputeHash(secretKey, prehash);
		PlayerPrefs.SetString("MyStuff", hashedString);
		PlayerPrefs.SetInt("MyHighscore", highscoretest);
		PlayerPrefs.SetInt("MyMoney", moneytest);
		StartCoroutine_Auto(load());
	}

	public virtual IEnumerator load()
	{
		yield return new WaitForSeconds(1f);
		loadedString = PlayerPrefs.GetString("MyStuff");
		highscoretest = PlayerPrefs.GetInt("MyHighscore");
		moneytest = PlayerPrefs.GetInt("MyMoney");
		prehash = $"{secretKey}{highscoretest}{moneytest}";
		hashedString = ComputeHash(secretKey, prehash);
	}

	private static string ComputeHash(string key, string data)
	{
		using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key ?? string.Empty)))
		{
			byte[] hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(data ?? string.Empty));
			// BitConverter emits dash-separated uppercase pairs, and stripping the dashes and
			// lowering the case yields a 64-character lowercase hex string.
			return BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
		}
	}
}
