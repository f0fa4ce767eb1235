/*
 * Sends test requests to the game server. On start it reads the player id and android_id and shows
 * the player id on a label. It then uploads the six saved PvP hero slot values as a pipe-joined
 * string and logs the reply. Requests carry an MD5 key over a fixed prefix plus request fields.
 */
using SA.Common.Pattern;
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class ServerTest : MonoBehaviour
{
	public UILabel debugingLabel;

	private string ID = string.Empty;

	private string GID = string.Empty;

	/// <summary>
	/// Works the same as ServerShopManager.getMD5: two lowercase hex digits per hash byte, 32
	/// characters in total.
	/// </summary>
	public static string getMD5(string value)
	{
		UTF8Encoding enc = new UTF8Encoding();
		byte[] originalBytes = enc.GetBytes(value);
		MD5CryptoServiceProvider hashMD5 = new MD5CryptoServiceProvider();
		byte[] encodedBytes = hashMD5.ComputeHash(originalBytes);
		string result = string.Empty;
		for (int i = 0; i < encodedBytes.Length; i++)
		{
			result = string.Concat(result, Convert.ToString(encodedBytes[i], 16).PadLeft(2, '0'));
		}
		return result.PadLeft(32, '0');
	}

	private void Start()
	{
		this.GetAnroidID();
		// Started by name, so it can be stopped by StopCoroutine with the same string.
		base.StartCoroutine("TestSaveString");
	}

	private void GetAnroidID()
	{
		this.ID = Singleton<GooglePlayManager>.Instance.player.playerId;
		AndroidJavaObject currentActivity = (new AndroidJavaClass("com.unity3d.player.UnityPlayer")).GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver", new object[0]);
		this.GID = (new AndroidJavaClass("android.provider.Settings$Secure")).CallStatic<string>("getString", new object[] { contentResolver, "android_id" });
		this.debugingLabel.text = this.ID.ToString();
	}

	private IEnumerator TestSave()
	{
		// Here the key covers the player id followed by the device id, and both ids are sent.
		string url = string.Format("http://game-server.example/test2.php?ID={0}&GID={1}&Key={2}", Uri.EscapeUriString(this.ID), Uri.EscapeUriString(this.GID), ServerTest.getMD5(string.Concat("KEY_SALT_PLACEHOLDER", this.ID, this.GID)));
		WWW www = new WWW(url);
		yield return www;
		if (www.text == "match")
		{
			Debug.Log("키 값이 일치합니다.");
		}
		else if (www.text == "mismatch")
		{
			Debug.Log("키 값이 일치하지 않습니다.ㅠㅠ");
		}
		else
		{
			Debug.Log(www.text);
		}
	}

	private IEnumerator TestSaveString()
	{
		string fType = "MultiString";
		this.ID = "test";
		this.ID = Singleton<GooglePlayManager>.Instance.player.playerId;
		// The six slot values are joined by '|', for example "3|1|0|0|2|5".
		string heroSitData = string.Format("{0}|{1}|{2}|{3}|{4}|{5}", new object[] { StatController.instance.GetPrefsInt("pvpHeroSit1"), StatController.instance.GetPrefsInt("pvpHeroSit2"), StatController.instance.GetPrefsInt("pvpHeroSit3"), StatController.instance.GetPrefsInt("pvpHeroSit4"), StatController.instance.GetPrefsInt("pvpHeroSit5"), StatController.instance.GetPrefsInt("pvpHeroSit6") });
		// The key input is the prefix, the type name and the player id in that order; changing the
		// order changes the hash.
		string url = string.Format("http://game-server.example/test2.php?Type={0}&Data={1}&ID={2}&Key={3}", new object[] { Uri.EscapeUriString(fType), Uri.EscapeUriString(heroSitData), Uri.EscapeUriString(this.ID), ServerTest.getMD5(string.Concat("KEY_SALT_PLACEHOLDER", fType, this.ID)) });
		WWW www = new WWW(url);
		yield return www;
		// "match" and "mismatch" get fixed log messages, and any other reply is logged as it is.
		if (www.text == "match")
		{
			Debug.Log("데이터 저장이 완료되었습니다.");
		}
		else if (www.text == "mismatch")
		{
			Debug.Log("데이터 저장이 실패하였습니다.");
		}
		else
		{
			Debug.Log(www.text);
		}
	}

	private void Update()
	{
	}
}
