/*
 * Links this device's saved game to a server over HTTP GET. It checks whether the account now
 * belongs to another device, uploads the push-notification id, registers a nickname, and backs up
 * or restores the values kept by StatController. GetAnroidID must fill ID and GID before a
 * request, because every URL reads them. Most uploads and every download carry a Key made by
 * getMD5 from a fixed prefix plus request fields, and the server's plain-text reply chooses which
 * NavigationManager popup or localized message appears. Backup and restore each start three
 * coroutines at once, and these share backUpFailed and the result label.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Scene component that needs objects named NavigationManager and HeroManager. Public methods are
/// the entry points: Start for the device check, and the button handlers for backup, restore,
/// nickname save and PVP entry.
/// </summary>
public class ServerDataManager : MonoBehaviour
{
	/// <summary>
	/// Google Play player id. ObscuredString keeps it masked in memory and converts implicitly to
	/// string when put into a URL. It stays empty until GetAnroidID runs.
	/// </summary>
	ObscuredString ID = string.Empty;
	/// <summary>
	/// The Android "android_id" secure setting, read by GetAnroidID and sent as the device identity
	/// in the device check and the player-data upload.
	/// </summary>
	ObscuredString GID = string.Empty;
	/// <summary>
	/// Set only by OnPushIdLoaded on a successful registration. If no success has arrived by the
	/// time SendPushData runs, the upload sends an empty PushID.
	/// </summary>
	ObscuredString PushID = string.Empty;

	/// <summary>
	/// NickNameSave reads this input box. nickNameGuideLabel shows validation, server and offline
	/// messages for the nickname and backup checks.
	/// </summary>
	public UIInput nickNameInput;
	public UILabel nickNameGuideLabel;
	/// <summary>
	/// The last nickname that passed the local character check. NickNameCheckAction saves this
	/// field to prefs on success, not its parameter.
	/// </summary>
	public string nickNameTextData;

	/// <summary>
	/// Current I2 Localization language code. DeviceChangeCheck fills it just before SendPushData
	/// reads it.
	/// </summary>
	string language;

	NavigationManager navigationManagerScript;
	HeroManager heroManagerScript;
	/// <summary>
	/// Shared by the three DataBackUp_ coroutines. The first reply that is neither insert_OK nor
	/// update_OK sets it, and any reply arriving later then leaves the result message alone.
	/// DataBackUpAction clears it before each backup.
	/// </summary>
	bool backUpFailed;
	
	// MD5 생성기
	public static string getMD5(string value)
	{
		// Hashes the UTF-8 bytes of value with MD5 and returns lowercase hex. Every Key parameter
		// in this class comes from here.
		System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding();
		byte[] originalBytes = enc.GetBytes(value);
		System.Security.Cryptography.MD5CryptoServiceProvider hashMD5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
		byte[] encodedBytes = hashMD5.ComputeHash(originalBytes);
		
		string result = string.Empty;
		
		for (int i=0; i<encodedBytes.Length; i++)
		{
			// Convert.ToString(b, 16) drops the leading zero, so byte 0x0A gives "a". PadLeft
			// makes it "0a", keeping two characters per byte, so 16 bytes give 32 hex characters.
			result += Convert.ToString(encodedBytes[i], 16).PadLeft(2, '0');
		}
		return result.PadLeft(32, '0');
	}

	/// <summary>
	/// GameObject.Find returns null when no object has that name, so GetComponent then throws. Both
	/// objects must exist in the scene before this component wakes.
	/// </summary>
	void Awake()
	{
		navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
		heroManagerScript = GameObject.Find("HeroManager").GetComponent<HeroManager>();
	}
	
	void Start()
	{
		// Initialises the cloud-messaging service before the push id is requested below.
		GoogleCloudMessageService.Instance.Init();

		// Subscribes before RetrieveDevicePushId so that a quick result is not missed. OnDestroy
		// removes the handler so the static event does not keep calling a destroyed component.
		UM_NotificationController.OnPushIdLoadResult += OnPushIdLoaded;
		UM_NotificationController.Instance.RetrieveDevicePushId();
		// DeviceChangeCheck runs five seconds later. If the push-id result has not arrived by
		// then, SendPushData sends an empty PushID.
		Invoke("DeviceChangeCheck", 5f);
	}

	void OnDestroy()
	{
		UM_NotificationController.OnPushIdLoadResult -= OnPushIdLoaded;
	}

	/// <summary>
	/// Keeps the device id only on success. A failed result leaves PushID as it was.
	/// </summary>
	void OnPushIdLoaded(UM_PushRegistrationResult res)
	{
		if(res.IsSucceeded)
		{
			PushID = res.deviceId;
		}
	}

	/// <summary>
	/// Refreshes ID and GID first, because both coroutines started here read them when they build
	/// their URLs.
	/// </summary>
	public void DeviceChangeCheck()
	{
		// ID GID 생성
		GetAnroidID();
		// 언어
		language = I2.Loc.LocalizationManager.CurrentLanguageCode;

		// 기기변경체크
		StartCoroutine(DeviceChangeCheckAction());
		// Starts right after the device check, so the two requests run side by side with no order
		// between their replies.
		StartCoroutine(SendPushData());
	}

	// 푸쉬Data 전송
	IEnumerator SendPushData()
	{
		// Skipped entirely when offline. The reply is awaited but never read.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			// Key is the MD5 of the prefix, then ID, then the literal "pushdata". PushID and
			// language are sent but are not part of the key.
			string url = string.Format("http://game-server.example/heroevo_shop.php?" + 
			                           "Type={0}&ID={1}&PushID={2}&Language={3}&Key={4}",
			                           Uri.EscapeUriString("pushdata_upload"), Uri.EscapeUriString(ID), Uri.EscapeUriString(PushID), Uri.EscapeUriString(language), getMD5("SALT_PLACEHOLDER"+ ID + "pushdata"));
			
			WWW www = new WWW(url);
			yield return www;
		}
	}
	/// <summary>
	/// Same request as SendPushData with Type pushdataTest_upload. Its key still ends in
	/// "pushdata", so the key is identical for both types.
	/// </summary>
	IEnumerator SendPushDataTest()
	{
		
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			string url = string.Format("http://game-server.example/heroevo_shop.php?" + 
			                           "Type={0}&ID={1}&PushID={2}&Language={3}&Key={4}",
			                           Uri.EscapeUriString("pushdataTest_upload"), Uri.EscapeUriString(ID), Uri.EscapeUriString(PushID), Uri.EscapeUriString(language), getMD5("SALT_PLACEHOLDER"+ ID + "pushdata"));
			
			WWW www = new WWW(url);
			yield return www;
		}
	}
	// 기기변경 확인
	IEnumerator DeviceChangeCheckAction()
	{
		// Sends both ID and GID so the server can compare the device on record with this one.
		string url = string.Format("http://game-server.example/heroevo_server.php?" + 
		                           "Type={0}&ID={1}&GID={2}",
		                           Uri.EscapeUriString("devicechecking"), Uri.EscapeUriString(ID), Uri.EscapeUriString(GID));
		WWW www = new WWW(url);  
		
		yield return www;
		
		// Same_Device and ID_NO do nothing, Other_Device opens the device-change popup, and
		// BlackList calls HackUserCheck. Any other text, including the empty text of a failed
		// request, is ignored.
		if (www.text == "Same_Device")
		{
		}
		else if (www.text == "Other_Device")
		{
			navigationManagerScript.DeviceCheckOpen();
		}
		else if (www.text == "BlackList")
		{
			navigationManagerScript.HackUserCheck();
		}
		else if (www.text == "ID_NO")
		{
		}
	}
	
	// 기기변경 확인
	public void DeviceChangeRun()
	{
		navigationManagerScript.DeviceCheckClose();
		
		string url = string.Format("http://game-server.example/heroevo_server.php?" + 
		                           "Type={0}&ID={1}&GID={2}",
		                           Uri.EscapeUriString("devicechange"), Uri.EscapeUriString(ID), Uri.EscapeUriString(GID));
		WWW www = new WWW(url);       
	}
	
	// 기기변경 적용확인
	IEnumerator DeviceChangeResult()
	{
		// Logs the devicechange reply. The Change_Ok and Change_Fail branches take no action.
		string url = string.Format("http://game-server.example/heroevo_server.php?" + 
		                           "Type={0}&ID={1}&AID={2}",
		                           Uri.EscapeUriString("devicechange"), Uri.EscapeUriString(ID), Uri.EscapeUriString(GID));
		
		WWW www = new WWW(url);  
		
		yield return www;
		
		Debug.Log(www.text);
		
		if (www.text == "Change_Ok")
		{
		}
		else if (www.text == "Change_Fail")
		{
		}
	}
	
	/// <summary>
	/// Refreshes ID before the coroutine reads it, then decides which of the two restore buttons is
	/// shown.
	/// </summary>
	public void RestoreButtonCheck()
	{
		GetAnroidID();
		StartCoroutine(RestoreButtonSetting());
	}

	// 복원 버튼 활성화 체크
	IEnumerator RestoreButtonSetting()
	{
		// Two-step check. ID_OK hands over to RestoreRunCheck to decide, ID_NO shows the disabled
		// button, and any other reply leaves both buttons as they were.
		string url = string.Format("http://game-server.example/heroevo_server.php?" + 
		                           "Type={0}&ID={1}",
		                           Uri.EscapeUriString("idchecking"), Uri.EscapeUriString(ID));
		WWW www = new WWW(url);  
		yield return www;

		Debug.Log(www.text);

		if(www.text == "ID_OK")
			StartCoroutine(RestoreRunCheck());
		else if(www.text == "ID_NO")
		{
			navigationManagerScript.restoreBtEnable.SetActive(false);
			navigationManagerScript.restoreBtDisable.SetActive(true);
		}
	}

	/// <summary>
	/// Asks whether a restore is allowed for this ID. restoreBtEnable and restoreBtDisable are
	/// switched as a pair so that exactly one of them is active after either known reply.
	/// </summary>
	IEnumerator RestoreRunCheck()
	{
		string url = string.Format("http://game-server.example/heroevo_server.php?" + 
		                           "Type={0}&ID={1}",
		                           Uri.EscapeUriString("restorerun"), Uri.EscapeUriString(ID));
		WWW www = new WWW(url);  
		yield return www;
		
		Debug.Log(www.text);
		
		if(www.text == "Restore_Enable")
		{
			navigationManagerScript.restoreBtEnable.SetActive(true);
			navigationManagerScript.restoreBtDisable.SetActive(false);
		}
		else if(www.text == "Restore_Disable")
		{
			navigationManagerScript.restoreBtEnable.SetActive(false);
			navigationManagerScript.restoreBtDisable.SetActive(true);
		}

	}

	// 백업 진행 확인
	public void DataBackUpButton()
	{
		// Tags the shared result popup as a backup before opening the upload confirmation.
		// DataRestoreButtonClick sets "restore" on the same field.
		navigationManagerScript.resultPopType = "backup";
		navigationManagerScript.ServerCheckUploadPopOpen();
	}
	
	// 백업 체크
	public void DataBackUpCheckPop()
	{
		// ID GID 생성
		GetAnroidID();
		// nickName Check
		StartCoroutine(UserIdCheck());
		
	}
	
	/// <summary>
	/// A registered ID starts the backup at once. ID_NO opens the nickname popup instead, and that
	/// path (NickNameSave, then NickNameCheckAction) starts the backup after nick_ok. Offline shows
	/// the internet message on the nickname label.
	/// </summary>
	IEnumerator UserIdCheck()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			string url = string.Format("http://game-server.example/heroevo_server.php?" + 
			                           "Type={0}&ID={1}",
			                           Uri.EscapeUriString("idchecking"), Uri.EscapeUriString(ID));
			WWW www = new WWW(url);  
			yield return www;
			
			Debug.Log(www.text);
			
			// 아이디 확인
			if(www.text == "ID_OK")
			{
				DataBackUpAction();
				// The success popup opens while the uploads are still running. DataBackUpAction
				// has already set its message to the wait text, and the coroutines replace that
				// text as replies arrive.
				navigationManagerScript.SuccessSavePopOpen();
			}
			else if(www.text == "ID_NO")
				navigationManagerScript.NickNamePopOpen();
		}
		else
		{
			nickNameGuideLabel.text = I2.Loc.ScriptLocalization.Get ("coupon_checkinternet");
		}
	}
	
	public void PvpEnterButton()
	{
		// Refreshes ID before PvpEnterCheck uses it in the idchecking request.
		GetAnroidID();
		StartCoroutine(PvpEnterCheck());
		
	}
	
	IEnumerator PvpEnterCheck()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			string url = string.Format("http://game-server.example/heroevo_server.php?" + 
			                           "Type={0}&ID={1}",
			                           Uri.EscapeUriString("idchecking"), Uri.EscapeUriString(ID));
			
			WWW www = new WWW(url);  
			yield return www;
			
			// PVP needs a registered nickname. ID_NO opens the nickname popup, ID_OK loads the Pvp
			// scene, and any other reply does nothing.
			if(www.text == "ID_NO")
				navigationManagerScript.NickNamePopOpen();
			else if(www.text == "ID_OK")
				SceneManager.LoadScene("Pvp");
		}
		else
		{
			nickNameGuideLabel.text = I2.Loc.ScriptLocalization.Get ("coupon_checkinternet");
		}
	}
	
	// 닉네임저장버튼
	public void NickNameSave()
	{
		// Rejects a nickname containing any of these eleven characters. Others such as spaces, '-'
		// or '?' pass and go to the server, so "ab#c" is refused locally while "ab c" is sent.
		if(nickNameInput.value.Contains("!") ||
		   nickNameInput.value.Contains("@") ||
		   nickNameInput.value.Contains("#") ||
		   nickNameInput.value.Contains("$") ||
		   nickNameInput.value.Contains("%") ||
		   nickNameInput.value.Contains("^") ||
		   nickNameInput.value.Contains("&") ||
		   nickNameInput.value.Contains("*") ||
		   nickNameInput.value.Contains("(") ||
		   nickNameInput.value.Contains(")") ||
		   nickNameInput.value.Contains("+"))
		{
			nickNameGuideLabel.text = I2.Loc.ScriptLocalization.Get ("server_nickcheck_spcha");
		}
		else 
		{
			// Stored in the field because NickNameCheckAction saves nickNameTextData, not its
			// argument, when the server accepts.
			nickNameTextData = nickNameInput.value;
			StartCoroutine(NickNameCheckAction(nickNameTextData));
		}
	}
	
	// 닉네임 체크
	IEnumerator NickNameCheckAction(string nickNametxt)
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			// The empty check comes after the reachability check, so an offline device shows the
			// internet message even when the box is empty.
			if(nickNametxt == string.Empty)
				nickNameGuideLabel.text = I2.Loc.ScriptLocalization.Get ("server_nickcheck_null");
			else
			{
				// string(닉네임) Encoding
				string Param_Md5 = "SALT_PLACEHOLDER" + nickNametxt + ID;
				// Key is the MD5 of the prefix, then the nickname, then ID, so changing either
				// value changes the key.
				string urlNick = string.Format("http://game-server.example/heroevo_server.php?" + 
				                               "Type={0}&NICK={1}&ID={2}&Key={3}",
				                               Uri.EscapeUriString("nickname_regist"), Uri.EscapeUriString(nickNametxt), Uri.EscapeUriString(ID), getMD5(Param_Md5));
				WWW nickNameServerCheck = new WWW(urlNick);
				yield return nickNameServerCheck;
				
				Debug.Log(nickNameServerCheck.text);
				
				// ok
				if( nickNameServerCheck.text == "nick_ok")
				{
					// Saves the nickname before DataBackUpAction runs, because
					// DataBackUp_PlayerData reads pvpMyNickName from prefs when it builds its
					// upload.
					StatController.instance.SetPrefs("pvpMyNickName", nickNameTextData);
					
					string loadNick = StatController.instance.GetPrefsString("pvpMyNickName");
					Debug.Log("My NickName : " + loadNick);
					nickNameGuideLabel.text = I2.Loc.ScriptLocalization.Get ("server_nickcheck_save");
					navigationManagerScript.SuccessSavePopOpen();
					DataBackUpAction();
				}
				else if( nickNameServerCheck.text == "nick_rep")
				{
					// nick_rep and nick_nokey only change the guide text. Any other reply leaves
					// the label unchanged.
					nickNameGuideLabel.text = I2.Loc.ScriptLocalization.Get ("server_nickcheck_rep");
				}
				else if( nickNameServerCheck.text == "nick_nokey")
				{
					nickNameGuideLabel.text = I2.Loc.ScriptLocalization.Get ("server_nickcheck_nokey");
				}
			}
		}
		else
		{
			nickNameGuideLabel.text = I2.Loc.ScriptLocalization.Get ("coupon_checkinternet");
		}
	}

	/// <summary>
	/// Android-only, since it calls through AndroidJavaClass. It reads
	/// GooglePlayManager.Instance.player.playerId, so a player object must already be loaded.
	/// </summary>
	void GetAnroidID()
	{
		// GID
		ID = GooglePlayManager.Instance.player.playerId;
		// JNI chain: UnityPlayer.currentActivity, then getContentResolver, then
		// Settings.Secure.getString(resolver, "android_id").
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = player.GetStatic <AndroidJavaObject>("currentActivity");
		AndroidJavaObject contentResolver = activity.Call<AndroidJavaObject>("getContentResolver");
		AndroidJavaClass clsSecure = new AndroidJavaClass("android.provider.Settings$Secure");
		GID = clsSecure.CallStatic<string>("getString", contentResolver, "android_id");
	}

	/// <summary>
	/// Refreshes the ids, shows the wait text, clears backUpFailed, then starts three uploads at
	/// once. Their replies can finish in any order.
	/// </summary>
	void DataBackUpAction()
	{
		// ID
		GetAnroidID();

		navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_wait");
		// Without this reset, a failure left over from an earlier backup would make every
		// coroutine in this run skip its message.
		backUpFailed = false;

		// 백업시작
		StartCoroutine(DataBackUp_PlayerData());
		StartCoroutine(DataBackUp_GameData());
		StartCoroutine(DataBackUp_ItemData());
	}

	/// <summary>
	/// Uploads nickname, ad flag, currencies, mission counters and the GameStart value in one
	/// request. DataRestore_PlayerData reads the reply back in the same field order.
	/// </summary>
	IEnumerator DataBackUp_PlayerData()
	{
		// (user nickname) 저장
		string userNickName = StatController.instance.GetPrefsString("pvpMyNickName");
		
		// (user Admob) 저장
		string admobCheck = StatController.instance.GetPrefsString("AdmobCheck");
		
		// (user Gold) 저장
		int userGold = StatController.instance.GetPrefsInt("SavedGold");
		
		// (user Ruby) 저장
		int userRuby = StatController.instance.GetPrefsInt("SavedRuby");
		
		int userStone = StatController.instance.GetPrefsInt("SavedStone");
		
		// (user 미션) 저장
		string userMission = StatController.instance.GetPrefsInt("evolutionNowAchiv") + "|" +
							 StatController.instance.GetPrefsInt("evolutionMaxAchiv") + "|" +
							 StatController.instance.GetPrefsInt("spawnNowAchiv") + "|" +
							 StatController.instance.GetPrefsInt("spawnMaxAchiv") + "|" +
							 StatController.instance.GetPrefsInt("dungeonPlayNowAchiv") + "|" +
							 StatController.instance.GetPrefsInt("dungeonPlayMaxAchiv");

		// GameStart becomes the sixth ';' field on restore. The mission line above is a single
		// '|'-joined field, such as "3|10|0|5|1|2", which restore splits back into the same six
		// keys by index.
		int gameStart = StatController.instance.GetPrefsInt("GameStart");

		// Key is the MD5 of the prefix, then ID, then the ad flag string.
		string Param_Md5 = "SALT_PLACEHOLDER" + ID + admobCheck;
		// String values are escaped. Integer values are formatted straight into the query as
		// decimal text.
		string url = string.Format("http://game-server.example/heroevo_server.php?" + 
		                           "Type={0}&ID={1}&GID={2}&NICK={3}&Admob={4}&UserGold={5}&UserRuby={6}&UserStone={7}&UserMission={8}&GameStart={9}&Key={10}",
		                           Uri.EscapeUriString("playerdata_upload"),
		                           Uri.EscapeUriString(ID),
		                           Uri.EscapeUriString(GID),
		                           Uri.EscapeUriString(userNickName),
		                           Uri.EscapeUriString(admobCheck),
		                           userGold,
		                           userRuby,
		                           userStone,
		                           Uri.EscapeUriString(userMission),
		                           gameStart,
		                           getMD5(Param_Md5));

		WWW www = new WWW(url);  
		
		yield return www;
		
		// 성공여부 (먼저 실패한 항목이 있으면 그 메시지를 남긴다)
		if(backUpFailed)
			yield break;
		// Worked order: player data returns update_OK (flag stays false, message set to updateok),
		// then game data returns Key_Error (flag set, message nokey), then item data returns
		// insert_OK and stops at the check above, so "nokey" stays on screen.
		backUpFailed = www.text != "insert_OK" && www.text != "update_OK";
		// Key_Error maps to the key message. Any other unknown reply, including the empty text of
		// a failed request, maps to the generic failure message.
		if(www.text == "insert_OK")
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_insertok");
		else if(www.text == "update_OK")
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_updateok");
		else if(www.text == "Key_Error")
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_nokey");
		else
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_fail");
	}

	/// <summary>
	/// Joins each progress list into a '|'-separated string with no trailing separator. These
	/// become ';' fields 0 to 15 of the game-data restore, in the order they appear in the URL.
	/// </summary>
	IEnumerator DataBackUp_GameData()
	{
		// 게임진행도
		int clearHero = StatController.instance.GetPrefsInt("ClearHeroLevel");
		StringBuilder levelHero = new StringBuilder ();
		// HeroManager.limitHeroNum sets the count. With 3 heroes at levels 5, 2 and 0, the result
		// is "5|2|0". A count of zero gives an empty string.
		for(int i = 0; i < heroManagerScript.limitHeroNum; i++)
		{
			if(i == heroManagerScript.limitHeroNum - 1)
				levelHero.Append(StatController.instance.GetPrefsInt("LevelHero" + (i + 1)));
			else
				levelHero.Append(StatController.instance.GetPrefsInt("LevelHero" + (i + 1)) + "|");
		}
		string levelHero_s = levelHero.ToString();

		StringBuilder upgradeLevelHero = new StringBuilder ();
		// HeroInfoManager.heroesGetNum sets the count, so the keys run from UpgradeLevelHero1 to
		// UpgradeLevelHero{heroesGetNum}.
		for(int i = 0; i < HeroInfoManager.Instance.heroesGetNum; i++)
		{
			if(i == HeroInfoManager.Instance.heroesGetNum - 1)
				upgradeLevelHero.Append(StatController.instance.GetPrefsInt("UpgradeLevelHero" + (i + 1)));
			else
				upgradeLevelHero.Append(StatController.instance.GetPrefsInt("UpgradeLevelHero" + (i + 1)) + "|");
		}
		string upgradeLevelHero_s = upgradeLevelHero.ToString();

		StringBuilder rareHeroLevel = new StringBuilder ();
		// HeroInfoManager.rareHeroTypeAmount sets how many LevelRareHero keys are joined.
		for(int i = 0; i < HeroInfoManager.Instance.rareHeroTypeAmount; i++)
		{
			if(i == HeroInfoManager.Instance.rareHeroTypeAmount - 1)
				rareHeroLevel.Append(StatController.instance.GetPrefsInt("LevelRareHero" + (i + 1)));
			else
				rareHeroLevel.Append(StatController.instance.GetPrefsInt("LevelRareHero" + (i + 1)) + "|");
		}
		string rareHeroLevel_s = rareHeroLevel.ToString();

		// Seven power-up levels in a fixed order. DataRestore_GameData reads indices 0 to 6 of
		// this field in the same order.
		string powerUpLevel = StatController.instance.GetPrefsInt("powerup_weapon") + "|" +
			StatController.instance.GetPrefsInt("powerup_armor") + "|" +
			StatController.instance.GetPrefsInt("powerup_boot") + "|" +
			StatController.instance.GetPrefsInt("powerup_shield") + "|" +
			StatController.instance.GetPrefsInt("powerup_ring") + "|" +
			StatController.instance.GetPrefsInt("powerup_arrow") + "|" +
			StatController.instance.GetPrefsInt("powerup_gold");
		
		StringBuilder guardianLevel = new StringBuilder ();
		// Twelve fixed guardian slots, guardian_1 to guardian_12. The index-11 check keeps the
		// trailing '|' off the last one.
		for(int i = 0; i < 12; i++)
		{
			if(i == 11)
				guardianLevel.Append(StatController.instance.GetPrefsInt("guardian_" + (i + 1)));
			else
				guardianLevel.Append(StatController.instance.GetPrefsInt("guardian_" + (i + 1)) + "|");
		}
		string guardianLevel_s = guardianLevel.ToString();


		int bossClear = StatController.instance.GetPrefsInt("bossClear");
		StringBuilder bossKill = new StringBuilder ();
		// Fifty fixed boss slots, bossKill1 to bossKill50.
		for(int i = 0; i < 50; i++)
		{
			if(i == 49)
				bossKill.Append(StatController.instance.GetPrefsInt("bossKill" + (i + 1)));
			else
				bossKill.Append(StatController.instance.GetPrefsInt("bossKill" + (i + 1)) + "|");
		}
		string bossKill_s = bossKill.ToString();
		StringBuilder bossReward = new StringBuilder ();
		// Reward flags for the same fifty bosses, bossReward1 to bossReward50.
		for(int i = 0; i < 50; i++)
		{
			if(i == 49)
				bossReward.Append(StatController.instance.GetPrefsInt("bossReward" + (i + 1)));
			else
				bossReward.Append(StatController.instance.GetPrefsInt("bossReward" + (i + 1)) + "|");
		}
		string bossReward_s = bossReward.ToString();
		
		int slimeClearNum = StatController.instance.GetPrefsInt("slimeClearNumSaved");
		int slimeRewardNum = StatController.instance.GetPrefsInt("slimeRewardNumSaved");

		StringBuilder godMonLevel = new StringBuilder ();
		// Fifty-one slots, godMonsterLevel1 to godMonsterLevel51, with the last index being 50.
		for(int i = 0; i < 51; i++)
		{
			if(i == 50)
				godMonLevel.Append(StatController.instance.GetPrefsInt("godMonsterLevel" + (i + 1)));
			else
				godMonLevel.Append(StatController.instance.GetPrefsInt("godMonsterLevel" + (i + 1)) + "|");
		}
		string godMonLevel_s = godMonLevel.ToString();
		StringBuilder godMonClear = new StringBuilder ();
		// Clear flags for the same fifty-one slots.
		for(int i = 0; i < 51; i++)
		{
			if(i == 50)
				godMonClear.Append(StatController.instance.GetPrefsInt("godMonsterClear" + (i + 1)));
			else
				godMonClear.Append(StatController.instance.GetPrefsInt("godMonsterClear" + (i + 1)) + "|");
		}
		string godMonClear_s = godMonClear.ToString();


		// 진화, 환생
		int clearDungeon = StatController.instance.GetPrefsInt("ClearDungeonStage");
		
		StringBuilder dontEvo = new StringBuilder ();
		// Fifty DontEvoHero flags.
		for(int i = 0; i < 50; i++)
		{
			if(i == 49)
				dontEvo.Append(StatController.instance.GetPrefsInt("DontEvoHero" + (i + 1)));
			else
				dontEvo.Append(StatController.instance.GetPrefsInt("DontEvoHero" + (i + 1)) + "|");
		}
		string dontEvo_s = dontEvo.ToString();
		
		StringBuilder randomRareHero = new StringBuilder ();
		// Three RandomRareHero slots, joined as "a|b|c".
		for(int i = 0; i < 3; i++)
		{
			if(i == 2)
				randomRareHero.Append(StatController.instance.GetPrefsInt("RandomRareHero" + (i + 1)));
			else
				randomRareHero.Append(StatController.instance.GetPrefsInt("RandomRareHero" + (i + 1)) + "|");
		}
		string randomRareHero_s = randomRareHero.ToString ();


		// Uses the parameter name Type_Game instead of Type. Key is the MD5 of the prefix, then
		// ID, then clearHero as decimal text, so an ID of "abc" with clearHero 12 hashes "…abc12".
		string url = string.Format("http://game-server.example/heroevo_server.php?" +
		                           "Type_Game={0}&ID={1}&ClearHero={2}&LevelHero={3}&UpgradeHero={4}&RareHeroLevel={5}&PowerUpLevel={6}&GuardianLevel={7}&BossClear={8}&BossKill={9}&BossReward={10}&SlimeClearNum={11}&SlimeRewardNum={12}&GodMonLevel={13}&GodMonClear={14}&ClearDungeon={15}&DontEvo={16}&RandomRareHero={17}&Key={18}",
		                           Uri.EscapeUriString("gamedata_upload"),
		                           Uri.EscapeUriString(ID),
		                           clearHero,
		                           Uri.EscapeUriString(levelHero_s),
		                           Uri.EscapeUriString(upgradeLevelHero_s),
		                           Uri.EscapeUriString(rareHeroLevel_s),
		                           Uri.EscapeUriString(powerUpLevel),
		                           Uri.EscapeUriString(guardianLevel_s),
		                           bossClear,
		                           Uri.EscapeUriString(bossKill_s),
		                           Uri.EscapeUriString(bossReward_s),
		                           slimeClearNum,
		                           slimeRewardNum,
		                           Uri.EscapeUriString(godMonLevel_s),
		                           Uri.EscapeUriString(godMonClear_s),
		                           clearDungeon,
		                           Uri.EscapeUriString(dontEvo_s),
		                           Uri.EscapeUriString(randomRareHero_s),
		                           getMD5("SALT_PLACEHOLDER" + ID + clearHero));
		
		
		WWW www = new WWW(url);  
		
		yield return www;
		
		Debug.Log(www.text);
		
		// 성공여부 (먼저 실패한 항목이 있으면 그 메시지를 남긴다)
		if(backUpFailed)
			yield break;
		// Same first-failure-wins rule as the player upload, which makes the final message depend
		// on reply order.
		backUpFailed = www.text != "insert_OK" && www.text != "update_OK";
		if(www.text == "insert_OK")
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_insertok");
		else if(www.text == "update_OK")
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_updateok");
		else if(www.text == "Key_Error")
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_nokey");
		else
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_fail");
	}

	/// <summary>
	/// Uploads item upgrade levels, activation flags, purchased packages and the review flag. These
	/// become ';' fields 0 to 8 of the item-data restore.
	/// </summary>
	IEnumerator DataBackUp_ItemData()
	{
		// 아이템 강화
		string itemUpgrade = StatController.instance.GetPrefsInt("item_amount") + "|" +
							StatController.instance.GetPrefsInt("item_cooltime") + "|" +
							StatController.instance.GetPrefsInt("item_count") + "|" +
							StatController.instance.GetPrefsInt("item_levelup") + "|" +
							StatController.instance.GetPrefsInt("item_autospawn") + "|" +
							StatController.instance.GetPrefsInt("item_autoevolution") + "|" +
							StatController.instance.GetPrefsInt("item_autoruby");

		// 아이템 활성화
		int autoSpawn = StatController.instance.GetPrefsInt("itemActivation_autospawn");
		// Activation values are sent as separate integer parameters, not joined into a list.
		int autoEvolution = StatController.instance.GetPrefsInt("itemActivation_autoevolution");
		int autoRuby = StatController.instance.GetPrefsInt("itemActivation_autoruby");
		int speedItem = StatController.instance.GetPrefsInt("speedUpInfinite");
		int moveItem = StatController.instance.GetPrefsInt("moveItemActivate");

		// 구매패키지
		int speedPackage = StatController.instance.GetPrefsInt("SpeedPack");
		// Ten fixed package slots, SpecialPack1 to SpecialPack10.
		StringBuilder buyPackage = new StringBuilder ();
		for(int i = 0; i < 10; i++)
		{
			if(i == 9) 
				buyPackage.Append(StatController.instance.GetPrefsInt("SpecialPack" + (i + 1)));
			else 
				buyPackage.Append(StatController.instance.GetPrefsInt("SpecialPack" + (i + 1)) + "|");
		}
		string buyPackage_s = buyPackage.ToString();
		
		// 리뷰 요청 체크
		int reviewRequest = StatController.instance.GetPrefsInt("reviewRequestCheck");
		
		// 서버로 전송
		string url = string.Format("http://game-server.example/heroevo_server.php?" +
		                           "Type_Item={0}&ID={1}&ItemUpgrade={2}&AutoSpawn={3}&AutoEvolution={4}&AutoRuby={5}&SpeedItem={6}&MoveItem={7}&SpeedPackage={8}&BuyPackage={9}&ReviewRequest={10}&Key={11}",
		                           Uri.EscapeUriString("itemdata_upload"),
		                           Uri.EscapeUriString(ID),
		                           Uri.EscapeUriString(itemUpgrade),
		                           autoSpawn,
		                           autoEvolution,
		                           autoRuby,
		                           speedItem,
		                           moveItem,
		                           speedPackage,
		                           Uri.EscapeUriString(buyPackage_s),
		                           reviewRequest,
		                           getMD5("SALT_PLACEHOLDER" + ID + autoSpawn + speedItem));
		
		
		// The key inside this URL is the MD5 of the prefix, then ID, then autoSpawn and speedItem
		// as decimal text, so autoSpawn 1 and speedItem 0 append "10".
		WWW www = new WWW(url);  
		
		yield return www;
		
		// 성공여부 (먼저 실패한 항목이 있으면 그 메시지를 남긴다)
		if(backUpFailed)
			yield break;
		// Same first-failure-wins rule as the other two uploads.
		backUpFailed = www.text != "insert_OK" && www.text != "update_OK";
		if(www.text == "insert_OK")
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_insertok");
		else if(www.text == "update_OK")
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_updateok");
		else if(www.text == "Key_Error")
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_nokey");
		else
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_fail");
	}
	
	// 복원 버튼 클릭시 호출
	public void DataRestoreButtonClick()
	{
		// Tags the shared result popup as a restore before opening the restore confirmation.
		navigationManagerScript.resultPopType = "restore";
		navigationManagerScript.ServerCheckRestorePopOpen();
	}
	
	// 복원 진행 확인
	public void DataRestoreCheckPop()
	{
		// Refreshes the ids and shows the wait text, then starts the downloads. The success popup
		// opens right away, and the three coroutines later overwrite its message.
		GetAnroidID();
		navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_wait");
		// 복원 체크
		DataRestore_UserCall();
		
		navigationManagerScript.SuccessSavePopOpen();
	}
	
	// 복원하기 호출
	void DataRestore_UserCall()
	{
		// All three downloads start together. When offline, only the label changes and no prefs
		// are touched.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			StartCoroutine(DataRestore_PlayerData());
			StartCoroutine(DataRestore_GameData());
			StartCoroutine(DataRestore_ItemData());
		}
		else
		{
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("coupon_checkinternet");
		}
	}

	/// <summary>
	/// Every download uses the same key, the MD5 of the restore prefix plus ID, and differs only in
	/// the parameter name and type value.
	/// </summary>
	IEnumerator DataRestore_PlayerData()
	{
		string url = string.Format("http://game-server.example/heroevo_server.php?" +
		                           "Type_Restore_Player={0}&ID={1}&Key={2}",
		                           Uri.EscapeUriString("playerdata_download"),
		                           Uri.EscapeUriString(ID),
		                           getMD5("RESTORE_SALT_PLACEHOLDER" + ID));
		
		
		WWW www = new WWW(url);  
		
		yield return www;
		
		// NoData and "Key Error" only set a message. Any other text is parsed as data. Too few
		// fields or a non-numeric value makes indexing or int.Parse throw, which ends the
		// coroutine after the prefs already written.
		if(www.text =="NoData")
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_restore_nodata");
		else if(www.text =="Key Error")
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_nokey");
		else
		{
			// 문자열 쪼개기
			var delimiterChars = ';';
			// For a reply of "1;500;20;3;3|10|0|5|1|2;1", AdmobCheck becomes "1", gold 500, ruby
			// 20, stone 3, the mission counters come from field 4, and GameStart becomes 1.
			string[] LoadData = www.text.Split(delimiterChars);
			
			// admob 구매여부
			StatController.instance.SetPrefs("AdmobCheck", LoadData[0]);
			
			// Gold
			StatController.instance.SetPrefs("SavedGold", int.Parse(LoadData[1]));
			
			// Ruby
			StatController.instance.SetPrefs("SavedRuby", int.Parse(LoadData[2]));
			
			// Stone
			StatController.instance.SetPrefs("SavedStone", int.Parse(LoadData[3]));
			
			var delimiterChars2 = '|';
			// 미션
			string[] userMission_restore = LoadData[4].Split(delimiterChars2);
			// Mission indices 0 to 5 follow the order in which DataBackUp_PlayerData joined them.
			StatController.instance.SetPrefs("evolutionNowAchiv", int.Parse(userMission_restore[0]));
			StatController.instance.SetPrefs("evolutionMaxAchiv", int.Parse(userMission_restore[1]));
			StatController.instance.SetPrefs("spawnNowAchiv", int.Parse(userMission_restore[2]));
			StatController.instance.SetPrefs("spawnMaxAchiv", int.Parse(userMission_restore[3]));
			StatController.instance.SetPrefs("dungeonPlayNowAchiv", int.Parse(userMission_restore[4]));
			StatController.instance.SetPrefs("dungeonPlayMaxAchiv", int.Parse(userMission_restore[5]));

			// gameStart
			StatController.instance.SetPrefs("GameStart", int.Parse(LoadData[5]));

			// Each restore coroutine sets this same text on success, so the last one to finish
			// decides what is shown.
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_gameover");
		}
	}

	IEnumerator DataRestore_GameData()
	{
		string url = string.Format("http://game-server.example/heroevo_server.php?" +
		                           "Type_Restore_Game={0}&ID={1}&Key={2}",
		                           Uri.EscapeUriString("gamedata_download"),
		                           Uri.EscapeUriString(ID),
		                           getMD5("RESTORE_SALT_PLACEHOLDER" + ID));
		
		
		WWW www = new WWW(url);  
		
		yield return www;
		
		if(www.text =="NoData")
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_restore_nodata");
		else if(www.text =="Key Error")
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_nokey");
		else if(www.error != null)
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_fail");
		else
		{
			// 문자열 쪼개기
			var delimiterChars = ';';
			// Sixteen fields: 0 is ClearHeroLevel and 1 to 15 follow the order of the game-data
			// upload.
			string[] LoadData = www.text.Split(delimiterChars);

			StatController.instance.SetPrefs("ClearHeroLevel", int.Parse(LoadData[0]));

			var delimiterChars2 = '|';
			string[] levelHero_restore = LoadData[1].Split(delimiterChars2);
			// These loops use the received element count, not limitHeroNum, so "5|2|0" writes
			// LevelHero1 = 5, LevelHero2 = 2 and LevelHero3 = 0. Any slots beyond the list keep
			// their old values.
			for(int i = 0; i < levelHero_restore.Length; i++)
				StatController.instance.SetPrefs("LevelHero" + (i + 1), int.Parse(levelHero_restore[i]));

			string[] upgradeHero_restore = LoadData[2].Split(delimiterChars2);
			for(int i = 0; i < upgradeHero_restore.Length; i++)
				StatController.instance.SetPrefs("UpgradeLevelHero" + (i + 1), int.Parse(upgradeHero_restore[i]));

			string[] rareHero_restore = LoadData[3].Split(delimiterChars2);
			for(int i = 0; i < rareHero_restore.Length; i++)
				StatController.instance.SetPrefs("LevelRareHero" + (i + 1), int.Parse(rareHero_restore[i]));

			string[] powerUpLevel_restore = LoadData[4].Split(delimiterChars2);
			// Fixed seven entries, matching the power-up order of the upload.
			StatController.instance.SetPrefs("powerup_weapon", int.Parse(powerUpLevel_restore[0]));
			StatController.instance.SetPrefs("powerup_armor", int.Parse(powerUpLevel_restore[1]));
			StatController.instance.SetPrefs("powerup_boot", int.Parse(powerUpLevel_restore[2]));
			StatController.instance.SetPrefs("powerup_shield", int.Parse(powerUpLevel_restore[3]));
			StatController.instance.SetPrefs("powerup_ring", int.Parse(powerUpLevel_restore[4]));
			StatController.instance.SetPrefs("powerup_arrow", int.Parse(powerUpLevel_restore[5]));
			StatController.instance.SetPrefs("powerup_gold", int.Parse(powerUpLevel_restore[6]));

			// Guardian, boss, god-monster, DontEvo and RandomRareHero lists are all written by
			// their received counts, with keys numbered from 1.
			string[] guardianLevel_restore = LoadData[5].Split(delimiterChars2);
			for(int i = 0; i < guardianLevel_restore.Length; i++)
				StatController.instance.SetPrefs("guardian_" + (i + 1), int.Parse(guardianLevel_restore[i]));
			
			// Single-value fields 6, 9, 10 and 13 are parsed directly as integers.
			StatController.instance.SetPrefs("bossClear", int.Parse(LoadData[6]));
			
			string[] bossKill_restore = LoadData[7].Split(delimiterChars2);
			for(int i = 0; i < bossKill_restore.Length; i++)
				StatController.instance.SetPrefs("bossKill" + (i + 1), int.Parse(bossKill_restore[i]));
			
			string[] bossReward_restore = LoadData[8].Split(delimiterChars2);
			for(int i = 0; i < bossReward_restore.Length; i++)
				StatController.instance.SetPrefs("bossReward" + (i + 1), int.Parse(bossReward_restore[i]));
			
			StatController.instance.SetPrefs("slimeClearNumSaved", int.Parse(LoadData[9]));
			StatController.instance.SetPrefs("slimeRewardNumSaved", int.Parse(LoadData[10]));
			
			string[] godMonLevel_restore = LoadData[11].Split(delimiterChars2);
			for(int i = 0; i < godMonLevel_restore.Length; i++)
				StatController.instance.SetPrefs("godMonsterLevel" + (i + 1), int.Parse(godMonLevel_restore[i]));
			
			string[] godMonClear_restore = LoadData[12].Split(delimiterChars2);
			for(int i = 0; i < godMonClear_restore.Length; i++)
				StatController.instance.SetPrefs("godMonsterClear" + (i + 1), int.Parse(godMonClear_restore[i]));
			
			
			StatController.instance.SetPrefs("ClearDungeonStage", int.Parse(LoadData[13]));
			
			string[] dontEvo_restore = LoadData[14].Split(delimiterChars2);
			for(int i = 0; i < dontEvo_restore.Length; i++)
				StatController.instance.SetPrefs("DontEvoHero" + (i + 1), int.Parse(dontEvo_restore[i]));
			
			string[] randomRareHero_restore = LoadData[15].Split(delimiterChars2);
			for(int i = 0; i < randomRareHero_restore.Length; i++)
				StatController.instance.SetPrefs("RandomRareHero" + (i + 1), int.Parse(randomRareHero_restore[i]));

			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_gameover");
		}
	}

	/// <summary>
	/// Restores item data from nine ';' fields, with '|' lists in fields 0 and 7.
	/// </summary>
	IEnumerator DataRestore_ItemData()
	{
		string url = string.Format("http://game-server.example/heroevo_server.php?" +
		                           "Type_Restore_Item={0}&ID={1}&Key={2}",
		                           Uri.EscapeUriString("itemdata_download"),
		                           Uri.EscapeUriString(ID),
		                           getMD5("RESTORE_SALT_PLACEHOLDER" + ID));
		
		
		WWW www = new WWW(url);  
		
		yield return www;
		
		if(www.text =="NoData")
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_restore_nodata");
		else if(www.text =="Key Error")
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_nokey");
		else
		{
			// 문자열 쪼개기
			var delimiterChars = ';';
			// Field 0 holds seven upgrade levels, 1 to 5 the activation flags, 6 SpeedPack, 7 the
			// package list and 8 the review flag.
			string[] LoadData = www.text.Split(delimiterChars);
			
			// 아이템 강화
			var delimiterChars2 = '|';
			string[] itemUpgrade_restore = LoadData[0].Split(delimiterChars2);
			// Upgrade indices 0 to 6 follow the order of the item upload.
			StatController.instance.SetPrefs("item_amount", int.Parse(itemUpgrade_restore[0]));
			StatController.instance.SetPrefs("item_cooltime", int.Parse(itemUpgrade_restore[1]));
			StatController.instance.SetPrefs("item_count", int.Parse(itemUpgrade_restore[2]));
			StatController.instance.SetPrefs("item_levelup", int.Parse(itemUpgrade_restore[3]));
			StatController.instance.SetPrefs("item_autospawn", int.Parse(itemUpgrade_restore[4]));
			StatController.instance.SetPrefs("item_autoevolution", int.Parse(itemUpgrade_restore[5]));
			StatController.instance.SetPrefs("item_autoruby", int.Parse(itemUpgrade_restore[6]));

			// 아이템 활성화
			StatController.instance.SetPrefs("itemActivation_autospawn", int.Parse(LoadData[1]));
			StatController.instance.SetPrefs("itemActivation_autoevolution", int.Parse(LoadData[2]));
			StatController.instance.SetPrefs("itemActivation_autoruby", int.Parse(LoadData[3]));
			StatController.instance.SetPrefs("speedUpInfinite", int.Parse(LoadData[4]));
			StatController.instance.SetPrefs("moveItemActivate", int.Parse(LoadData[5]));

			// 구매 패키지
			StatController.instance.SetPrefs("SpeedPack", int.Parse(LoadData[6]));
			// Written by received count, so "1|0|1" sets SpecialPack1 to SpecialPack3 and leaves
			// the rest unchanged.
			string[] buyPackage_restore = LoadData[7].Split(delimiterChars2);
			for(int i = 0; i < buyPackage_restore.Length; i++)
				StatController.instance.SetPrefs("SpecialPack" + (i + 1), int.Parse(buyPackage_restore[i]));

			StatController.instance.SetPrefs("reviewRequestCheck", int.Parse(LoadData[8]));
		 
			navigationManagerScript.resultPopUpMessage.text = I2.Loc.ScriptLocalization.Get ("server_result_gameover");
		}
	}

	void Update ()
	{
	}
}
