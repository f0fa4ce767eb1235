/*
 * Drives a menu scene's navigation layer. Awake resets the time scale, caches the hero, banner and
 * settings managers, and seeds any missing saved keys. It then hooks interstitial ad events and
 * connects to Google Play game services. Start picks music, applies the ads-removed layout and
 * schedules the tutorial and delayed prompts. Most other methods are open/close pairs for popups
 * that toggle the popup object, the shared checkPopupOpened flag,
 * HeroInfoManager.Instance.dontTouchHeroes and often the top currency bar. AllPopClose runs every
 * close method, and Update uses the flag so Escape either opens the exit popup or closes
 * everything.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using SA.Common.Pattern;
using I2.Loc;

public class NavigationManager : MonoBehaviour
{
    /// <summary>
    /// Each currency has two labels, this set and the set ending in 2 below. RefreshPointLabel
    /// writes the same formatted value to both every frame, so either copy can be the one on
    /// screen.
    /// </summary>
    public UILabel goldLabel;
    public UILabel rubyLabel;
    public UILabel stoneLabel;

    public UILabel goldLabel2;
    public UILabel rubyLabel2;
    public UILabel stoneLabel2;
    /// <summary>
    /// Top currency bar. Popups that involve spending activate it on open and hide it on close, and
    /// AllPopClose hides it as well.
    /// </summary>
    public GameObject PointViewTop;

    public GameObject popUpLevelUp;
    public GameObject popUpPowerUp;
    public GameObject popUpHeroBook;

    public GameObject popUpGuardian;
    public GameObject detailGuardian;
    public GameObject messageGuardian;

    public GameObject popUpItems;
    public GameObject popUpShop;
    public GameObject popUpPackage;
    public GameObject listPackage;
    public GameObject popUpSetting;
    public GameObject popUpMission;

    public GameObject bottomUiObject;
    public GameObject bottomWallObject;

    public GameObject popUpHeroFull;
    public GameObject popUpDungeonList;
    public GameObject pupUpBossMobList;

    /// <summary>
    /// Prefab spawned by ListUpgradeEffect; each call creates a new copy.
    /// </summary>
    public GameObject listUpgradeEffect;
    public GameObject popUpFinalHero;

    public GameObject tutorialObject;
    public GameObject tuto1Img;
    public GameObject tuto2Img;

    public GameObject reviewPopObject;
    public GameObject ClosePopup;
    /// <summary>
    /// A single shared flag, not a count of open popups. Every open method sets it and nearly every
    /// close method clears it, so closing one popup clears it even if another is still active.
    /// Update reads it to decide what Escape does.
    /// </summary>
    public bool checkPopupOpened;

    public UILabel fullHeroMentLabel;
    /// <summary>
    /// Guard for the heroes-full notice. 0 means the label is hidden and may be shown; 1 means it
    /// is showing and a hide is already scheduled.
    /// </summary>
    private int fullHeroMentNum;
    /// <summary>
    /// Hidden in Start for every language except Korean.
    /// </summary>
    public GameObject tocLauncher;
    public GameObject tocListObject;
    public GameObject rareHeroPopup;
    public GameObject rareHeroSummonPop;
    public GameObject rareHeroList;
    public GameObject rareHeroDetail;
    public GameObject godBattlePopup;

    /// <summary>
    /// These are found by object name in Awake. If the named object is missing from the scene,
    /// GetComponent is called on null and Awake throws before the rest of its setup runs.
    /// </summary>
    private HeroManager heroManagerScript;
    private AdMobBanner admobBannerManagerScript;
    private SettingManager settingManagerScript;
    public GameObject nickNamePopup;
    public GameObject dataBackUpPopup;
    public GameObject successSavePop;
    public UILabel resultPopUpMessage;

    public GameObject serverCheckUpdate;
    public GameObject serverCheckRestore;

    public GameObject deviceCheckPopUp;

    public GameObject restoreBtEnable;
    public GameObject restoreBtCharge;
    public GameObject restoreBtDisable;
    public UILabel restoreCoolTimeLabel;

    public GameObject hakingUserPop;
    public GameObject pvpEnterConditionPop;

    public GameObject dailyCouponUI;

    public string resultPopType;

    private int bannerId;
    /// <summary>
    /// Cached AdmobCheck preference. The code below treats "off" as ads removed and "on" as ads
    /// active.
    /// </summary>
    private string adCheck;

    void Awake()
    {
        // Time.timeScale survives scene loads in Unity. Resetting it here keeps a pause or
        // slow-down left by an earlier scene from carrying into this one.
        Time.timeScale = 1;
        heroManagerScript = GameObject.Find("HeroManager").GetComponent<HeroManager>();
        admobBannerManagerScript = GameObject.Find("NavigationManager").GetComponent<AdMobBanner>();
        settingManagerScript = GameObject.Find("SettingManager").GetComponent<SettingManager>();

        // Analytics tracking starts and the current scene name is sent as a view each time this
        // scene loads.
        Singleton<AndroidGoogleAnalytics>.Instance.StartTracking();
        Singleton<AndroidGoogleAnalytics>.Instance.SendView(SceneManager.GetActiveScene().name);

        // Runs in Awake, before Start and before anything here reads the keys it seeds. This gives
        // saves from older installs defaults for keys they never stored.
        AddSaveDataCheck();

        //! UM Admob Ad Init
        UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;
        // The ad handlers are attached to static events before LoadInterstitialAd is requested, so
        // an early load result still reaches them.
        UM_AdManager.OnInterstitialLoadFail += HandleOnInterstitialLoadFail;
        UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;

        //! UM Admob Ad Load
        UM_AdManager.LoadInterstitialAd();

        //!google play action CB
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        // The connection result arrives through ActionConnectionResultReceived, subscribed just
        // above, which only logs it.
        Singleton<GooglePlayConnection>.Instance.Connect();

        // A second connect goes through the cross-platform game service manager that the
        // leaderboard and achievement buttons use.
        Singleton<UM_GameServiceManager>.Instance.Connect();
    }

    void Start()
    {
        //! admob banner ad clear check
        adCheck = StatController.instance.GetPrefsString("AdmobCheck");
        // The banner script gets the same AdmobCheck string, so both sides agree on whether ads
        // are removed.
        admobBannerManagerScript.adCheck = adCheck;

        // Hero touch input starts unlocked; the popup open methods lock it again.
        HeroInfoManager.Instance.dontTouchHeroes = false;

        BgmChanger();
        checkPopupOpened = false;
        // With ads off, this hides the banner and shifts the bottom UI down once for this scene
        // load (see BottomUiMoving).
        AdmobClearCheck();

        // Invoke finds the method by its string name at run time, so renaming TutorialPlayCheck
        // stops the tutorial check without a compile error.
        Invoke("TutorialPlayCheck", 2);

        //! 리뷰 확인
        int reviewRequestCheck = StatController.instance.GetPrefsInt("reviewRequestCheck");
        if(reviewRequestCheck == 0 && HeroInfoManager.Instance.heroesGetNum > 5)
        {
            StartCoroutine(ReviewPopOpen());                
        }

        // The forced package offer fires only when the stored count is exactly 5.
        // PackagePopForceOpen moves it to 7, so this test stops matching afterwards.
        int pkgOpenPopCount = StatController.instance.GetPrefsInt("PackageOpenCount");
        if (pkgOpenPopCount == 5)
        {
            StartCoroutine(PackagePopForceOpen());
        }

        // Re-arms the heroes-full notice for this scene.
        fullHeroMentNum = 0;

        //! 언어 체크
        string systemLanguage = LocalizationManager.CurrentLanguageCode;
        // Any current I2 Localization language code other than "ko" (Korean) hides the TOC
        // launcher, so the TOC list cannot be reached from its button.
        if(systemLanguage != "ko")
        {
            tocLauncher.SetActive(false);
        }
    }

    private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {        
        // Only logs the outcome, with the result code on failure.
        if (result.IsSuccess)
        {
            Debug.Log("Connected!");
        }
        else
        {
            Debug.Log("Cnnection failed with code: " + result.code.ToString());
        }
    }

    //<! 기존 세이브 데이터가 저장된 유저가 추후 추가된 세이브 데이터를 불러와서 생기는 에러를 방지하기 위한 체크
    private void AddSaveDataCheck()
    {
        // Each block tests one sentinel key and, only when it is absent, writes defaults for it
        // and its related keys. Related keys are not tested one by one, so a save that already
        // holds the sentinel keeps its own values for the whole group.
        if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("AdmobFullBannerView"))                          //! 어드몹 배너 전면 광고 횟수
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("AdmobFullBannerView", 0);
        }

        if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("UsedSpeedUp"))                                  //! 버프 스킬 (스피드업) 사용 여부
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("UsedSpeedUp", 0);
        }

        if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("SoundToggle"))                                  //! 사운드 on off
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SoundToggle", 1);
        }

        if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("spawnNowAchiv"))                                //! 업적 - 소환작렬
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("spawnNowAchiv", 0);
            // The achievement counter starts at 0 with a target of 50. Both are written together
            // under the spawnNowAchiv sentinel.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("spawnMaxAchiv", 50);
        }

        if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("moveItemActivate"))                             //! 기존 영웅 foot position 이동 아이템 다이아 소모 패치
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("moveItemActivate", 0);
        }

        if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("moveOnOff"))                                    //! 영웅 발 수동 이동 모드
        {
            // Stored as the string "on" rather than an int, so this key has to be read back as a
            // string.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("moveOnOff", "on");
        }

        if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("RandomRareHero1"))                              //! 희귀 영웅 레벨 세이브 초기화
        {
            // Writes LevelRareHero1 through LevelRareHero31 as 0, using i + 1 for i = 0..30.
            for (int i = 0; i < 31; i++)
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("LevelRareHero" + (i + 1), 0);
            }

            // The three random rare hero slots start with the distinct values 0, 1 and 2.
            // RandomRareHero1 also serves as this block's sentinel.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RandomRareHero1", 0);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RandomRareHero2", 1);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RandomRareHero3", 2);
        }

        if(!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("godMonsterLevel1"))                             //! 신 몬스터 레벨 초기화
        {
            // The loop runs i = 0..50 but skips 0, so keys godMonsterLevel1 to godMonsterLevel50
            // are set to level 1.
            for (int i = 0; i < 51; i++)
            {
                if (i != 0)
                {
                    CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("godMonsterLevel" + i, 1);
                }
            }
        }

        if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("godMonsterClear1"))                             //! 신 몬스터 clear 여부 초기화
        {
            // Uses the same 1..50 key range as above, marking each god monster as not cleared (0).
            for(int i = 0; i < 51; i++)
            {
                if (i != 0)
                {
                    CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("godMonsterClear" + i, 0);
                }
            }
        }

        if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("DontEvoHero1"))                                 //! 영웅 진화 방지패치
        {
            // Writes DontEvoHero1 to DontEvoHero50 as 0.
            for (int i = 0; i < 50; i++)
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("DontEvoHero" + (i + 1), 0);
            }
        }

        // PVP defaults are ten empty seats, a charge timer at 0 of 600, 5 plays, 3 heals, an empty
        // opponent string and rank 0. Only pvpHeroSit1 is tested, so all of them are written
        // together.
        if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("pvpHeroSit1"))                                  //! pvp save
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("pvpHeroSit1", 0);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("pvpHeroSit2", 0);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("pvpHeroSit3", 0);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("pvpHeroSit4", 0);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("pvpHeroSit5", 0);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("pvpHeroSit6", 0);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("pvpHeroSit7", 0);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("pvpHeroSit8", 0);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("pvpHeroSit9", 0);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("pvpHeroSit10", 0);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("pvpChargeTimeNow", 0);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("pvpChargeTimeMax", 600);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("pvpPlayAvailableNum", 5);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("healingAvailableNum", 3);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("opponentHero", string.Empty);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("pvpMyRankingNum", 0);
        }

        if(!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("bossReward30"))                                 //! 30층 이후 보스 몬스터 세이브 데이터
        {
            // i runs 27..49 and keys use i + 1, so only bossKill28 to bossKill50 are written;
            // lower floors are not touched here.
            for(int i = 27; i < 50; i++)
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("bossKill" + (i + 1), 0);                      //! 킬 여부 체크
            }

            // Covers the same 28..50 range for bossReward keys. The sentinel bossReward30 is one
            // of the keys written, so the block is skipped once it has run.
            for(int i = 27; i < 50; i++)
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("bossReward" + (i + 1), 0);                    //! 9, 19, 29, 39, 49 층 보스 보상
            }
        }
    }

    //! Tutorial
    private void TutorialPlayCheck()
    {
        // Invoked two seconds after Start. A stored 0 means the tutorial was never finished, so it
        // is shown.
        int tutorialVillage = StatController.instance.GetPrefsInt("TutorialVillage");
        if (tutorialVillage == 0)
        {
            tutorialObject.SetActive(true);
        }
    }
    public void TutorialPlaySetting()
    {
        // Closes settings first, which clears the popup flag and touch lock. It then shows the
        // tutorial whatever TutorialVillage holds.
        SettingPopClose();
        tutorialObject.SetActive(true);
    }
    public void TutorialStep1()
    {
        tuto1Img.SetActive(false);
        tuto2Img.SetActive(true);
    }
    public void TutorialStep2()
    {
        // Resets to the first image for the next showing, stores TutorialVillage = 1 so
        // TutorialPlayCheck stops opening it, and hides the tutorial. AllPopClose also calls this.
        tuto1Img.SetActive(true);
        tuto2Img.SetActive(false);
        StatController.instance.SetPrefs("TutorialVillage", 1);
        tutorialObject.SetActive(false);
    }
    
    //! 리더보드 실행
    public void OpenGPGSLeaderBoard()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
        // Uses the game service manager connected in Awake.
        Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardsUI();
    }
    //! 업적
    public void OpenGPGSAchievement()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
        Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI();
    }

    //! AdmobBanner Clear Check
    public void AdmobClearCheck()
    {
        // Re-reads the preference instead of trusting the cached field, because
        // PurchaseItemForAdmobClear changes it just before calling here. Any value other than
        // "off" shows the banner.
        adCheck = StatController.instance.GetPrefsString("AdmobCheck");
        if(adCheck == "off")
        {
            HideAdmobBanner();

            // Moves the bottom bar and wall into the space the hidden banner leaves.
            BottomUiMoving();
        }
        else
        {
            ShowAdmobBanner();
        }
    }

    //! banner ad show
    void ShowAdmobBanner()
    {
        admobBannerManagerScript.ShowBanner();
    }

    //! banner ad hide
    void HideAdmobBanner()
    {
        admobBannerManagerScript.HideBanner();
    }

    //! bottom wall, ui dotween moving
    public void BottomUiMoving()
    {
        // SetRelative makes each tween add to the current local position, so every call moves the
        // objects again. One call moves the UI 65 units and the wall 0.45 units down over 0.5 s;
        // two calls would move them 130 and 0.9.
        bottomUiObject.transform.DOLocalMove(new Vector3(0, -65f, 0), 0.5f, false)
                             .SetEase(Ease.Linear)
                             .SetRelative(true);
        bottomWallObject.transform.DOLocalMove(new Vector3(0, -0.45f, 0), 0.5f, false)
                             .SetEase(Ease.Linear)
                             .SetRelative(true);
    }

    //! purchase item : admob clear
    public void PurchaseItemForAdmobClear()
    {
        // Acts only on the change from "on" to "off". Buying again after ads are already off does
        // not shift the bottom UI a second time.
        string purchaseCheck = StatController.instance.GetPrefsString("AdmobCheck");
        if(purchaseCheck == "on")
        {
            StatController.instance.SetPrefs("AdmobCheck", "off");
            AdmobClearCheck();
        }
    }

    #region UM Admob Ad
    void HandleOnInterstitialClosed()
    {
        Debug.Log("Interstitial Ad was closed");
        // Runs after an interstitial is dismissed; the load-fail handler below does the same
        // reset.
        UM_AdManager.ResetActions();
    }

    void HandleOnInterstitialLoadFail()
    {
        Debug.Log("Interstitial is failed to load");
        UM_AdManager.ResetActions();
    }

    void HandleOnInterstitialLoaded()
    {
        Debug.Log("Interstitial ad content ready");
    }
    #endregion

    //! bgm callobj start
    public void BgmChanger()
    {
        // Runs as a coroutine so the half-second wait does not block the frame.
        StartCoroutine(BgmStater());
    }
    IEnumerator BgmStater()
    {
        // After the delay it stops whatever SoundManager is playing. Random.Range with int bounds
        // excludes the upper bound, so bgmNum is 0 or 1, and mainBgmClip needs at least two clips.
        yield return new WaitForSeconds(0.5f);
        SoundManager.Instance.Stop();

        int bgmNum = Random.Range(0, 2);
        SoundManager.Instance.PlayMusic(SoundManager.Instance.mainBgmClip[bgmNum], true);
    }

    //! point label refresh
    void RefreshPointLabel()
    {
        //! gold
        int goldNum = CoinManager.Instance.Coins;
        // Update calls this every frame, so the labels follow CoinManager balances without any
        // change notification.
        goldLabel.text = GetCommaText(goldNum);
        goldLabel2.text = GetCommaText(goldNum);
        //! ruby
        int rubyNum = CoinManager.Instance.Rubys;
        rubyLabel.text = GetCommaText(rubyNum);
        rubyLabel2.text = GetCommaText(rubyNum);
        //! stone
        int stoneNum = CoinManager.Instance.Stones;
        stoneLabel.text = GetCommaText(stoneNum);
        stoneLabel2.text = GetCommaText(stoneNum);
    }

    //! PointViewTop Open
    void PointViewTopOpen()
    {
        PointViewTop.SetActive(true);
    }

    //! Close
    void PointViewTopClose()
    {
        PointViewTop.SetActive(false);
    }

    // ! '1,000단위 comma' 처리하는 함수
    public string GetCommaText(int number)
    {
        // The #,##0 pattern groups thousands and prints at least one digit: 1234567 gives
        // 1,234,567, 0 gives 0 and -1500 gives -1,500. string.Format uses the current culture, so
        // the group separator can differ by device.
        return string.Format("{0:#,##0}", number);
    }

    public void GoPvp()
    {
        // Loading by name requires the scene to be listed in the build settings.
        SceneManager.LoadScene("Pvp");
    }

    public void GoDungeon()
    {
        //! admob clear check
        adCheck = StatController.instance.GetPrefsString("AdmobCheck");
        if(adCheck == "off")
        {
            // With ads removed there is no counting and no interstitial.
            SceneManager.LoadScene("Dungeon");
        }

        //! on
        else
        {
            // Counts dungeon entries since the last interstitial. From 0, entries one to three
            // raise it to 1, 2 and 3 with no ad; the fourth finds 3, resets it to 0 and shows an
            // ad. So while ads are on, every fourth entry gets one.
            int bannerView = StatController.instance.GetPrefsInt("AdmobFullBannerView");
            if(bannerView >= 3)
            {
                bannerView = 0;
                StatController.instance.SetPrefs("AdmobFullBannerView", bannerView);
                UM_AdManager.ShowInterstitialAd();
                SceneManager.LoadScene("Dungeon");
            }
            else
            {
                bannerView += 1;
                StatController.instance.SetPrefs("AdmobFullBannerView", bannerView);
                SceneManager.LoadScene("Dungeon");
            }
        }
    }

    public void GoDefecse()
    {
        SceneManager.LoadScene("Defense");
    }

    #region popupControll
    /// <summary>
    /// Open methods share a pattern: show the popup, set dontTouchHeroes to block hero input, close
    /// the HeroManager's new-hero popup, play the button sound and set checkPopupOpened. This one
    /// leaves the top currency bar hidden.
    /// </summary>
    public void RareHeroPopOpen()
    {
        rareHeroPopup.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        checkPopupOpened = true;
    }

    public void RareHeroPopClose()
    {
        // The matching close hides the popup and clears both the touch lock and the popup flag,
        // whether or not another popup is open.
        rareHeroPopup.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        checkPopupOpened = false;
    }

    public void LevelupPopOpen()
    {
        popUpLevelUp.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        checkPopupOpened = true;
        // Level-up also brings up the top currency bar, and its close hides it again.
        PointViewTopOpen();
    }

    public void LevelupPopClose()
    {
        popUpLevelUp.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        PointViewTopClose();
        checkPopupOpened = false;
    }

    public void ItemsPopOpen()
    {
        popUpItems.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                     //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        checkPopupOpened = true;
        PointViewTopOpen();
    }

    public void ItemsPopClose()
    {
        popUpItems.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        PointViewTopClose();
        checkPopupOpened = false;
    }

    public void PowerUpPopOpen()
    {
        popUpPowerUp.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        checkPopupOpened = true;
        PointViewTopOpen();
    }

    public void PowerUpPopClose()
    {
        popUpPowerUp.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        PointViewTopClose();
        checkPopupOpened = false;
    }

    public void GuardianPopOpen()
    {
        popUpGuardian.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        checkPopupOpened = true;
        PointViewTopOpen();
    }

    public void GuardianPopClose()
    {
        popUpGuardian.SetActive(false);
        // Also hides the guardian message and destroys the object tagged big_guardian, which sits
        // outside the popup object. AllPopClose repeats the same tag lookup.
        messageGuardian.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        GameObject bigGuardian = GameObject.FindGameObjectWithTag("big_guardian");
        Destroy(bigGuardian);
        PointViewTopClose();
        checkPopupOpened = false;
    }

    public void DetailGuardianPopOpen()
    {
        // Opens over the guardian popup. It sets the popup flag but leaves the touch lock and top
        // bar as the guardian popup set them. Its close only hides the panel and leaves the flag
        // as it is.
        detailGuardian.SetActive(true);

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        checkPopupOpened = true;
    }

    public void DetailGuardianPopClose()
    {
        detailGuardian.SetActive(false);
    }

    public void HeroBookPopOpen()
    {
        popUpHeroBook.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        checkPopupOpened = true;
    }

    public void HeroBookPopClose()
    {
        popUpHeroBook.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        checkPopupOpened = false;
    }

    public void DungeonPopOpen()
    {
        popUpDungeonList.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        checkPopupOpened = true;
    }

    public void DungeonPopClose()
    {
        popUpDungeonList.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        checkPopupOpened = false;
    }

    public void GodBattlePopOpen()
    {
        godBattlePopup.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        checkPopupOpened = true;
        PointViewTopOpen();
    }

    public void GodBattlePopClose()
    {
        godBattlePopup.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        checkPopupOpened = false;
        PointViewTopClose();
    }

    public void DefensePopOpen()
    {
        pupUpBossMobList.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        checkPopupOpened = true;
    }

    public void DefensePopClose()
    {
        pupUpBossMobList.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        checkPopupOpened = false;
    }

    public void ShopPopOpen()
    {
        popUpShop.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        checkPopupOpened = true;
        PointViewTopOpen();
    }

    public void ShopPopClose()
    {
        popUpShop.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        PointViewTopClose();
        checkPopupOpened = false;
    }

    public void PackagePopOpen()
    {
        // Closing the shop clears the flag and touch lock and hides the top bar. The lines below
        // set the flag and lock again, but the top bar stays hidden for this popup.
        ShopPopClose();
        popUpPackage.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        checkPopupOpened = true;
        // The list appears 0.4 s after the popup through a name-based Invoke. PackagePopClose
        // hides both objects, so the next open starts with the list hidden.
        Invoke("PackageListOpen", 0.4f);
    }
    void PackageListOpen()
    {
        listPackage.SetActive(true);
    }

    public void PackagePopClose()
    {
        listPackage.SetActive(false);
        popUpPackage.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        checkPopupOpened = false;
    }

    public void ListUpgradeEffect()
    {
        // Each call spawns a new copy at the world origin with no parent; nothing here destroys
        // it.
        Vector3 spawnPos = new Vector3(0, 0, 0);
        Instantiate(listUpgradeEffect, spawnPos, Quaternion.identity);
    }

    public void SettingPopOpen()
    {
        popUpSetting.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        // SettingManager resets its own view before the new-hero popup is closed.
        settingManagerScript.ResetSettingPop();
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        PointViewTopOpen();
        checkPopupOpened = true;
    }

    public void SettingPopClose()
    {
        popUpSetting.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        PointViewTopClose();
        checkPopupOpened = false;
    }

    public void MissionPopOpen()
    {
        popUpMission.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        PointViewTopOpen();
        checkPopupOpened = true;
    }

    public void MissionPopClose()
    {
        popUpMission.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        PointViewTopClose();
        checkPopupOpened = false;
    }

    public void TocPopOpen()
    {
        // Like PackagePopOpen it closes the shop first, but this one reopens the top currency bar.
        ShopPopClose();
        tocListObject.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        PointViewTopOpen();
        checkPopupOpened = true;
    }

    public void TocPopClose()
    {
        tocListObject.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        PointViewTopClose();
        checkPopupOpened = false;
    }

    public void ServerCheckUploadPopOpen()
    {
        // This and the account, save and device popups below first call AllPopClose, so they
        // appear with every other popup closed. AllPopClose plays the button sound, and this
        // method plays it a second time.
        AllPopClose();
        serverCheckUpdate.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        checkPopupOpened = true;
    }

    public void ServerCheckUploadPopClose()
    {
        serverCheckUpdate.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        checkPopupOpened = false;
    }
    public void ServerCheckRestorePopOpen()
    {
        AllPopClose();
        serverCheckRestore.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        checkPopupOpened = true;
    }

    public void ServerCheckRestorePopClose()
    {
        serverCheckRestore.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        checkPopupOpened = false;
    }

    public void NickNamePopOpen()
    {
        AllPopClose();
        nickNamePopup.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        checkPopupOpened = true;
    }

    public void NickNamePopClose()
    {
        nickNamePopup.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        checkPopupOpened = false;
    }

    public void DataBackupPopOpen()
    {
        AllPopClose();
        dataBackUpPopup.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        checkPopupOpened = true;
    }

    public void DataBackupPopClose()
    {
        dataBackUpPopup.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        checkPopupOpened = false;
    }

    /// <summary>
    /// No sound is played here apart from the one inside AllPopClose.
    /// </summary>
    public void SuccessSavePopOpen()
    {
        AllPopClose();
        successSavePop.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();
        checkPopupOpened = true;
    }

    public void SuccessSavePopClose()
    {
        successSavePop.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        checkPopupOpened = false;
    }

    /// <summary>
    /// Cancelling this popup goes to DeviceCheckCancel, which quits the application instead of
    /// returning to the scene.
    /// </summary>
    public void DeviceCheckOpen()
    {
        AllPopClose();
        deviceCheckPopUp.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();
        checkPopupOpened = true;
    }

    public void DeviceCheckClose()
    {
        deviceCheckPopUp.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        checkPopupOpened = false;
    }

    public void DeviceCheckCancel()
    {
        // Application.Quit is ignored in the Unity editor, so play mode keeps running there.
        Application.Quit();
    }

    public void DailyCouponPopOpen()
    {
        dailyCouponUI.SetActive(true);
        HeroInfoManager.Instance.dontTouchHeroes = true;                    //! dontTouch control by popups
        heroManagerScript.NewHeroPopupClose();

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        checkPopupOpened = true;
    }

    public void DailyCouponPopClose()
    {
        dailyCouponUI.SetActive(false);
        HeroInfoManager.Instance.dontTouchHeroes = false;                   //! dontTouch control by popups
        checkPopupOpened = false;
    }


    #endregion
    #region All Pop Close
    public void AllPopClose()
    {
        // Each close call clears checkPopupOpened and dontTouchHeroes, and several hide the top
        // bar, so the order here does not change those shared values. Calling close on a popup
        // that is already hidden only sets objects inactive again.
        LevelupPopClose();                  //! 레벨 업
        ItemsPopClose();                    //! 아이템
        PowerUpPopClose();                  //! 파워 업
        ShopPopClose();                     //! 상점
        GuardianPopClose();                 //! 수호신
        DetailGuardianPopClose();
        HeroBookPopClose();                 //! 영웅 도감
        PackagePopClose();                  //! 패키지
        DefensePopClose();                  //! 토벌
        DungeonPopClose();                  //! 던전
        CloseGameExit();                    //! 게임 종료
        CloseHeroFullPop();                 //! 영웅들 가득참 팝업
        SettingPopClose();                  //! 설정
        MissionPopClose();                  //! 업적
        CloseReviewPop();                   //! 리뷰
        CloseFinalHeroPop();                //! 최종 영웅
        TocPopClose();                      //! TOC 광고
        NickNamePopClose();                 //! 구글 플레이 로그인 닉네임 팝업
        DataBackupPopClose();
        RareHeroPopClose();
        GodBattlePopClose();
        PointViewTopClose();
        DailyCouponPopClose();
        ServerCheckUploadPopClose();
        ServerCheckRestorePopClose();

        // Also hides the tutorial and stores TutorialVillage = 1, so pressing Escape during the
        // tutorial counts as finishing it.
        TutorialStep2();

        // Removes the effect tagged CallBgEffect, which no close method handles, and looks up the
        // guardian model again after GuardianPopClose.
        GameObject bgEffObject = GameObject.FindGameObjectWithTag("CallBgEffect");
        Destroy(bgEffObject);

        GameObject bigGuardian = GameObject.FindGameObjectWithTag("big_guardian");
        Destroy(bigGuardian);

        // Every close call above already cleared the flag; it is set false again here after all of
        // them.
        checkPopupOpened = false;

        //! sound
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
    }
    #endregion
    #region GameExit
    public void GameExit()
    {
        Application.Quit();
    }

    public void OpenGameExit()
    {
        // Opened by Escape when no popup is flagged. Because it sets the flag, a second Escape
        // runs AllPopClose, which hides this popup through CloseGameExit.
        ClosePopup.SetActive(true);
        checkPopupOpened = true;
    }

    public void CloseGameExit()
    {
        ClosePopup.SetActive(false);
        checkPopupOpened = false;
    }
    #endregion
    #region review
    IEnumerator ReviewPopOpen()             //! 리뷰요청 팝업
    {
        // WaitForSeconds uses scaled time, which Awake set to 1. The flag is stored only after the
        // 500 second wait. Leaving the scene earlier stops the coroutine with this object, so
        // Start schedules it again on the next load.
        yield return new WaitForSeconds(500);
        StatController.instance.SetPrefs("reviewRequestCheck", 1);
        OpenReviewPop();
    }

    public void OpenReviewPop()
    {
        reviewPopObject.SetActive(true);
        checkPopupOpened = true;
    }

    public void GoReview()
    {
        // Opens the app's store page and hides the prompt but leaves checkPopupOpened set. The
        // next Escape therefore runs AllPopClose instead of opening the exit popup.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.raldavo.heroevolution");
        reviewPopObject.SetActive(false);
    }

    public void CloseReviewPop()
    {
        reviewPopObject.SetActive(false);
        checkPopupOpened = false;
    }
    #endregion
    #region MaxHeroPop
    public void OpenHeroFullPop()
    {
        // Repeated calls while the notice is up return without scheduling another hide, so the
        // label stays about 3 seconds from the first call. This shows fullHeroMentLabel, not
        // popUpHeroFull.
        if(fullHeroMentNum == 0)
        {
            fullHeroMentNum = 1;
            fullHeroMentLabel.gameObject.SetActive(true);
            Invoke("FullHeroLabelClose", 3f);
        }
    }

    void FullHeroLabelClose()
    {
        fullHeroMentLabel.gameObject.SetActive(false);
        // Re-arms OpenHeroFullPop for the next notice.
        fullHeroMentNum = 0;
    }

    public void CloseHeroFullPop()
    {
        popUpHeroFull.SetActive(false);
        checkPopupOpened = false;
    }
    #endregion
    #region FinalHeroPop
    public void OpenFinalHeroPop()
    {
        popUpFinalHero.SetActive(true);
        checkPopupOpened = true;
    }

    public void CloseFinalHeroPop()
    {
        popUpFinalHero.SetActive(false);
        checkPopupOpened = false;
    }
    #endregion
    #region Go Promotion
    public void GoBanner1()
    {
        // Opens another app's store page; nothing is recorded.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.tellavex.PortionHero");
    }

    public void GoBanner2()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.obnolin.archer");
    }
    #endregion
    #region PackagePopForceOpen
    IEnumerator PackagePopForceOpen()
    {
        int countNum = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("PackageOpenCount");

        // Adds 2 before the wait, so 5 becomes 7. Even if the scene is left during the 5 second
        // wait, the offer is not retried at the next Start.
        int sumNum = countNum + 2;

        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("PackageOpenCount", sumNum);
        yield return new WaitForSeconds(5);
        // Goes through PackagePopOpen, which closes the shop and plays the button sound as if
        // opened by hand.
        PackagePopOpen();
    }
    #endregion

    public void HackUserCheck()
    {
        // Shows the notice and quits after 8 seconds through a name-based Invoke of GameExit. The
        // popup flag is not set here, so Escape during that time still opens the exit popup.
        hakingUserPop.SetActive(true);
        Invoke("GameExit", 8f);
    }

    public void OpenPvpCondition()
    {
        pvpEnterConditionPop.SetActive(true);
        // Only toggles the popup flag, without the touch lock other popups use.
        checkPopupOpened = true;
    }

    public void ClosePvpCondition()
    {
        pvpEnterConditionPop.SetActive(false);
        checkPopupOpened = false;
    }

    void Update()
    {
        //! point refresh
        RefreshPointLabel();
        // Escape is read twice, but GetKeyDown returns the same value for the whole frame, so at
        // most one branch runs. With no popup flagged it opens the exit popup; with any popup
        // flagged it closes them all.
        if (Input.GetKeyDown(KeyCode.Escape) && checkPopupOpened == false)
        {
            OpenGameExit();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && checkPopupOpened == true)
        {
            AllPopClose();
        }
    }
}
