/*
 * Runs the god battle scene. It reads the chosen god and level from StageInfoManager and holds the
 * battleCondition and battleResult strings that other battle scripts read and set. It also drives
 * the speed-up buttons, resource labels, and exit and game-over popups. battleCondition starts as
 * "stop" in Start; GodBattleControl switches it to "play" and BattleHeroManager back to "stop".
 * Speed-ups either spend a saved counter or, when the speedUpInfinite pref is set, come from a
 * separate button with no counter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using SA.Common.Pattern;
using DG.Tweening;

public class BattleStageManager : MonoBehaviour {
	public string battleCondition;
	public string battleResult;
	public int heroAmountNum;
	public int godListNum;
	public int godLevelNum;
	public int godClearCheck;
	public UILabel godLevelLabel;
	public GameObject exitPopupObject;
	
	public UILabel goldLabel;
	public UILabel rubyLabel;
	public UILabel stoneLabel;
	public int sumGoldNum;
	public int sumRubyNum;
	public int sumStoneNum;
	
	public int gameSpeed;
	public GameObject adViewCheckPop;
	public GameObject speedPlayMark;
	public GameObject  freeSpeedUpBt;
	public GameObject paidSpeedUpBt;
	public GameObject bottomUiObject;
	public UILabel speedUpCountNowLabel;
	public UILabel rewardStoneNumLabel;
	public UISprite speedUpBtSprite;
	public UISprite speedUpBtSprite2;
	public GameObject gameOverPopup;
	public GameObject gameOverPopupContents;
	public int DefeatStonePoint;
	private string adCheck;
	private int uiRewardStoneNum;
	private int speedUpCountNowNum;
	public GameObject damageEffect;
	public GameObject destroyEffect;
	
	private AdMobBanner admobBannerManagerScript;
	private UnityAdsBattleManager unityAdsBattleManagerScript;
	
	private void Awake()
	{
		admobBannerManagerScript = GameObject.Find("AdmobManager").GetComponent<AdMobBanner>();
		unityAdsBattleManagerScript = GameObject.Find ("UnityAdsBattleManager").GetComponent<UnityAdsBattleManager>();
		
		// Copied in Awake so the values are ready before any Start in the scene reads them.
		godListNum = StageInfoManager.Instance.godListNum;
		godLevelNum = StageInfoManager.Instance.godLevelNum;
		
		godLevelLabel.text = godLevelNum.ToString();
		
		// A value of 1 means this god was already cleared; BattleClearPopup uses it to choose the
		// reward.
		godClearCheck = StatController.instance.GetPrefsInt("godMonsterClear"+godListNum);
		
		// Range with int bounds excludes the max, so the defeat stones are 1, 2 or 3.
		int randomNum = UnityEngine.Random.Range(1,4);
		DefeatStonePoint = randomNum;
	}
	
	// Use this for initialization
	void Start () 
	{
		battleCondition = "stop";
		BgmStater();
		
		
		int speedUpInfinite = StatController.instance.GetPrefsInt("speedUpInfinite");
		
		// A value of 0 shows the counter-based free button; anything else shows the paid one.
		if(speedUpInfinite==0){
			paidSpeedUpBt.SetActive(false);
			freeSpeedUpBt.SetActive(true);
		}else{
			paidSpeedUpBt.SetActive(true);
			freeSpeedUpBt.SetActive(false);
		}
		
		adCheck = StatController.instance.GetPrefsString("AdmobCheck");
		
		admobBannerManagerScript.adCheck = adCheck;
		
		BottomUiMoving();
		
		gameSpeed = 1;
		
		SpeedUpAvailibleCheck();
	}
	
	/// <summary>
	/// Reloads the remaining speed-up count from prefs and shows it. SpeedUpStart calls it before
	/// and after spending, so the label matches storage.
	/// </summary>
	public void SpeedUpAvailibleCheck(){
		speedUpCountNowNum = StatController.instance.GetPrefsInt("speedUpNowNumSaved");
		speedUpCountNowLabel.text = speedUpCountNowNum.ToString();
		
	}
	
	public void SpeedUpStart(){
		SpeedUpAvailibleCheck();
	
		// Acts only at normal speed, so pressing again while sped up does nothing. Each use lowers
		// the stored count by one and doubles Time.timeScale, which also speeds up scaled Invoke
		// and tween timers.
		if(speedUpCountNowNum>=1 && gameSpeed==1){
			speedUpCountNowNum--;
			StatController.instance.SetPrefs("speedUpNowNumSaved",speedUpCountNowNum);
			
			speedUpBtSprite.spriteName = "bottom_ui_speedbg_run";
			Time.timeScale = 2f;
			gameSpeed = 2;
			speedPlayMark.SetActive(true);
			SpeedUpAvailibleCheck();
			
			int usedSpeedUp = StatController.instance.GetPrefsInt("UsedSpeedUp");
			
			// UsedSpeedUp guards the achievement, so it is unlocked only on the first speed-up
			// ever.
			if(usedSpeedUp==0){
				StatController.instance.SetPrefs("UsedSpeedUp",1);
				Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("new achievment4"); //speedup!
			}
			
		}else if(speedUpCountNowNum==0 && gameSpeed==1){
			// With no uses left, the ad prompt opens instead.
			adViewCheckPop.SetActive(true);
		}
	}
	
	/// <summary>
	/// Makes the same speed change as SpeedUpStart, but skips the counter and gameSpeed checks.
	/// </summary>
	public void SpeedUpStartInfinite(){
	
			Time.timeScale = 2f;
			gameSpeed = 2;
			speedPlayMark.SetActive(true);
			speedUpBtSprite2.spriteName = "bottom_ui_speedbg_run";
			
			int usedSpeedUp = StatController.instance.GetPrefsInt("UsedSpeedUp");
			
			if(usedSpeedUp==0){
				StatController.instance.SetPrefs("UsedSpeedUp",1);
				Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("new achievment4"); //speedup!
			}
	}
	
	public void ClickChageSpeedUp(){
		// Starts the rewarded ad and closes the prompt at once.
		unityAdsBattleManagerScript.ShowRewardedAd();
		CancelChageSpeedUp();
	}
	
	public void CancelChageSpeedUp(){
		adViewCheckPop.SetActive(false);
	}
	
	private void BgmStater()
	{
		SoundManager.Instance.Stop();
		SoundManager.Instance.PlayMusic(SoundManager.Instance.godBattleBgm, true);
	}
	
	private void BottomUiMoving(){
		string admobCheck = StatController.instance.GetPrefsString("AdmobCheck");
	
		// With ads off, the bottom UI slides 45 units down from where it sits.
		if(admobCheck=="off"){
			bottomUiObject.transform.DOLocalMove(new Vector3(0f,-45f,0f), 0.3f,false).SetEase(Ease.Linear).SetRelative();
		}
	}
	
	public void OpenExitPopup(){
		exitPopupObject.SetActive(true);
	}
	
	public void CloseExitPopup(){
		exitPopupObject.SetActive(false);
	}
	
	public void ExitBattleStage(){
		SceneManager.LoadScene("Village");
	}
	
	/// <summary>
	/// Runs every frame from Update, so the labels follow any change to CoinManager's totals, such
	/// as the rewards BattleClearPopup adds.
	/// </summary>
	private void RefreshPointLabel(){
		int tempGoldNum = (int)CoinManager.Instance.Coins;
		goldLabel.text = GetCommaText(tempGoldNum);
		
		int tempRubyNum = (int)CoinManager.Instance.Rubys;
		rubyLabel.text = GetCommaText(tempRubyNum);

		int tempStoneNum = (int)CoinManager.Instance.Stones;
		stoneLabel.text = GetCommaText(tempStoneNum);
	}
	
	public string GetCommaText(int number)
    {
        // "#,##0" puts commas between thousands, so 1234567 becomes 1,234,567. Zero gives "0".
        return string.Format("{0:#,##0}", number);
    }
	
	
	public void GameOverOpen(){
		gameOverPopup.SetActive(true);
	}
	
	public void GameOverOpen_Contents(){
		gameOverPopupContents.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () 
	{
		RefreshPointLabel();
		
		// Escape, which is also the Android back key, opens the exit popup rather than leaving
		// directly.
		if(Input.GetKeyDown(KeyCode.Escape)){
			OpenExitPopup();
		}
	}
}
