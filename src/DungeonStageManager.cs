/*
 * Runs a dungeon floor scene. Awake finds the manager objects and copies floor data from
 * StageInfoManager. Start sets the speed-up buttons, ad state and counters, then runs the
 * DungeonSetting coroutine, which shows the floor cover, has SlimeManager set up slimes and
 * switches dungeonCondition to "play". EnemyControl reads dungeonCondition to gate slime attacks
 * and damage. Floors past maxFloorNum open the game-over popup instead. Speed-up sets
 * Time.timeScale to 2 and spends a saved count unless the infinite button is used. Update
 * refreshes the labels and opens the exit popup on Escape.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnitySDK;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class DungeonStageManager : MonoBehaviour
{

    //1.stage info
    public int floorNum;
    public int clearFloorNum;
    public int heroAmount;
    public string stageType;
    public int gameSpeed;

    public GameObject adViewCheckPop;
    public GameObject speedPlayMark;
    public GameObject freeSpeedUpBt;
    public GameObject paidSpeedUpBt;

    //2.monster info
    public int monsterAttackPower;

    /// <summary>
    /// Seconds between a slime's attacks; EnemyControl reads it once into InvokeRepeating.
    /// </summary>
    public float monsterAttackSpeed;

    public int monClearRuby;
    public int monClearGold;
    public int monClearStone;
    //3.UI Point

    public UILabel floorNumLabel;

    public UILabel popFloorNumLabel;
    public UILabel goldLabel;
    public UILabel rubyLabel;
    public UILabel stoneLabel;
    public GameObject coverObject;
    public GameObject gameOverPopup;
    public int sumGoldNum;
    public int sumRubyNum;
    public int sumStoneNum;
    public GameObject bottomUiObject;
    public UILabel heroCountNumLabel;
    public UILabel addGoldNumLabel;
    public UILabel speedUpCountNowLabel;
    public UISprite speedUpBtSprite;
    public UISprite speedUpBtSprite2;
    private int uiHeroCountNum;
    private int uiAddGoldPercentNum;
    private int speedUpCountNowNum;
    public int maxFloorNum;

    public GameObject exitPopUp;
    /// <summary>
    /// "play" while a floor is active and "stop" past maxFloorNum; EnemyControl attacks only under
    /// "play" and skips energy loss under "stop". Until setup finishes it is unset, so slimes hold
    /// their attacks.
    /// </summary>
    public string dungeonCondition;
    private string adCheck;


    private SlimeManager slimeManagerScript;
    private HeroTeamManager heroTeamManagerScript;
    private AdMobBanner admobBannerManagerScript;
    private UnityAdsManager unityAdsManagerScript;






    void Awake()
    {
        this.slimeManagerScript = GameObject.Find("SlimeManager").GetComponent<SlimeManager>();
        this.heroTeamManagerScript = GameObject.Find("HeroTeamManager").GetComponent<HeroTeamManager>();
        this.admobBannerManagerScript = GameObject.Find("AdmobManager").GetComponent<AdMobBanner>();
        this.unityAdsManagerScript = GameObject.Find("UnityAdsManager").GetComponent<UnityAdsManager>();
        //Info setting
        this.floorNum = StageInfoManager.Instance.floorNum;
        this.clearFloorNum = StageInfoManager.Instance.clearFloorNum;
    }
    // Use this for initialization
    void Start()
    {
        int bottomUiCheck = StatController.instance.GetPrefsInt("speedUpInfinite");
        // A stored speedUpInfinite of 0 shows freeSpeedUpBt and hides paidSpeedUpBt; any other
        // value does the reverse.
        if (bottomUiCheck == 0)
        {
            paidSpeedUpBt.SetActive(false);
            freeSpeedUpBt.SetActive(true);
        }
        else
        {
            paidSpeedUpBt.SetActive(true);
            freeSpeedUpBt.SetActive(false);
        }

        adCheck = StatController.instance.GetPrefsString("AdmobCheck");
        admobBannerManagerScript.adCheck = adCheck;
        this.sumGoldNum = 0;
        this.sumRubyNum = 0;
        this.gameSpeed = 1;
        // Floors above 650 are not set up; DungeonSetting opens game over instead.
        this.maxFloorNum = 650;
        //SOUND START
        StageReset();
        BgmStater();
        
        // The shown bonus is the sum of two stored hero values, so 10 and 5 show 15.
        uiAddGoldPercentNum = HeroInfoManager.Instance.powerUpNowNum_Gold + HeroInfoManager.Instance.guardianNowNum_4;
        addGoldNumLabel.text = uiAddGoldPercentNum.ToString();
        SpeedUpAvailibleCheck();
        BottomUiMoving();
    }
    private void BgmStater() {        
        SoundManager.Instance.Stop();
        SoundManager.Instance.PlayMusic(SoundManager.Instance.slimeDungeonBgm, true);
    }
    public void StageReset()
    {
        StartCoroutine("DungeonSetting");
    }
    private IEnumerator DungeonSetting()
    {
        // The cover stays up for 0.6 s, slimes are set up, and play starts 0.2 s later, so
        // anything checking dungeonCondition waits 0.8 s of scaled time.
        if (floorNum <= maxFloorNum)
        {
            CoverOpen();
            yield return new WaitForSeconds(0.6f);
            CoverClose();
            slimeManagerScript.SlimeInitializing();
            yield return new WaitForSeconds(0.2f);
            dungeonCondition = "play";
            floorNumLabel.text = floorNum.ToString();
        }
        else
        {
            dungeonCondition = "stop";
            GameOverOpen();
        }
    }
    public void CoverOpen()
    {
        coverObject.SetActive(true);
        popFloorNumLabel.text = floorNum.ToString();
    }
    public void CoverClose()
    {
        coverObject.SetActive(false);
    }
    public void GameOverOpen()
    {
        gameOverPopup.SetActive(true);
    }
    public void GameOverClose()
    {
        gameOverPopup.SetActive(false);
    }

    //numberCheck
    private void RefreshPointLabel()
    {
        goldLabel.text = GetCommaText(CoinManager.Instance.Coins);
        rubyLabel.text = GetCommaText(CoinManager.Instance.Rubys);
        stoneLabel.text = GetCommaText(CoinManager.Instance.Stones);
        heroCountNumLabel.text = heroTeamManagerScript.heroAmount.ToString();
    }
    public string GetCommaText(int number)
    {
        return string.Format("{0:#,##0}", number);
    }
    public void OpenExitPopUp()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
        exitPopUp.SetActive(true);
    }
    public void CloseExitPopUp()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
        exitPopUp.SetActive(false);
    }
    public void GoVillage()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
        SceneManager.LoadScene("Village");
    }
    public void SpeedUpAvailibleCheck()
    {
        // The saved count is authoritative; the field only caches it for SpeedUpStart.
        speedUpCountNowNum = StatController.instance.GetPrefsInt("speedUpNowNumSaved");
        speedUpCountNowLabel.text = speedUpCountNowNum.ToString();
    }
    public void SpeedUpStart()
    {
        SpeedUpAvailibleCheck();
        // A count is spent only at normal speed; at zero the ad prompt opens instead, and at speed
        // 2 the call does nothing.
        if ((this.speedUpCountNowNum >= 1) && (this.gameSpeed == 1))
        {
            speedUpCountNowNum -= 1;
            StatController.instance.SetPrefs("speedUpNowNumSaved", speedUpCountNowNum);
            speedUpBtSprite.spriteName = "bottom_ui_speedbg_run";
            // A time scale of 2 doubles the rate of scaled timers, including WaitForSeconds,
            // Invoke repeats and DOTween tweens on scaled time.
            Time.timeScale = 2;
            this.gameSpeed = 2;
            speedPlayMark.SetActive(true);
            SpeedUpAvailibleCheck();
            //Achievment Checker
            var youUsedSpeedUp = StatController.instance.GetPrefsInt("UsedSpeedUp");
            // The UsedSpeedUp flag limits the achievement unlock call to the first speed-up ever
            // used.
            if (youUsedSpeedUp == 0)
            {
                StatController.instance.SetPrefs("UsedSpeedUp",1);
                Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("new achievment4");
            }
        }
        else if ((this.speedUpCountNowNum == 0) && (this.gameSpeed == 1))
        {
            adViewCheckPop.SetActive(true);
        }
    }
    public void SpeedUpStartInfinite()
    {
        // Unlike SpeedUpStart, this checks and spends no count and runs even when already at speed
        // 2.
        Time.timeScale = 2;
        this.gameSpeed = 2;
        speedPlayMark.SetActive(true);
        speedUpBtSprite2.spriteName = "bottom_ui_speedbg_run";
        //Achievment Checker
        var youUsedSpeedUp = StatController.instance.GetPrefsInt("UsedSpeedUp");
        if (youUsedSpeedUp == 0)
        {
            StatController.instance.SetPrefs("UsedSpeedUp", 1);
            Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("new achievment4");
        }
    }
    public void ClickChageSpeedUp()
    {
        // Nothing here adds a speed-up count; the popup closes as soon as the ad is requested.
        unityAdsManagerScript.ShowRewardedAd();
        CancelChageSpeedUp();
    }
    public void CancelChageSpeedUp()
    {
        adViewCheckPop.SetActive(false);
    }
    private void BottomUiMoving()
    {
        string admobCheck = StatController.instance.GetPrefsString("AdmobCheck");
        // With ads off, the bottom bar slides 45 units down from its current spot over 0.3 s.
        if (admobCheck == "off")
        {
            bottomUiObject.transform.DOLocalMove(new Vector3(0.0f, -45.0f, 0.0f), 0.3f).SetRelative().SetEase(Ease.Linear);
        }
    }


    void Update()
    {
        RefreshPointLabel();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OpenExitPopUp();
        }
    }
}
