/*
 * Fetches a list of partner apps from a remote server and builds one row per app under table, so
 * the player can open an app's store page to earn a reward or launch an app already credited. The
 * package clicked is kept in clickgame and saved under the "clickgame" pref, so the check runs in
 * Start after a restart and in OnApplicationPause when the player returns. rewardForCPI then asks
 * the server for the reward if that package is installed. Its installed and not-installed branches
 * both end by reloading the list.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Root object the list response is deserialized into; the rows are read from its list field.
/// </summary>
public class CPIList
{
	public System.Collections.Generic.List<CPIData> list;
}
/// <summary>
/// One partner app row: Package becomes the row GameObject's name, which InstallClick later reads
/// back as the package id, and a Result of 0 switches the row's button to the gray run state.
/// </summary>
public class CPIData
{
	public string AppName = string.Empty;
	public string Package = string.Empty;
	public string Icon = string.Empty;
	public string Featured = "0";
	public int Result;
}
/// <summary>
/// Reply to the SetPoint request; only a Result of 1 or 2 grants the reward in IE_InstallApp.
/// </summary>
public class RewardData
{
	public bool Success = true;
	public string Package = string.Empty;
	public int Result;
}

public class AllianceManager : MonoBehaviour {

	public UITable table;
	public GameObject app;
	/// <summary>
	/// Package id of the row last clicked for a reward; a string of three characters or fewer means
	/// no check is pending.
	/// </summary>
	string clickgame = string.Empty;
	string cpi_id = "raldavo"; 		  // cpi 리스트 고유아이디.
	/// <summary>
	/// Overwritten in Start with the stored or newly built id before any request uses it.
	/// </summary>
	string user_id = "1234";           //USERID 부역에 있음.
	string my_package_id = "com.raldavo.heroevolution"; //해당 마켓의 app 아이디.

	void Start()
	{
		// The id is built once and then reused from PlayerPrefs, so server requests keep the same
		// user across sessions; e.g. a device id starting abc123 gives abc123Hero.
		if(PlayerPrefs.GetString("USERID") == string.Empty)
		{
			user_id = SystemInfo.deviceUniqueIdentifier.Substring(0, 6) + "Hero";
			PlayerPrefs.SetString("USERID", user_id);
		}
		else
		{
			user_id = PlayerPrefs.GetString("USERID");
		}

		// A package saved before the game was closed still triggers the reward check on the next
		// launch; otherwise the list is loaded directly.
		clickgame = StatController.instance.GetPrefsString("clickgame");

		if( clickgame.Length > 3 )
		{
			rewardForCPI();
		}
		else
		{
			StartCoroutine(IE_GetList());
		}
	}

	/// <summary>
	/// Sends this object itself through InstallClick, which reads this object's child named text
	/// and its parent's name.
	/// </summary>
	public void InstallBt()
	{
		InstallClick(gameObject);
	}

	/// <summary>
	/// The label decides the action: the reward label stores the package and opens its store page,
	/// and any other label tries to launch the app. obj is the button, so its parent is the row
	/// named after the package.
	/// </summary>
	public void InstallClick(GameObject obj)
	{
		if( obj.transform.Find("text").GetComponent<UILabel>().text == "보상받기" )
		{
			clickgame = obj.transform.parent.name;
			// Saved before leaving the game, so the check still runs even if the game is closed
			// while the store is open.
			StatController.instance.SetPrefs("clickgame", clickgame);
			Application.OpenURL(string.Format("market://details?id={0}", clickgame));
		}
		else
		{
			startGame (obj.transform.parent.name);
		}
	}


	/// <summary>
	/// Unity passes false when the app resumes from pause, which is when the player comes back from
	/// the store.
	/// </summary>
	public void OnApplicationPause(bool pause) // 복귀시 콜백.
	{
		if( !pause && clickgame.Length > 3)
		{
			rewardForCPI();
		}
	}

	void rewardForCPI() // 복귀시 리워드 체크.
	{
		// A pref keyed by the package id itself is 0 until the first check. It is set to 1
		// whichever branch runs, so a package is checked at most once, even if it was not
		// installed at that time.
		if( StatController.instance.GetPrefsInt(clickgame) == 0 )
		{
			if( IsAppInstalled(clickgame) )
			{
				// StartCoroutine runs IE_InstallApp up to its first yield right away, so its URL
				// is built from clickgame before the lines below clear it.
				StartCoroutine(IE_InstallApp());
			}
			else
			{
				StartCoroutine(IE_GetList());
			}
			StatController.instance.SetPrefs(clickgame, 1);
			// Clearing both the field and the pref stops OnApplicationPause and the next Start
			// from checking again.
			clickgame = string.Empty;
			StatController.instance.SetPrefs("clickgame", clickgame);
		}
		else
		{
			clickgame = string.Empty;
			StatController.instance.SetPrefs("clickgame", clickgame);
		}		
	}

	/// <summary>
	/// Launches an installed app through the Android package manager and falls back to its store
	/// page when no launch intent is found.
	/// </summary>
	public void startGame(string bundleId) // 실행하기.
	{
		bool lookupFailed = false;
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject launchIntent = null;
		//if the app is installed, no errors. Else, doesn't get past next line
		try
		{
			// getLaunchIntentForPackage returns null when no launchable app has that package, and
			// an exception from the call is handled the same way.
			launchIntent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleId); 
		}
		catch (System.Exception e)
		{
			lookupFailed = true;
		}
		
		if(lookupFailed || launchIntent == null)
		{
			Application.OpenURL(string.Format("market://details?id={0}", bundleId));
		}
		else
		{
			//if it hasn't thrown an exception already, launch the app
			currentActivity.Call("startActivity", launchIntent);
		}
		pm.Dispose();
		if(launchIntent != null)
			launchIntent.Dispose();
	}

	/// <summary>
	/// Installed here means the package has a launch intent; a null intent or an exception, which
	/// is only logged, gives false.
	/// </summary>
	public bool IsAppInstalled(string bundleID)
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject launchIntent = null;
		//if the app is installed, no errors. Else, doesn't get past next line
		try
		{
			launchIntent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID); 
		}
		catch(System.Exception ex)
		{
			Debug.Log("exception"+ex.Message);
		}

		unityPlayer.Dispose();
		currentActivity.Dispose();
		pm.Dispose();
		if(launchIntent != null)
			launchIntent.Dispose();

		if(launchIntent == null)
			return false;

		else
			return true;
	}

	// CPI 리스트 받기.
	IEnumerator IE_GetList()
	{
		// The request sends the list id, this user and this game's package, and the response JSON
		// is read as a CPIList.
		string url = string.Format("http://cpi-partner.example/GetList.php?Type=GetList_V2&ID={0}&User={1}&MyPackage={2}", cpi_id, user_id, my_package_id);
		WWW www = new WWW(url);
		yield return www;

		if (www.isDone && www.error == null)
		{
			CPIList list = JsonFx.Json.JsonReader.Deserialize<CPIList>(www.text);

			//  기존에 리스트 삭제
			for( int i=table.transform.childCount-1; i>=0; --i )
			{
				Destroy(table.transform.GetChild(i).gameObject);
			}
			
			// 리스트 넣기.
			for( int i=0; i<list.list.Count; ++i )
			{
				CPIData game = list.list[i];

				// app is a template row. Each copy is parented under table with its scale reset
				// and named after the package, so InstallClick can recover the package id.
				GameObject appcopy = Instantiate(app);
				appcopy.SetActive(true);
				appcopy.transform.parent = table.transform;
				appcopy.transform.localScale = Vector3.one;
				// The icon downloads in its own coroutine, so it may appear after the row is
				// shown.
				getAppImage(appcopy.transform.Find("GameIcon").GetComponent<UI2DSprite>(), game.Icon);
				appcopy.transform.Find("GameName").GetComponent<UILabel>().text = game.AppName;

				appcopy.name = game.Package;

				if( game.Result == 0 ) // clear
				{
					appcopy.transform.Find("Btn/BtImg").GetComponent<UISprite>().spriteName = "bt_gray_small2";
					appcopy.transform.Find("Btn/text").GetComponent<UILabel>().text = "실행하기";
				}
			}

			// Destroyed rows are only removed at the end of the frame, so the short wait lets
			// table reposition without them.
			yield return new WaitForSeconds(0.1f);
			table.Reposition();
		}
	}

	// 이미지 받기.
	void getAppImage(UI2DSprite icon, string url)
	{
		StartCoroutine(
			LoadImgEnumerator( url, delegate(Texture2D pictureTexture)
			                  {
				// A null texture leaves the icon's current sprite in place; the (0,0) pivot is the
				// bottom-left corner.
				if (pictureTexture != null)
				{
					icon.sprite2D = Sprite.Create(
						pictureTexture,
						new Rect(0, 0, pictureTexture.width, pictureTexture.height),
						new Vector2(0, 0)
						);
				}
			})
			);
	}
	
	/// <summary>
	/// On a download error it logs the error and never calls callback.
	/// </summary>
	public static IEnumerator LoadImgEnumerator(string imgURL, System.Action<Texture2D> callback)
	{
		WWW www = new WWW(imgURL); yield return www;
		
		if (www.error != null)
		{
			Debug.LogError(www.error);
			yield break;
		}
		
		callback(www.texture);
	}

	// 보상 요청.
	IEnumerator IE_InstallApp()
	{
		string url = string.Format("http://cpi-partner.example/GetList.php?Type=SetPoint&ID={0}&MyPackage={1}&User={2}&Package={3}", cpi_id, my_package_id, user_id, clickgame);
		WWW www = new WWW(url);
		yield return www;
		
		if (www.isDone && www.error == null)
		{
			RewardData reward_data = JsonFx.Json.JsonReader.Deserialize<RewardData>(www.text);
			// Result 1 or 2 adds 50 rubys and plays the button sound. Any other result or a failed
			// request grants nothing, but the list is reloaded either way.
			if( reward_data.Result == 1 || reward_data.Result == 2) // 보상 받은 경우.
			{
				// 보상내용
				CoinManager.Instance.AddRubys (50);
				SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
			}
		}

		StartCoroutine(IE_GetList());
	}
}
