/*
 * Reports purchase counters and redeems coupons over HTTP. Both flows first read the Google Play
 * player id and the device android_id. Each then starts a coroutine that builds a GET query keyed
 * by an MD5 of a fixed prefix, the player id and a request-specific suffix. Shop counters are
 * zeroed at start and after each completed upload, and coupon replies are mapped to localized
 * messages and rewards.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using I2.Loc;
using SA.Common.Pattern;
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class ServerShopManager : MonoBehaviour
{
	/// <summary>
	/// These count fields are sent as query values in SendShopData and zeroed by ResetItemData.
	/// </summary>
	public int speedPack;

	public int crazyPack;

	public int autoPack;

	public int dragonPack;

	public int startPack1;

	public int startPack2;

	public int stonePack1;

	public int stonePack2;

	public int goldPack;

	public int ruby8000;

	public int ruby5000;

	public int ruby2000;

	public int rubySet;

	public int newPack1;

	public int newPack2;

	public int newPack3;

	public int newPack4;

	public int newPack5;

	public UIInput couponNumInput;

	public string couponNumData;

	public UILabel messageLabel;

	/// <summary>
	/// Anti-cheat obscured strings keep the ids scrambled in memory; ID is the only one sent in
	/// requests here.
	/// </summary>
	private ObscuredString ID = string.Empty;

	private ObscuredString GID = string.Empty;

	private void Start()
	{
		this.ResetItemData();
	}

	/// <summary>
	/// Hashes the UTF-8 bytes and writes each byte as two lowercase hex digits, so 0x0A becomes
	/// "0a". MD5's 16 bytes give 32 characters, so the final pad has no effect.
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

	private void GetAnroidID()
	{
		this.ID = Singleton<GooglePlayManager>.Instance.player.playerId;
		// Calls into Android through JNI to read android_id from Settings.Secure, using the
		// current activity's content resolver.
		AndroidJavaObject currentActivity = (new AndroidJavaClass("com.unity3d.player.UnityPlayer")).GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver", new object[0]);
		this.GID = (new AndroidJavaClass("android.provider.Settings$Secure")).CallStatic<string>("getString", new object[] { contentResolver, "android_id" });
	}

	public void PurchaseAction()
	{
		this.GetAnroidID();
		base.StartCoroutine(this.SendShopData());
	}

	private IEnumerator SendShopData()
	{
		// Without a network nothing is sent, and the counters are kept for the next attempt.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			string url = string.Format("http://game-server.example/heroevo_shop.php?Type={0}&ID={1}&SpeedPack={2}&CrazyPack={3}&AutoPack={4}&DragonPack={5}&StartPack1={6}&StartPack2={7}&StonePack1={8}&StonePack2={9}&GoldPack={10}&Ruby8000={11}&Ruby5000={12}&Ruby2000={13}&RubySet={14}&NewPack1={15}&NewPack2={16}&NewPack3={17}&NewPack4={18}&NewPack5={19}&Key={20}", new object[] { Uri.EscapeUriString("shopdata_upload"), Uri.EscapeUriString(this.ID), this.speedPack, this.crazyPack, this.autoPack, this.dragonPack, this.startPack1, this.startPack2, this.stonePack1, this.stonePack2, this.goldPack, this.ruby8000, this.ruby5000, this.ruby2000, this.rubySet, this.newPack1, this.newPack2, this.newPack3, this.newPack4, this.newPack5, ServerShopManager.getMD5(string.Concat("KEY_SALT_PLACEHOLDER", this.ID, "shopdata")) });
			WWW www = new WWW(url);
			yield return www;
			// The counters are zeroed once the request finishes, whatever the response or error.
			this.ResetItemData();
			www.Dispose();
		}
	}

	public void CouponInputAction()
	{
		this.GetAnroidID();
		this.couponNumData = this.couponNumInput.value;
		base.StartCoroutine(this.SendCouponData(this.couponNumData));
	}

	private IEnumerator SendCouponData(string couponData)
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (couponData.Length != 0)
			{
				string url = string.Format("http://game-server.example/heroevo_dailycoupon.php?Type={0}&ID={1}&CouponNum={2}&Key={3}", new object[] { Uri.EscapeUriString("coupon_daily"), Uri.EscapeUriString(this.ID), Uri.EscapeDataString(couponData), ServerShopManager.getMD5(string.Concat("KEY_SALT_PLACEHOLDER", this.ID, "dailycoupon")) });
				WWW www = new WWW(url);
				yield return www;
				// The known reply strings are checked before the error check, so any other reply
				// that is non-empty and error-free is treated as a reward.
				if (www.text == "NoCoupon")
				{
					this.messageLabel.text = ScriptLocalization.Get("DailyCoupon_nocoupon");
				}
				else if (www.text == "Used")
				{
					this.messageLabel.text = ScriptLocalization.Get("DailyCoupon_used");
				}
				else if (www.text == "Key Error")
				{
					this.messageLabel.text = ScriptLocalization.Get("server_result_nokey");
				}
				else if (www.error != null || www.text.Length == 0)
				{
					this.messageLabel.text = ScriptLocalization.Get("coupon_checkinternet");
				}
				else
				{
					this.messageLabel.text = ScriptLocalization.Get("DailyCoupon_reward");
					// Reward replies have the form "rubies;stones": "100;5" adds 100 rubies and 5
					// stones.
					string[] reward = www.text.Split(new char[] { ';' });
					CoinManager.Instance.AddRubys(int.Parse(reward[0]));
					CoinManager.Instance.AddStones(int.Parse(reward[1]));
				}
				www.Dispose();
			}
			else
			{
				// An empty code sends no request.
				this.messageLabel.text = ScriptLocalization.Get("coupon_needinput");
			}
		}
		else
		{
			this.messageLabel.text = ScriptLocalization.Get("coupon_checkinternet");
		}
	}

	private void ResetItemData()
	{
		this.speedPack = 0;
		this.crazyPack = 0;
		this.autoPack = 0;
		this.dragonPack = 0;
		this.startPack1 = 0;
		this.startPack2 = 0;
		this.stonePack1 = 0;
		this.stonePack2 = 0;
		this.goldPack = 0;
		this.ruby8000 = 0;
		this.ruby5000 = 0;
		this.ruby2000 = 0;
		this.rubySet = 0;
		this.newPack1 = 0;
		this.newPack2 = 0;
		this.newPack3 = 0;
		this.newPack4 = 0;
		this.newPack5 = 0;
	}

	private void Update()
	{
	}
}
