/*
 * Runs the boss-defense cycle. A ten-minute countdown, stored as elapsed seconds in
 * "bossCallTimeNow", ends by spawning a random cleared boss, or a paid call spawns a chosen one at
 * once. Spawning hides the timer labels, sets monsterDefenseMode and switches to boss music.
 * BossControl calls BossCallManager to start a new countdown after each fight, and calls
 * BossClearReward on a kill, which records progress and kill counts and grants rubies or coins
 * plus a stone, shown as a burst at the boss.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class DefenseManager : MonoBehaviour
{
    public GameObject[] bossCollection;
    public int[] bossEnergyNum;
    public int bossClearLevel;
    public int nowbossNum;
    public GameObject damageEffect;
    public GameObject destroyEffect;

    private int bossCallTimeNow;
    private int bossCallTimeMax;
    public UILabel timeLabel;
    public UILabel timeLabel2;
    public GameObject timeLabe2Object;
    public GameObject rubyObject;
    public GameObject coinObject;

    private int rewardCount;
    private float bossPositionX;
    private float bossPositionY;
    private string rewardTypeName;

    private NavigationManager navigationManagerScript;
    private IEnumerator bossCallActionRoutine;
    private IEnumerator bossCallTimeRoutine;
    void Awake()
    {
        navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
        bossCallTimeMax = 10 * 60;
    }
    void Start()
    {
        CsvDataLoad();

        BossCallManager();
    }

    public void CsvDataLoad()
    {
        bossEnergyNum = new int[bossCollection.Length];

        for (int i = 0; i < bossCollection.Length; i++)
        {
            int bossMaxEnergy = (int)CsvLoader.Instance.bossData[i]["BossEnergy"];
            // Integer math lowers each boss's energy by guardianNowNum_2 percent, rounding the
            // reduction down: 1000 energy at 15 percent becomes 1000 - 150 = 850.
            bossEnergyNum[i] = bossMaxEnergy - ((bossMaxEnergy * HeroInfoManager.Instance.guardianNowNum_2) / 100);
        }
    }

    void BossInstantiate()
    {
        // The int overload excludes the upper bound, so with bossClearLevel 3 indices 0 to 2 can
        // appear. With bossClearLevel 0 it returns 0, the first boss.
        nowbossNum = Random.Range(0, bossClearLevel);
        BossInstantiateRun();
    }

    void BossInstantiateRun()
    {
        navigationManagerScript.DefensePopClose();
        timeLabel.gameObject.SetActive(false);
        timeLabe2Object.gameObject.SetActive(false);
        HeroInfoManager.Instance.monsterDefenseMode = true;

        Vector3 bossPosition = new Vector3(7f, 0f, 0f);
        Instantiate(bossCollection[nowbossNum], bossPosition, Quaternion.identity);

        BgmStater();
    }

    public void BossCallManager()
    {

        CsvDataLoad();

        bossClearLevel = StatController.instance.GetPrefsInt("bossClear");

        // Fresh enumerators are stored so BossCallByRuby can stop exactly these running routines.
        bossCallActionRoutine = BossCallAction();
        bossCallTimeRoutine = BossCallTime(bossCallTimeMax);

        StartCoroutine(bossCallActionRoutine);

        timeLabel.gameObject.SetActive(true);
        timeLabe2Object.gameObject.SetActive(true);
    }

    IEnumerator BossCallAction()
    {

        while (true)
        {
            bossCallTimeNow = StatController.instance.GetPrefsInt("bossCallTimeNow");

            StartCoroutine(bossCallTimeRoutine);

            // Waits only the remaining part of the countdown: with 450 seconds already stored, the
            // boss appears after 150 seconds. The loop body ends with break, so it runs once.
            yield return new WaitForSeconds((bossCallTimeMax - bossCallTimeNow));
            BossInstantiate();
            break;
        }
    }


    void BgmStater()
    {
        SoundManager.Instance.Stop();
        SoundManager.Instance.PlayMusic(SoundManager.Instance.bossDefenseBgm, true);
    }
    public IEnumerator BossCallTime(int maxTime)
    {
        // Resumes from the stored elapsed count rather than from zero.
        int currentTime = StatController.instance.GetPrefsInt("bossCallTimeNow");


        while (currentTime < maxTime)
        {
            yield return new WaitForSeconds(1f);
            currentTime++;

            StatController.instance.SetPrefs("bossCallTimeNow", currentTime);

            // This reduces to 600 minus the elapsed seconds: at 125 seconds, 475 remain and both
            // labels show 07:55.
            int remainingSeconds = 600 - (600 * currentTime / 600);
            float minute = Mathf.FloorToInt(remainingSeconds / 60);
            float second = remainingSeconds % 60;

            timeLabel.text = string.Format("{0:00}:{1:00}", minute, second);
            timeLabel2.text = string.Format("{0:00}:{1:00}", minute, second);

            // Stops ticking once a boss fight has begun, leaving the stored count in place until
            // FailBossClear sets it to zero.
            if (HeroInfoManager.Instance.monsterDefenseMode)
            {
                UnityEngine.Debug.Log("Defense mode!!!");
                break;
            }
        }
    }

    public void BossCallByRuby(int boss)
    {
        StopCoroutine(bossCallActionRoutine);
        StopCoroutine(bossCallTimeRoutine);

        nowbossNum = boss;
        BossInstantiateRun();

    }

    public void BossClearReward()
    {
        // Only a new best clear updates "bossClear" and submits the 1-based boss number to the
        // leaderboard. The achievement fires when that stored level equals 5.
        if (bossClearLevel < nowbossNum + 1)
        {
            StatController.instance.SetPrefs("bossClear", nowbossNum + 1);

            int challengeLevel = nowbossNum + 1;
            SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.SubmitScore("new leaderboard3", challengeLevel);

            if (StatController.instance.GetPrefsInt("bossClear") == 5)
            {
                SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("new achievment3");
            }
           
        }

		int bossSelectNum = nowbossNum + 1;
		int bossPlayNum = StatController.instance.GetPrefsInt ("bossKill" + bossSelectNum.ToString());
        int updateBossPlayNum = bossPlayNum + 1;
        StatController.instance.SetPrefs("bossKill" + bossSelectNum.ToString(), updateBossPlayNum);

        int bossDiaRewardNum = StatController.instance.GetPrefsInt("bossReward" + bossSelectNum.ToString());

        // Ruby tiers are granted once each per boss, in order, from the stored tier and the new
        // kill count: the first kill gives 20, kill 40 gives 200, and kill 100 gives 2000. A clear
        // that earns no tier pays 1000 coins times the boss number, so boss 3 pays 3000.
        if (bossDiaRewardNum == 2 && updateBossPlayNum >= 100)
        {
            //Boss clear reward : 3
            StatController.instance.SetPrefs("bossReward" + bossSelectNum.ToString(), 3);
            CoinManager.Instance.AddRubys(2000);
            CoinObjectStart("ruby");
        }
        else if (bossDiaRewardNum == 1 && updateBossPlayNum >= 40)
        {
            //Boss clear reward : 2
            StatController.instance.SetPrefs("bossReward" + bossSelectNum.ToString(), 2);
            CoinManager.Instance.AddRubys(200);
            CoinObjectStart("ruby");
        }
        else if (bossDiaRewardNum == 0 && updateBossPlayNum >= 1)
        {
            //Boss clear reward : 1
            StatController.instance.SetPrefs("bossReward" + bossSelectNum.ToString(), 1);
            CoinManager.Instance.AddRubys(20);
            CoinObjectStart("ruby");
        }
        else
        {
            int bossRewardGoldNum = 1000 * bossSelectNum;
            CoinManager.Instance.AddCoins(bossRewardGoldNum);
            CoinObjectStart("gold");
        }

        CoinManager.Instance.AddStones(1);
    }

    void CoinObjectStart(string rewardType)
    {
        GameObject bossObject = GameObject.FindGameObjectWithTag("boss");
        bossPositionX = bossObject.transform.position.x;
        bossPositionY = bossObject.transform.position.y;

        // rewardCount is shared by the chained CoinObjectAction runs, so it is reset before each
        // burst.
        rewardCount = 0;

        rewardTypeName = rewardType;

        StartCoroutine(CoinObjectAction());
    }

    /// <summary>
    /// Spawns one reward object, then restarts itself after 0.005 seconds until 15 exist, all at
    /// the boss position captured in CoinObjectStart.
    /// </summary>
    IEnumerator CoinObjectAction()
    {
        Vector3 effectPosition = new Vector3(bossPositionX, bossPositionY, 0f);
        if (rewardTypeName == "gold")
        {
            Instantiate(coinObject, effectPosition, Quaternion.identity);
        }
        else
        {
            Instantiate(rubyObject, effectPosition, Quaternion.identity);
        }
        rewardCount++;

        yield return new WaitForSeconds(0.005f);

        if (rewardCount < 15)
        {
            StartCoroutine(CoinObjectAction());
        }

    }
    // Update is called once per frame
    void Update()
    {

    }
}
