/*
 * Drives a single defense boss. On Start it reads its maximum energy from DefenseManager, then
 * tweens itself 16 units left over a duration that grows with a guardian stat. BossDamage lowers
 * energy and updates the bar, and reaching zero plays a death clip whose completion grants the
 * reward and runs FailBossClear. If the walk ends with energy left, FailBossClear runs alone, so
 * both outcomes reset defense mode, restart the boss-call timer, change the music and destroy the
 * boss.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BossControl : MonoBehaviour
{
    public tk2dUIProgressBar bossEnergybar;
    public tk2dTextMesh damageNumLabel;
    public int bossObjectNum;
    public string moveType;

    private int bossLevel;
    private int bossEnergy;
    private int bossNowEnergy;
    private float bossSpeedNum;
    private tk2dSpriteAnimator anim;

    private DefenseManager defenseManagerScript;
    private NavigationManager navigationManagerScript;
    void Awake()
    {
        defenseManagerScript = GameObject.Find("DefenseManager").GetComponent<DefenseManager>();
        navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
        anim = GetComponent<tk2dSpriteAnimator>();
    }
    // Use this for initialization
    void Start()
    {
        bossLevel = defenseManagerScript.nowbossNum;
        // bossObjectNum is 1-based, so boss 1 reads element 0 of the energy table built by
        // DefenseManager.CsvDataLoad.
        bossEnergy = defenseManagerScript.bossEnergyNum[bossObjectNum - 1];
        UnityEngine.Debug.Log("Boss Energy : " + bossEnergy);
        bossNowEnergy = bossEnergy;
        bossEnergybar.Value = 1;

        float bossSpeedMax = 24f;
        // The value is the tween duration, so a higher guardian stat slows the boss: with
        // guardianNowNum_1 at 25 it is 24 + 6 = 30 seconds.
        bossSpeedNum = bossSpeedMax + (bossSpeedMax * HeroInfoManager.Instance.guardianNowNum_1 / 100);

        BossMoving();
    }

    void BossMoving()
    {
        transform.DOLocalMove(new Vector3(-16f, 0f, 0f), bossSpeedNum).SetEase(Ease.Linear).OnComplete(EndBossMove).SetRelative();
    }

    void BossReduceEnergy(int attackNum)
    {
        // Once energy is spent, further hits are ignored so DeadAction is not started twice.
        if (bossNowEnergy <= 0)
        {
            return;
        }
         bossNowEnergy = bossNowEnergy - attackNum;
         if (bossNowEnergy <= 0)
         {
            DeadAction();
         }

        float reduceSlider = (float)bossNowEnergy / (float)bossEnergy;
        bossEnergybar.Value = reduceSlider;
       
    }

    IEnumerator FailBossClear()
    {
        HeroInfoManager.Instance.monsterDefenseMode = false;
        StatController.instance.SetPrefs("bossCallTimeNow", 0);
        defenseManagerScript.BossCallManager();

        // The wait sits before Destroy, so the boss still exists when ClearBossMob calls
        // BossClearReward right after starting this coroutine; that reward path looks up an object
        // tagged "boss" for its burst.
        yield return new WaitForSeconds(0.2f);

        float positionX = gameObject.transform.position.x;
        float positionY = gameObject.transform.position.y;

        Vector3 effectPosition = new Vector3(positionX - 0.3f, positionY - 0.2f, 0f);
        Instantiate(defenseManagerScript.destroyEffect, effectPosition, Quaternion.identity);

        SoundManager.Instance.PlaySound(SoundManager.Instance.destroyClip);

        navigationManagerScript.BgmChanger();


        Destroy(gameObject);
    }

    public void BossDamage(int heroAttack)
    {
        int damageSum = heroAttack;
        damageNumLabel.text = "-" + damageSum.ToString();

        BossReduceEnergy(damageSum);

        // The int overload excludes the upper bound, giving 0 to 14, so the damage effect appears
        // on about one hit in 15.
        int attackEffectPlay = Random.Range(0, 15);

        if (attackEffectPlay == 5)
        {
            float effectPosX = gameObject.transform.position.x;
            float effectPosY = gameObject.transform.position.y;

            Vector3 effectPosition = new Vector3(effectPosX - 0.3f, effectPosY - 0.2f, 0f);
            Instantiate(defenseManagerScript.damageEffect, effectPosition, Quaternion.identity);

        }

        float damageNumPosX = gameObject.transform.position.x - 0.35f;
        float damageNumPosY = gameObject.transform.position.y + 0.6f;

        Vector3 damageNumPosition = new Vector3(damageNumPosX, damageNumPosY, 0f);
        // The label's text was set above, so the spawned copy carries this hit's number.
        Instantiate(damageNumLabel, damageNumPosition, Quaternion.identity);

    }
    void DeadAction()
    {
        anim.Play("Boss_dead" + bossObjectNum.ToString());
        anim.AnimationCompleted = HitCompleteDelegate;
    }
    void HitCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        anim.Stop();
        ClearBossMob();
    }
    void ClearBossMob()
    {
        StartCoroutine(FailBossClear());
        HeroInfoManager.Instance.monsterDefenseMode = false;
        defenseManagerScript.BossClearReward();

    }
    void EndBossMove()
    {
        if (bossNowEnergy > 0)
        {
            StartCoroutine(FailBossClear());
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (moveType == "walk")
        {
            tk2dSprite mySprite = gameObject.GetComponent<tk2dSprite>();
            // Copies y into z so drawing depth follows vertical position while walking.
            Vector3 newPosition = new Vector3(transform.position.x, transform.position.y, transform.position.y);
            mySprite.transform.position = newPosition;
        }
    }
}
